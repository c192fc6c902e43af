/*
 * Wraps the user-tag endpoints of the Business API: reading the shared tag catalogue, creating,
 * updating and deleting tags in it, and reading or setting which tags a given user carries. Every
 * method forwards to the injected ApiService and returns its response unchanged. Catalogue edits
 * post JSON objects and reads use GET. UpdateUserTag takes a list of tag ids, the same ids the
 * catalogue methods work with.
 */
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

/* 
* 命名空间：FENVEVEX.QL.APIService.UserTagService
* 类 名 称：UserTagService
* 功能描述：接口处理
*/
namespace FENVEVEX.QL.APIService
{
    public class UserTagService : IDenpendency
    {
        /// <summary>
        /// Set once by the constructor and used by every method; no other state is held.
        /// </summary>
        ApiService _apiService;
        public UserTagService(ApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// 获取用户标签列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_UserTag>> GetCommonUserTagList()
        {
            // Sends no parameters; the response is the tag list as a whole.
            return _apiService.GetResponse<IList<Api_UserTag>>(ApiType.Business,
                "Api/UserTag/GetUserTagList", null, HttpMethod.Get);
        }

        /// <summary>
        /// 根据用户获取用户标签列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse<IList<Api_UserTag>> GetUserTagList(string userId)
        {
            // A null userId yields "?userId="; the id is appended as is.
            string strParam = "?userId=" + userId;
            return _apiService.GetResponse<IList<Api_UserTag>>(ApiType.Business,
                "Api/UserTag/GetUserTagByUserId", strParam, HttpMethod.Get);
        }

        /// <summary>
        /// 添加用户标签
        /// </summary>
        /// <param name="tagName"></param>
        /// <param name="tagColor"></param>
        /// <param name="isSpecialTag"></param>
        /// <returns></returns>
        public ApiResponse AddCommonUserTag(string tagName, string tagColor,bool isSpecialTag)
        {
            // The colour string is passed through as given, and isSpecialTag goes as a boolean
            // beside it.
            var postData = new
            {
                TagName = tagName,
                TagColor = tagColor,
                IsSpecialTag = isSpecialTag
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserTag/AddUserTag",
                postData, HttpMethod.Post,"application/json");
        }

       /// <summary>
       /// 用户标签删除
       /// </summary>
       /// <param name="tagId"></param>
       /// <returns></returns>
        public ApiResponse DeleteCommonUserTag(string tagId)
       {
           // Only the id is sent, in a JSON body by POST, even though this is a delete.
           var postData = new
           {
               TagId = tagId
           };
           return _apiService.GetResponse(ApiType.Business, "Api/UserTag/DeleteUserTagById",
               postData, HttpMethod.Post,"application/json");
       }

        /// <summary>
        /// 更改用户标签
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public ApiResponse UpdateCommonUserTag(string tagId, string tagName,string tagColor,bool isSpecialTag)
        {
            // Sends the full tag together, with id, name, colour and special flag in one body.
            var postData = new
            {
                TagId = tagId,
                TagName = tagName,
                TagColor=tagColor,
                IsSpecialTag=isSpecialTag
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserTag/UpdateUserTag",
                postData, HttpMethod.Post,"application/json");
        }



        /// <summary>
        /// 设置用户标签关系
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="tagIdList"></param>
        /// <returns></returns>
        public ApiResponse UpdateUserTag(string userId,IList<string> tagIdList)
        { 
            // The ids go under DetailList, a different name from the parameter, as one request for
            // the whole set; no content type is passed, so the four-argument form of GetResponse
            // is used.
            var postData=new {
                UserId=userId,
                DetailList=tagIdList
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserTag/SetUserTagRelation", postData, HttpMethod.Post);
        }
    }
}
