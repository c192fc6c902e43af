/*
 * Queries message history straight from the NIM server instead of the operation API. Both methods
 * build a form-encoded body by string interpolation and post it through GetNIMResponse. That call
 * returns an Api_NimHistory directly, with no ApiResponse wrapper. GetNimHistory queries a
 * one-to-one session by sender and receiver, and GetGroupChatNimHistory queries a team by tid and
 * accid.
 */
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using NIM;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class NimHistoryService : IDenpendency
    {
        private ApiService _apiService;

        public NimHistoryService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public Api_NimHistory GetNimHistory(string sendId, string recvId, string begin, string end, int count, NIMMessageType? type, int sort = (int)NimHistorySortType.DataDesc)
        {
            // With no type given, the fixed list "0,1,6" is sent. Otherwise the single enum value
            // is sent as a number, so a type whose value is 1 gives type=1.
            string types = !type.HasValue ? "0,1,6" : $"{(int)type.Value}";
            // Values are put in without URL encoding, so begin and end must already be form-safe.
            // reverse takes the sort argument, DataDesc (2) by default.
            string data = $"from={sendId}&to={recvId}&begintime={begin}&endtime={end}&limit={count}&reverse={sort}&type={types}";
            return _apiService.GetNIMResponse(ApiType.NIM, "nimserver/history/querySessionMsg.action", data, HttpMethod.Post, "application/x-www-form-urlencoded");
        }

        public Api_NimHistory GetGroupChatNimHistory(string groupId, string recvId, string begin, string end, int count, NIMMessageType? type, int sort = (int)NimHistorySortType.DataDesc)
        {
            string types = !type.HasValue ? "0,1,6" : $"{(int)type.Value}";
            // Follows the same rules as GetNimHistory: no encoding, reverse taken from sort, and
            // the same type fallback. groupId goes out as tid and recvId as accid.
            string data = $"tid={groupId}&accid={recvId}&begintime={begin}&endtime={end}&limit={count}&reverse={sort}&type={types}";
            return _apiService.GetNIMResponse(ApiType.NIM, "nimserver/history/queryTeamMsg.action", data, HttpMethod.Post, "application/x-www-form-urlencoded");
        }
    }
}
