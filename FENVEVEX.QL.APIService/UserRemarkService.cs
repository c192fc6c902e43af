/*
 * Wraps the server's user-remark endpoints so callers can add, edit, delete and list notes
 * attached to a user. Every method builds its request data and hands it to the shared ApiService
 * on the Business API, returning the response unchanged. The three writes send anonymous objects
 * by POST as JSON, and the list read sends a query string by GET.
 */
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

/*
* 功能描述: 用户备注
*/

namespace FENVEVEX.QL.APIService
{
    public class UserRemarkService : IDenpendency
    {
        /// <summary>
        /// Set once by the constructor; all four methods route their requests through it.
        /// </summary>
        ApiService _apiService;
        public UserRemarkService(ApiService apiService)
        {
            _apiService = apiService;
        }


        /// <summary>
        /// 添加备注
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="remark"></param>
        /// <returns></returns>
        public ApiResponse AddRemark(string userId, string remark) {
            var postData = new {
                userId=userId,
                remark=remark
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserRemarkDeatils/AddUserRemarkDeatils", postData, HttpMethod.Post,"application/json");
        }
        public ApiResponse EditRemark(string remarkId,string userId, string remarkContent) { 
            // The text is named remarkContent here but remark in AddRemark, and the property names
            // are kept exactly as written.
            var postData=new{
                remarkId=remarkId,
                userId=userId,
                remarkContent=remarkContent
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserRemarkDeatils/UpdateUserRemarkDeatils", postData, HttpMethod.Post, "application/json");
        }
        public ApiResponse DeleteRemark(string remarkId) {
            var postData=new{
                remarkId=remarkId
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserRemarkDeatils/DeleteUserRemarkDeatilsById", postData, HttpMethod.Post,"application/json");
        }

        public ApiResponse<IList<Api_UserRemark>> GetUserRemarkList(string userId) { 
            // A null userId concatenates as empty, giving "?userId="; the id is appended as is.
            var strParam="?userId="+userId;
            return _apiService.GetResponse<IList<Api_UserRemark>>(ApiType.Business, "Api/UserRemarkDeatils/GetUserRemarkDeatilsListByUserId", strParam, HttpMethod.Get,"application/json");
        }
    }
}
