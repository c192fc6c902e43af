/*
 * Fetches every school from the QLWebApi host by a POST with no payload, the same route
 * PersonCenterService.GetAllSchoolInfo calls, but typed as IList.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class SchoolService : IDenpendency
    {
        private ApiService _apiService;

        public SchoolService(ApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// 获得所有学校
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<School>> GetAllList()
        {
            return _apiService.GetResponse<IList<School>>(ApiType.QLWebApi, "Api/School/GetAllList", null, HttpMethod.Post);
        }
    }
}
