/*
 * Keeps the client's sensitive-word data in step with the server and records matches. CheckVersion
 * sends the client's current version and gets back an Api_SensitiveWordsDetailResponse.
 * AddSensitiveHitRecord logs a hit together with the identities of both sender and receiver. Both
 * methods POST to MessageHistory routes on the operation API.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class SensitiveWordsService : IDenpendency
    {
        private ApiService _apiService;

        public SensitiveWordsService(ApiService apiService)
        {
            _apiService = apiService;
        }

        #region 敏感词检查
        /// <summary>
        /// 检查敏感词更新
        /// </summary>
        /// <param name="version">当前客户度敏感词版本</param>
        /// <returns>运行状态</returns>
        public ApiResponse<Api_SensitiveWordsDetailResponse> CheckVersion(Version version)
        {
            // The System.Version object is placed under FrontCurrentVersion as it is, so its wire
            // form depends on ApiService's serialization.
            return _apiService.GetResponse<Api_SensitiveWordsDetailResponse>(ApiType.OperationApi, "Api/MessageHistory/CheckSensitiveWordVersion", new { FrontCurrentVersion = version }, HttpMethod.Post);
        }

        /// <summary>
        /// 敏感词记录
        /// </summary>
        /// <param name="hitStr">命中的敏感词</param>
        /// <param name="content">命中敏感词的原文</param>
        /// <param name="senderId">发送者userId</param>
        /// <param name="senderQLAccount">发送者千聊账号</param>
        /// <param name="senderNick">发送者昵称</param>
        /// <param name="receiverId">接受者userId</param>
        /// <param name="receiverQLAccount">接受者千聊账号</param>
        /// <param name="receiverNick">接受者昵称</param>
        /// <returns>服务运行状态</returns>
        public ApiResponse AddSensitiveHitRecord(string hitStr, string content, string senderId, string senderQLAccount, string senderNick, string receiverId, string receiverQLAccount, string receiverNick)
        {
            // Keys mix sensitive_word with camelCase fields, so keep them exact. Nothing here
            // checks that hitStr actually occurs in content.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/MessageHistory/AddSensitiveHitRecord", new { sensitive_word = hitStr, content = content, senderId = senderId, senderQLAccount = senderQLAccount, senderNick = senderNick, receiverId = receiverId, receiverQLAccount = receiverQLAccount, receiverNick = receiverNick }, HttpMethod.Post);
        }
        #endregion
    }
}
