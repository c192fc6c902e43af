/*
 * Turns resource records from the API (Api_Resource) into QLResource display models for the app
 * and store views. Converter copies the raw fields, chooses the category from the supermarket
 * flag, shortens the introduction twice, and builds price, coin and original-price texts from the
 * SKU list. With one SKU the texts are its values; with several, three helpers each sort the list
 * and format the lowest-to-highest range. The SKU list is shared by reference with the source
 * record, so the helpers' sorting shows through both.
 */
using FENVEVEX.QL.Model.API;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENVEVEX.QL.Model
{
    public class QLResource : AppsBase
    {
        /// <summary>
        /// Resources start as the Resources category; Converter switches supermarket items to
        /// QLSuperMarket.
        /// </summary>
        public QLResource()
        {
            AppsType = Enums.ToolsType.Resources;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Introduction { get; set; }

        public string Describe { get; set; }

        public string PicPath { get; set; }

        public string Url { get; set; }

        public string TagId { get; set; }

        public int ValidDate { get; set; }

        public DateTime StartValidDateTime { get; set; }

        public DateTime EndValidDateTime { get; set; }

        public List<QLResourceSkuList> SkuList { get; set; }
        /// <summary>
        /// /截取的简介(App效果)
        /// </summary>
        public string SubIntroduction { get; set; }
        /// <summary>
        /// 截取的简介(商城效果)
        /// </summary>
        public string SubIntroResDetail { get; set; }

        /// <summary>
        /// Price, QLMoney and Originalprice are display strings built by Converter, either a single
        /// number or a range such as "10 - 30".
        /// </summary>
        public string Price { get; set; }

        public string QLMoney { get; set; }

        public string Originalprice { get; set; }
        /// <summary>
        /// 是否只支持客服购买
        /// </summary>
        public bool IsCustomerService { get; set; }
        /// <summary>
        /// 是否超市
        /// </summary>
        public bool IsQLSuperMarket { get; set; }
        /// <summary>
        /// 是否需要收货地址
        /// </summary>
        public bool IsNeedDeliveryAddress { get; set; }
        /// <summary>
        /// Api_Resource转换QLResource
        /// </summary>
        /// <param name="api_res"></param>
        /// <returns></returns>
        public static QLResource Converter(Api_Resource api_res)
        {
            QLResource model = new QLResource();
            model.IsQLSuperMarket = api_res.IsQLSuperMarket;
            model.IsNeedDeliveryAddress = api_res.IsNeedDeliveryAddress;
            // This runs after the constructor, so AppsType ends as QLSuperMarket when the flag is
            // set and Resources otherwise.
            if(model.IsQLSuperMarket)
            {
                model.AppsType = Enums.ToolsType.QLSuperMarket;
            }
            model.Id = api_res.Id;
            model.Name = api_res.Name;
            model.Introduction = api_res.Introduction;
            model.Describe = api_res.Describe;
            model.PicPath = api_res.PicPath;
            model.Url = api_res.Url;
            model.TagId = api_res.TagId;
            model.ValidDate = api_res.ValidDate;
            model.StartValidDateTime = api_res.StartValidDateTime;
            model.EndValidDateTime = api_res.EndValidDateTime;
            // This assigns the same list object, not a copy, so later reordering by the interval
            // helpers also reorders model.SkuList.
            model.SkuList = api_res.SkuList;
            // A null Introduction leaves both null. The app view cuts at 20 characters and the
            // store view at 42, each adding "..." only when longer.
            model.SubIntroduction = api_res.Introduction?.Length > 20 ? api_res.Introduction.Substring(0, 20) + "..." : api_res.Introduction;
            model.SubIntroResDetail = api_res.Introduction?.Length > 42 ? api_res.Introduction.Substring(0, 42) + "..." : api_res.Introduction;
            // Starting from empty texts means a resource with a null or empty SKU list shows blank
            // prices, and IsCustomerService keeps its default false.
            model.Price = "";
            model.QLMoney = "";
            model.Originalprice = "";
            if (api_res.SkuList != null && api_res.SkuList.Count > 0)
            {
                // A single SKU needs no range: its deduction price, deduction amount and resource
                // price are shown as they are.
                if (api_res.SkuList.Count == 1)
                {
                    model.Price = api_res.SkuList.FirstOrDefault().DeductionPrice.ToString();
                    model.QLMoney = api_res.SkuList.FirstOrDefault().DeductionAmount.ToString();
                    model.Originalprice = api_res.SkuList.FirstOrDefault().ResourcesPrice.ToString();
                }
                else
                {
                    // Each helper re-sorts the shared list by its own key, so once all three have
                    // run the list is ordered by ResourcesPrice ascending.
                    model.Price = GetPriceInterval(api_res.SkuList);
                    model.QLMoney = GetQlMoneyInterval(api_res.SkuList);
                    model.Originalprice = GetOriginalInterval(api_res.SkuList);
                }
                // Customer-service-only means every SKU has BuyType 1; three SKUs with two of type
                // 1 give false.
                var res = api_res.SkuList.Where(w => w.BuyType == 1).ToList();
                if(res!=null && res.Count==api_res.SkuList.Count)
                {
                    model.IsCustomerService = true;

                }
                else
                {
                    model.IsCustomerService = false;
                }
            }

            return model;
        }
        /// <summary>
        /// Api_Resource转换QLResource
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<QLResource> Converter(List<Api_Resource> list)
        {
            // Output keeps input order; a null list throws at foreach, and an empty one gives an
            // empty result.
            List<QLResource> models = new List<QLResource>();
            foreach (var item in list)
            {
                models.Add(Converter(item));
            }

            return models;
        }
        /// <summary>
        /// 获取商品价格区间
        /// </summary>
        /// <param name="sku"></param>
        /// <returns></returns>
        private static string GetPriceInterval(List<QLResourceSkuList> sku)
        {

            // Sorting ascending puts the cheapest SKU first and the dearest last, so their
            // deduction prices bound the range. Equal ends give one number, while 9.9 and 19.9
            // give "9.9 - 19.9". The list must hold at least one SKU, which Converter ensures by
            // calling this only for two or more.
            sku.Sort((x, y) => x.DeductionPrice.CompareTo(y.DeductionPrice));
            if (sku.FirstOrDefault().DeductionPrice == sku.LastOrDefault().DeductionPrice)
            {
                return sku.FirstOrDefault().DeductionPrice.ToString();
            }
            else
            {
                return $"{sku.FirstOrDefault().DeductionPrice} - {sku.LastOrDefault().DeductionPrice}";
            }
        }

        /// <summary>
        /// 获取商品QL币区间
        /// </summary>
        /// <param name="sku"></param>
        /// <returns></returns>
        private static string GetQlMoneyInterval(List<QLResourceSkuList> sku)
        {

            // Same pattern on the integer coin amount: amounts 100, 300 and 200 sort to give "100
            // - 300", while all-equal amounts give just "100".
            sku.Sort((x, y) => x.DeductionAmount.CompareTo(y.DeductionAmount));
            if (sku.FirstOrDefault().DeductionAmount == sku.LastOrDefault().DeductionAmount)
            {
                return sku.FirstOrDefault().DeductionAmount.ToString();
            }
            else
            {
                return $"{sku.FirstOrDefault().DeductionAmount} - {sku.LastOrDefault().DeductionAmount}";
            }
        }

        /// <summary>
        /// 获取原价区间
        /// </summary>
        /// <param name="sku"></param>
        /// <returns></returns>
        private static string GetOriginalInterval(List<QLResourceSkuList> sku)
        {

            // Same pattern on ResourcesPrice; as the last sort Converter triggers, it sets the
            // order the shared list keeps.
            sku.Sort((x, y) => x.ResourcesPrice.CompareTo(y.ResourcesPrice));
            if (sku.FirstOrDefault().ResourcesPrice == sku.LastOrDefault().ResourcesPrice)
            {
                return sku.FirstOrDefault().ResourcesPrice.ToString();
            }
            else
            {
                return $"{sku.FirstOrDefault().ResourcesPrice} - {sku.LastOrDefault().ResourcesPrice}";
            }
        }
    }

    /// <summary>
    /// One purchasable option of a resource; its three price fields feed the display ranges, and
    /// BuyType decides IsCustomerService.
    /// </summary>
    public class QLResourceSkuList
    {
        public string Id { get; set; }

        public string ResourcesId { get; set; }

        public string ServiceVersion { get; set; }

        public string UsageCycle { get; set; }

        public double ResourcesPrice { get; set; }

        public int DeductionAmount { get; set; }

        public double DeductionPrice { get; set; }

        public int DeductionType { get; set; }
        /// <summary>
        /// 购买类型 1CustomerService 2破壳币 3QL币
        /// </summary>
        public int BuyType { get; set; }
    }
}
