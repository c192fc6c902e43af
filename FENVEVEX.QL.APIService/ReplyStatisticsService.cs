/*
 * Reads and records reply statistics and session records under the operation API's Teacher routes.
 * The two statistics calls return Api_ReplyStatistics. The two session-record calls go through
 * GetIntResponse and return an IntApiResponse. Every call uses POST, including the two reads that
 * send no payload.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class ReplyStatisticsService : IDenpendency
    {
        private ApiService _apiService;

        public ReplyStatisticsService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public ApiResponse<Api_ReplyStatistics> GetReplyStatistics()
        {
            return _apiService.GetResponse<Api_ReplyStatistics>(ApiType.OperationApi, "Api/Teacher/GetReplyStatisticsInfo", null, HttpMethod.Post);
        }

        public ApiResponse<Api_ReplyStatistics> AddReplyStatistics(int replyTime)
        {
            // replyTime is sent as use_time without conversion, so the server receives whatever
            // unit the caller measured.
            return _apiService.GetResponse<Api_ReplyStatistics>(ApiType.OperationApi, "Api/Teacher/AddReplyStatistics", new { use_time = replyTime }, HttpMethod.Post);
        }

        public IntApiResponse GetTodaySessionRecordCount()
        {
            // Sends a null payload by POST; the count comes back through IntApiResponse.
            return _apiService.GetIntResponse(ApiType.OperationApi, "Api/Teacher/GetNowSessionRecordCount", null, HttpMethod.Post);
        }

        /// <summary>
        /// The session type goes to the server as a plain int.
        /// </summary>
        public IntApiResponse AddSessionRecord(string studentId, string linkerId, int sessionType, string talkId)
        {
            return _apiService.GetIntResponse(ApiType.OperationApi, "Api/Teacher/AddSessionRecord", new { student_id = studentId, linker_id = linkerId, session_type = sessionType, talk_id = talkId }, HttpMethod.Post);
        }
    }
}
