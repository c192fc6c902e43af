/*
 * Turns tool records from the API (ToolBoxModel) into QLTool display models. Converter copies the
 * raw fields one to one, then derives display-only values: whether a video link exists, a
 * shortened description, whether to show the recommended mark, and the price texts. The list
 * overload converts each record in order through the single-item overload. Status is the only
 * property stored through the base Set helper; the rest are plain auto-properties.
 */
using System;
using System.Collections.Generic;

namespace FENVEVEX.QL.Model
{
    public class QLTool : AppsBase
    {
        public QLTool()
        {
            // Marks each new tool as the Apps category; Converter does not change it.
            AppsType = Enums.ToolsType.Apps;
        }

        public string Id { get; set; }
        public string ToolName { get; set; }

        public string ToolUrl { get; set; }

        public string ToolHeadUrl { get; set; }
        /// <summary>
        /// 工具类型 1VIP 2普通
        /// </summary>
        public int ToolType { get; set; }

        public double ToolPrice { get; set; }

        public string ToolDesc { get; set; }

        public int ToolSource { get; set; }

        public int ToolPlatform { get; set; }

        public string ToolCat { get; set; }

        public double PreferentialPrice { get; set; }

        public double ToolVer { get; set; }

        public int ToolOpenCount { get; set; }

        public string ToolVideo { get; set; }

        public string ToolDetails { get; set; }

        public int ToolTop { get; set; }

        public int DownloadNumber { get; set; }

        public string ToolsCode { get; set; }

        private int mStatus;
        /// <summary>
        /// 工具状态
        /// </summary>
        public int Status {
            get
            {
                return mStatus;
            }

            set
            {
                this.Set(ref this.mStatus, value);
            }
        }

        /// <summary>
        /// 是否含有视频
        /// </summary>
        public bool HasVideo { get; set; }

        /// <summary>
        /// 描述简况
        /// </summary>
        public string ToolDescSub { get; set; }
        /// <summary>
        /// 是否显示推荐
        /// </summary>
        public bool IsShowTop { get; set; }
        /// <summary>
        /// 显示价格
        /// </summary>
        public string DisplayPrice { get; set; }

        /// <summary>
        /// 显示的原价
        /// </summary>
        public string OriginalPrice { get; set; }
        /// <summary>
        /// Api_Tools转换QLTool
        /// </summary>
        /// <param name="api_tools"></param>
        /// <returns></returns>
        public static QLTool Converter(ToolBoxModel api_tools)
        {
            // api_tools must not be null, since its members are read without a check.
            QLTool model = new QLTool();
            model.Id = api_tools.Id;
            model.ToolName = api_tools.ToolName;
            model.ToolUrl = api_tools.ToolUrl;
            model.ToolHeadUrl = api_tools.ToolHeadUrl;
            model.ToolType = api_tools.ToolType;
            model.ToolPrice = api_tools.ToolPrice;
            model.ToolDesc = api_tools.ToolDesc;
            model.ToolSource = api_tools.ToolSource;
            model.ToolPlatform = api_tools.ToolPlatform;
            model.ToolCat = api_tools.ToolCat;
            model.PreferentialPrice = api_tools.PreferentialPrice;
            model.ToolVer = api_tools.ToolVer;
            model.ToolOpenCount = api_tools.ToolOpenCount;
            model.ToolVideo = api_tools.ToolVideo;
            model.ToolDetails = api_tools.ToolDetails;
            model.ToolTop = api_tools.ToolTop;
            model.DownloadNumber = api_tools.DownloadNumber;
            model.ToolsCode = api_tools.ToolsCode;
            // Only links beginning with "https:" count as video, so an empty, null or "http:"
            // value gives HasVideo false.
            if (!string.IsNullOrEmpty(api_tools.ToolVideo) && api_tools.ToolVideo.StartsWith("https:"))
            {
                model.HasVideo = true;
            }
            else
            {
                model.HasVideo = false;
            }
            // Descriptions over 45 characters are cut to 40 plus "...", so 60 characters become
            // 43. Descriptions of 41 to 45 characters are kept whole, and null stays null.
            if (!string.IsNullOrEmpty(api_tools.ToolDesc) && api_tools.ToolDesc.Length > 45)
            {
                model.ToolDescSub = api_tools.ToolDesc.Substring(0, 40) + "...";
            }
            else
            {
                model.ToolDescSub = api_tools.ToolDesc;
            }
            // A rank of 20 or below shows the recommended mark, which includes 0 and negative
            // ranks.
            if (api_tools.ToolTop <= 20)
            {
                model.IsShowTop = true;
            }
            else
            {
                model.IsShowTop = false;
            }
            // ToolType 1 shows the VIP label and an empty original price. Any other type shows the
            // preferential and original prices, each formatted with the current culture into the
            // coin texts.
            if (api_tools.ToolType == 1)
            {
                model.DisplayPrice = "VIP专享";
                model.OriginalPrice = "";
            }
            else
            {
                model.DisplayPrice = string.Format("{0}星点币", api_tools.PreferentialPrice);
                model.OriginalPrice = string.Format("原价：{0}星点币", api_tools.ToolPrice);
            }

            return model;
        }
        /// <summary>
        /// Api_Tools转换QLTool
        /// </summary>
        /// <param name="api_tools"></param>
        /// <returns></returns>
        public static IList<QLTool> Converter(IList<ToolBoxModel> api_tools)
        {
            // Output keeps input order, one model per record; a null list throws when foreach
            // reads it, and an empty list gives an empty result.
            IList<QLTool> models = new List<QLTool>();
            foreach (var item in api_tools)
            {
                models.Add(Converter(item));
            }
            return models;
        }
    }
}
