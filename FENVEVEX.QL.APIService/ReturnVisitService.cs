/*
 * Reads return-visit groups and the users to visit, and marks a student's return visit as
 * finished. Every call is a POST to the operation API. GetVisitUserList takes a visit type, and
 * ReturnVisitStu sends its type under visit_group_type.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class ReturnVisitService : IDenpendency
    {
        private ApiService _apiService;

        public ReturnVisitService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public ApiResponse<IList<Api_ReturnVisitGroup>> GetVisitGroup()
        {
            // Sends no payload, yet still uses POST.
            return _apiService.GetResponse<IList<Api_ReturnVisitGroup>>(ApiType.OperationApi, "Api/ReturnVisit/GetVisitGroup", null, HttpMethod.Post);
        }

        public ApiResponse<Api_VisitUserInfo> GetVisitUserList(int visitType)
        {
            return _apiService.GetResponse<Api_VisitUserInfo>(ApiType.OperationApi, "Api/ReturnVisit/GetVisitUserInfo", new { visit_type = visitType }, HttpMethod.Post);
        }

        public ApiResponse ReturnVisitStu(string studentId, IList<string> schoolIds, int returnVisitType)
        {
            // schoolIds is sent as a list, so one call can cover several schools for the same
            // student. The route name FinshReturnVisit must stay spelled as it is.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/ReturnVisit/FinshReturnVisit", new { student_id = studentId, school_ids = schoolIds, visit_group_type = returnVisitType }, HttpMethod.Post);
        }
    }
}
