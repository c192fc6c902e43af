/*
 * Client calls behind the toolbox and resource screens: tool categories, dropdown data, tool lists
 * and download links, resource categories, lists and details, tool purchase and coupon exchange,
 * the client version check, user points and feedback. Each method builds a query string or an
 * anonymous object and passes it to the injected ApiService, choosing the API by ApiType. Tool
 * serves the catalogue reads, Business serves buying, exchanging, points and feedback, and
 * VersionCheck serves the update check. Nothing is cached or kept between calls.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

/* 
* 命名空间：FENVEVEX.QL.APIService.WebPageService
* 类 名 称：WebPageService
* 功能描述：工具箱接口
*/
namespace FENVEVEX.QL.APIService
{
    /// <summary>
    /// 工具箱接口
    /// </summary>
    public class WebPageService : IDenpendency
    {
        /// <summary>
        /// Set once by the constructor and shared by every method.
        /// </summary>
        ApiService _apiService;

        public WebPageService(ApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// 获取工具箱类型信息
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<ToolsCats>> GetToolsCats()
        {
            return _apiService.GetResponse<List<ToolsCats>>(ApiType.Tool, "Api/ToolBox/GetToolCats", null, HttpMethod.Get, "application/json");
        }
        /// <summary>
        /// 获取工具箱下拉框内容
        /// </summary>
        /// <returns></returns>
        public ApiResponse<ToolComboxData> GetToolsType()
        {
            // Passes an empty anonymous object rather than null as the data, as GetToolList also
            // does, while GetToolsCats passes null.
            return _apiService.GetResponse<ToolComboxData>(ApiType.Tool, "Api/ToolBox/GetToolComboxData", new { }, HttpMethod.Get, "application/json");

        }

        /// <summary>
        /// 获取工具箱的工具列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<ToolBoxModel>> GetToolList()
        {
            return _apiService.GetResponse<List<ToolBoxModel>>(ApiType.Tool, "Api/ToolBox/GetList", new { }, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取工具的下载地址
        /// </summary>
        /// <returns></returns>
        public ApiResponse<string> DownloadTool(string id)
        {
            // The id is appended as is; the payload comes back as a plain string.
            return _apiService.GetResponse<string>(ApiType.Tool, "Api/ToolBox/DownloadTool", "?id=" + id, HttpMethod.Get, "application/json");
        }


        /// <summary>
        /// 检查当前产品是否购买过此工具。
        /// </summary>
        /// <returns></returns>
        public ApiResponse<object> CheckToolBuyers(string toolId)
        {
            // Goes to the Business API under UserCoupon, not the Tool API; ToolID keeps its
            // capital ID, and the untyped object result is left for the caller to inspect.
            object postData = new { ToolID = toolId };

            return _apiService.GetResponse<object>(ApiType.Business, "Api/UserCoupon/CheckToolBuyers", postData, HttpMethod.Post, "application/json");
        }
        /// <summary>
        /// 兑换工具
        /// </summary>
        /// <param name="toolId">工具id</param>
        /// <returns></returns>
        public ApiResponse<object> ExchangeTool(string toolId)
        {
            // Same body and API as CheckToolBuyers; only the path differs.
            object postData = new { ToolID = toolId };

            return _apiService.GetResponse<object>(ApiType.Business, "Api/UserCoupon/ExchangeTool", postData, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 检查当前客户端是否需要更新
        /// </summary>
        /// <param name="code">产品标识</param>
        /// <param name="version">客户端版本</param>
        /// <returns></returns>
        public ApiResponse<HY_ProgramVersion_Detail> CheckToolVersion(string code,System.Version version)
        { 
            // The version is formatted with its ToString, and t is the current local time as a
            // file time, a number that changes on every call, so no two requests share a URL. For
            // example, code "x" and version 1.2 give "?code=x&version=1.2&t=" followed by that
            // number, and a null version formats as empty.
            string urlExp=string.Format("?code={0}&version={1}&t={2}",code,version,System.DateTime.Now.ToFileTime());
            // The only call here on the VersionCheck API, with a lowercase path that starts with a
            // slash.
            return _apiService.GetResponse<HY_ProgramVersion_Detail>(ApiType.VersionCheck, "/api/Version/CheckVersion", urlExp, HttpMethod.Get);
        }
           /// <summary>
        /// 获取资源类型信息
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<ToolsCats>> GetResourceCats()
        {
            // Returns the same category type as the tool categories, but from the
            // ToolManage/Resources path on the Tool API.
            return _apiService.GetResponse<List<ToolsCats>>(ApiType.Tool, "ToolManage/Resources/GetResourceCats", null, HttpMethod.Get, "application/json");
        }
         /// <summary>
        /// 获取资源列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<Api_Resource>> GetResourceList()
        { 
           // CatId, Title and CatCode are sent as empty strings. Only one request is made, for
           // page index 1 with page size 500, and no further pages are requested.
           var data=new {
               CatId="",
               Title="",
               CatCode="",
               PageMode=new { PageIndex = 1, PageSize = 500 }

           };

            return _apiService.GetResponse<List<Api_Resource>>(ApiType.Tool, "ToolManage/Resources/GetNewResourcesList", data, HttpMethod.Post, "application/json");
        }
        /// <summary>
        /// 获取资源详情
        /// </summary>
        /// <returns></returns>
        public ApiResponse<Api_Resource> GetResourceInfoForId(string id)
        {

            // The query parameter is named resId even though the method takes id; the id is
            // appended as is.
            return _apiService.GetResponse<Api_Resource>(ApiType.Tool, "ToolManage/Resources/GetNewResourcesInfo", "?resId=" + id, HttpMethod.Get, "application/json");
        }
        /// <summary>
        /// 资源兑换
        /// </summary>
        /// <param name="offid">优惠券id</param>
        /// <param name="resourceId">资源ID</param>
        /// <param name="deliveryInfo">收货地址id</param>
        /// <returns></returns>
        public ApiResponse<string> ExChangeCoupon(string offid, string resourceId, string deliveryInfo)
        {
            // The three ids go to the coupon endpoint on the Business API, and the string result
            // is returned as is.
            var data = new
            {
                OffId = offid,
                ResourceId = resourceId,
                DeliveryInfo = deliveryInfo
            };
            return _apiService.GetResponse<string>(ApiType.Business, "Api/UserCoupon/ExchangeCoupon", data, HttpMethod.Post, "application/json");

        }
        /// <summary>
        /// 获取超市资源类型信息
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<ToolsCats>> GetQLSuperMarketCats()
        {
            return _apiService.GetResponse<List<ToolsCats>>(ApiType.Tool, "ToolManage/Resources/GetQLSuperMarketCats", null, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取超市资源
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<Api_Resource>> GetQLSuperMarketResourceList()
        {
            // Same endpoint and paging as GetResourceList; the only difference is IsHot = true.
            var data = new
            {
                CatId = "",
                Title = "",
                CatCode = "",
                IsHot =true,
                PageMode = new { PageIndex = 1, PageSize = 500 }

            };

            return _apiService.GetResponse<List<Api_Resource>>(ApiType.Tool, "ToolManage/Resources/GetNewResourcesList", data, HttpMethod.Post, "application/json");
        }

        #region 获取头部信息
        /// <summary>
        /// 获取用户积分信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse<UserIntegral> GetUserIntegralDetails(string userId, string schoolId)
        {
            // Both ids are concatenated as is, so userId "1" and schoolId "2" give
            // "?userId=1&schoolId=2".
            return _apiService.GetResponse<UserIntegral>(ApiType.Business, "Api/UserIntegral/GetUserIntegralDetails", "?userId=" + userId + "&schoolId=" + schoolId, HttpMethod.Get, "application/json");
        }

        #endregion

        #region 帮助反馈
        /// <summary>
        /// 添加意见反馈
        /// </summary>
        /// <param name="postData"></param>
        /// <returns></returns>
        public ApiResponse AddFeedBack(object postData)
        {
            // The caller shapes the whole feedback body; this method adds only the path and the
            // JSON content type.
            return _apiService.GetResponse(ApiType.Business, "Api/UserInfo/AddFeedBack", postData, HttpMethod.Post, "application/json");
        }
        #endregion
    }
}
