/*
 * Adds, updates, deletes and lists quick replies through the operation API. AddQuickReply replaces
 * missing ids with "0". UpdateQuickReply copies the QuickReply model's fields unchanged, so an
 * update sends whatever UserId and ParentId the model holds.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class QuickReplyService : IDenpendency
    {
        private ApiService _apiService;

        public QuickReplyService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public ApiResponse AddQuickReply(string replyContent, ReplyType replyType, string userId, string parentId)
        {
            // A null or empty userId or parentId becomes "0"; for example, a parentId of "" is
            // sent as "0". replyType is sent as the enum itself, not cast to int, so how it
            // appears on the wire depends on ApiService's serialization.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/QuickReply/AddQuickReply", new { reply_content = replyContent, replyType = replyType, user_id = string.IsNullOrEmpty(userId) ? "0" : userId, parentId = string.IsNullOrEmpty(parentId) ? "0" : parentId }, HttpMethod.Post);
        }

        public ApiResponse UpdateQuickReply(QuickReply reply)
        {
            // Has no "0" fallback, so null ids in the model are sent as null.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/QuickReply/UpdateQuickReply", new { quick_reply_id = reply.Id, replyType = reply.ReplyType, user_id = reply.UserId, parentId = reply.ParentId, reply_content = reply.ReplyContent }, HttpMethod.Post);
        }

        public ApiResponse DeleteQuickReply(string quickReplyId)
        {
            return _apiService.GetResponse(ApiType.OperationApi, "Api/QuickReply/DeleteQuickReply", new { quick_reply_id = quickReplyId }, HttpMethod.Post);
        }

        public ApiResponse<Api_QuickReplyResponse> GetQuickReplyList()
        {
            // No paging or filter is sent; the whole result comes back in one
            // Api_QuickReplyResponse.
            return _apiService.GetResponse<Api_QuickReplyResponse>(ApiType.OperationApi, "Api/QuickReply/GetQuickReplyList", null, HttpMethod.Get);
        }
    }
}
