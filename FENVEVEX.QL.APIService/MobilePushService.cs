/*
 * Submits a mobile push request through the operation API. MobilePush packs the receiver's user
 * id, the sender's nickname and the push text into one POST body, sent to a route under
 * UserFriends.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class MobilePushService : IDenpendency
    {
        private ApiService _apiService;

        public MobilePushService(ApiService apiService)
        {
            _apiService = apiService;
        }

        #region 推送

        /// <summary>
        /// 提交推送信息
        /// </summary>
        /// <param name="receiverId"></param>
        /// <param name="senderNick"></param>
        /// <param name="pushContent"></param>
        /// <returns></returns>
        public ApiResponse MobilePush(string receiverId, string senderNick, string pushContent)
        {
            // The arguments are not checked, so null or empty strings are sent as given.
            object postData = new
            {
                receive_userid = receiverId,
                sender_nickname = senderNick,
                push_content = pushContent
            };
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/MobPushWork", postData, HttpMethod.Post);
        }
        #endregion
    }
}
