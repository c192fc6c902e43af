/*
 * Gathers the personal-center calls: school lists, points, coins, assets, coupons and exchanges.
 * All of them go to ApiType.Api except GetAllSchoolInfo, which uses QLWebApi. GET calls that take
 * parameters pass a ready-made query string such as "?schoolId=..." as the payload argument
 * instead of an object, while exchanges post objects. The exchange calls return
 * ApiResponse<object>, so reading their data is left to the caller.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class PersonCenterService : IDenpendency
    {
        private ApiService _apiService;

        public PersonCenterService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public ApiResponse<List<School>> GetAllSchoolInfo()
        {
            // Calls the same route and API type as SchoolService.GetAllList but types the result
            // as List rather than IList.
            return _apiService.GetResponse<List<School>>(ApiType.QLWebApi, "Api/School/GetAllList", null, HttpMethod.Post);
        }

        public ApiResponse<UserSharewinPoint> GetShareWin()
        {
            return _apiService.GetResponse<UserSharewinPoint>(ApiType.Api, "Api/UserIntegral/GetUserSharewinPointInfo", null, HttpMethod.Get);
        }

        public ApiResponse<UserQLCoin> GetQLMoney()
        {
            return _apiService.GetResponse<UserQLCoin>(ApiType.Api, "Api/UserIntegral/GetUserQlcoinInfo", null, HttpMethod.Get);
        }

        public ApiResponse<List<UserIntegral>> GetUserAssesInfoList()
        {
            return _apiService.GetResponse<List<UserIntegral>>(ApiType.Api, "Api/UserIntegral/GetUserAssetsListByUserId", null, HttpMethod.Get);
        }

        public ApiResponse<SchoolTermDetailsModel> GetSchoolTerm(string schoolid)
        {
            // The query is built by concatenation without encoding, so schoolid must not contain &
            // or #. A null id gives "?schoolId=".
            return _apiService.GetResponse<SchoolTermDetailsModel>(ApiType.Api, "Api/UserCoupon/GetSchoolTermInfoBySchoolId", "?schoolId=" + schoolid, HttpMethod.Get);
        }

        public ApiResponse<object> UpdateVIPRenewDeduct(object param)
        {
            // Posts to the same ExchangeRenewalsCoupon route as ExchangeRenewalsCoupon below. Here
            // the caller supplies the whole body, so its property names must match the server's
            // fields.
            return _apiService.GetResponse<object>(ApiType.Api, "Api/UserCoupon/ExchangeRenewalsCoupon", param, HttpMethod.Post);
        }

        public ApiResponse<List<UserCoupon>> GetUserCouponList(int officId)
        {
            // officId is an int, so the query needs no escaping; 12 gives "?officialUserId=12".
            return _apiService.GetResponse<List<UserCoupon>>(ApiType.Api, "Api/UserCoupon/GetUserCouponListByOfficialUserId", $"?officialUserId={officId}", HttpMethod.Get);
        }

        public ApiResponse<object> ExChangeCoupon(int offid, string resourceId)
        {
            return _apiService.GetResponse<object>(ApiType.Api, "Api/UserCoupon/ExchangeCoupon", new { officialUserId = offid, resourceId = resourceId }, HttpMethod.Post);
        }

        /// <summary>
        /// 获得用户积分
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse<UserIntegral> GetUserIntegralDetails(string userId, string schoolId)
        {
            // Both values are put into the query unescaped. A null schoolId gives an empty value,
            // as in "?userId=5&schoolId=".
            return _apiService.GetResponse<UserIntegral>(ApiType.Api, "Api/UserIntegral/GetUserIntegralDetails", $"?userId={userId}&schoolId={schoolId}", HttpMethod.Get);
        }

        public ApiResponse<object> ExchangeRenewalsCoupon(int offId, string schoolId, int type, int cost)
        {
            object postData = new { officialUserId = offId, schoolId = schoolId, type = type, cost = cost };
            // Builds a fixed body for the route that UpdateVIPRenewDeduct posts to:
            // officialUserId, schoolId, type and cost.
            return _apiService.GetResponse<object>(ApiType.Api, "Api/UserCoupon/ExchangeRenewalsCoupon", postData, HttpMethod.Post);
        }

        /// <summary>
        /// 转换千聊币
        /// </summary>
        /// <param name="postData">schoolId  integralTypeId  schoolAmount userId</param>
        /// <returns></returns>
        public ApiResponse<object> ConvertQLMoney(object postData)
        {
            return _apiService.GetResponse<object>(ApiType.Api, "Api/UserIntegral/UnifiedExchangeQlcoin", postData, HttpMethod.Post);
        }
    }
}
