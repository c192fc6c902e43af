/*
 * Fetches staff lists from the Business API: teachers for given schools, customer service staff,
 * pre-sales service staff, and workers filtered by user type. Each method forwards to the injected
 * ApiService and returns its typed list response unchanged. The two GetAllWorkerByUserType
 * overloads call different endpoints and encode the type list differently.
 */
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
/* 
* 命名空间：FENVEVEX.QL.APIService.WorkerService
* 类 名 称：WorkerService
* 功能描述：战友的API逻辑处理类
* 使用说明：现阶段为了节省时间，把基础功能和社交功能的API放在一起。
*/
namespace FENVEVEX.QL.APIService
{
	/// <summary>
	///战友的API逻辑处理类
	/// </summary>
	public class WorkerService : IDenpendency
	{
        ApiService _apiService;

        public WorkerService(ApiService apiService)
        {
            _apiService = apiService;
        }

        ///<summary>
        ///获取专属笔记导师
        ///</summary>
        public ApiResponse<IList<Api_UserDetailResponse>> GetExclusiveTeacher(string schoolIds)
        {
            // schoolIds arrives as one string and is appended as is; the method does no joining or
            // escaping.
            var strParam = "?studentSchoolIds=" + schoolIds;
            return _apiService.GetResponse<IList<Api_UserDetailResponse>>(ApiType.Business, "Api/UserInfo/GetAllTeacherList", strParam, HttpMethod.Get, "application/json");
        }

        ///<summary>
        ///获取专属的客服列表
        ///</summary>
        public ApiResponse<IList<Api_UserDetailResponse>> GetExclusiveCustomerService()
        {
            return _apiService.GetResponse<IList<Api_UserDetailResponse>>(ApiType.Business, "Api/UserInfo/GetCustomerServiceList", null, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 根据用户类型获取指定类型的用户列表
        /// </summary>
        /// <param name="userTypeList"></param>
        /// <returns></returns>
        public ApiResponse<IList<Api_UserDetailResponse>> GetAllWorkerByUserType(IList<UserType> userTypeList)
        {
            // The list is serialized to JSON text first, so UserTypeList travels as a string
            // inside the JSON body. Under Newtonsoft's default settings enum values become their
            // numbers, giving text such as "[1,3]".
            var postData = new
            {
                UserTypeList=JsonConvert.SerializeObject(userTypeList)
            };
            return _apiService.GetResponse<IList<Api_UserDetailResponse>>(ApiType.Business, "Api/UserInfo/GetAllWorkersByUserType", postData, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 根据用户类型获取指定类型的用户列表
        /// </summary>
        /// <param name="userTypeList"></param>
        /// <param name="isIgnoreLeaveWorker">是否忽略离职老师</param>
        /// <returns></returns>
        public ApiResponse<IList<Api_UserDetailResponse>> GetAllWorkerByUserType(IList<UserType> userTypeList,bool isIgnoreLeaveWorker)
        {
            // Here the list itself goes in the body rather than a string, to the GetNew path,
            // together with the flag for leaving out teachers who have left.
            var postData = new
            {
                UserTypeList = userTypeList,
                IsIgnoreLeaveWorker=isIgnoreLeaveWorker
            };
            return _apiService.GetResponse<IList<Api_UserDetailResponse>>(ApiType.Business, "Api/UserInfo/GetNewAllWorkersByUserType", postData, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 获取售前客服列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<Api_UserInfo>> GetPreSaleCustomerService()
        {
            // Uses the four-argument form with no content type, unlike the other methods in this
            // class.
            return _apiService.GetResponse<List<Api_UserInfo>>(ApiType.Business, "Api/UserInfo/GetPreSalesCustomerServiceList",null,HttpMethod.Get);
        }
    }
}
