/*
 * Fetches a user's watch report from the QlMCApi host rather than the operation API, sending a
 * title, user, school and page size in one POST.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class OnDemandService : IDenpendency
    {
        private ApiService _apiService;

        public OnDemandService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public ApiResponse<UserOnDemandResponseModel> GetWatchReport(string title, string userid, string schoolId, int pageCount)
        {
            // PageIndex is fixed at 1, so only the first page of pageCount items is requested. Key
            // casing is mixed, as in PageIndex versus userId, and must match the server.
            object postData = new
            {
                title = title,
                userId = userid,
                PageIndex = 1,
                PageCount = pageCount,
                schoolId = schoolId
            };

            return _apiService.GetResponse<UserOnDemandResponseModel>(ApiType.QlMCApi, "api/GetWatchReport", postData, HttpMethod.Post);
        }
    }
}
