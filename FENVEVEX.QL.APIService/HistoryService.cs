/*
 * Writes chat messages into the server-side message history, recalls them and reads them back. The
 * three Add methods map a message object's fields onto the same ClientWriteMessage route. They
 * differ only in how they fill content: file messages send the URL, file name and size, while text
 * and image messages send Content. The message type comes from GetNIMMessageType and is cast to
 * int, so the number is stored rather than the name. RecallMessage and GetHistory then find
 * messages by msg_id and talk_id.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using NIM;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class HistoryService : IDenpendency
    {
        private ApiService _apiService;

        public HistoryService(ApiService apiService)
        {
            _apiService = apiService;
        }

        public ApiResponse AddHistory(QLMessage qlMessage)
        {
            // The recever_* keys are the wire field names and must stay spelled as written.
            // ApiResponse is passed as the generic type argument, and the result is returned as a
            // plain ApiResponse.
            return _apiService.GetResponse<ApiResponse>(ApiType.OperationApi, "Api/MessageHistory/ClientWriteMessage", new
            {
                msg_id = qlMessage.MsgId,
                sender_id = qlMessage.SenderId,
                sender_nimid = qlMessage.SenderNimId,
                sender_name = qlMessage.SenderName,
                recever_id = qlMessage.ReceiverId,
                recever_nimid = qlMessage.ReceiverNimId,
                recever_name = qlMessage.ReceiverName,
                talk_id = qlMessage.TalkId,
                send_time = qlMessage.SendTimeStamp,
                containsimage = qlMessage.IsContainsImage,
                message_type = (int)qlMessage.GetNIMMessageType(),
                session_type = qlMessage.SessionType,
                receive_content = qlMessage.Content,
                isStudentMsg = qlMessage.IsStudentMsg
            }, HttpMethod.Post);
        }

        public ApiResponse AddFileHistory(QLFileMessage qlMessage)
        {
            // containsimage is fixed at false for files. receive_content carries the file URL,
            // nimattach the file name and docsize the file length.
            return _apiService.GetResponse<ApiResponse>(ApiType.OperationApi, "Api/MessageHistory/ClientWriteMessage", new
            {
                msg_id = qlMessage.MsgId,
                sender_id = qlMessage.SenderId,
                sender_nimid = qlMessage.SenderNimId,
                sender_name = qlMessage.SenderName,
                recever_id = qlMessage.ReceiverId,
                recever_nimid = qlMessage.ReceiverNimId,
                recever_name = qlMessage.ReceiverName,
                talk_id = qlMessage.TalkId,
                send_time = qlMessage.SendTimeStamp,
                containsimage = false,
                message_type = (int)qlMessage.GetNIMMessageType(),
                session_type = qlMessage.SessionType,
                receive_content = qlMessage.FileUrl,
                nimattach = qlMessage.FileName,
                docsize = qlMessage.FileLength,
                isStudentMsg = qlMessage.IsStudentMsg
            }, HttpMethod.Post);
        }

        public ApiResponse AddImageHistory(QLImageMessage qlMessage)
        {
            // Sends the same fields as AddHistory. The image goes through Content, and
            // containsimage is read from the message rather than forced.
            return _apiService.GetResponse<ApiResponse>(ApiType.OperationApi, "Api/MessageHistory/ClientWriteMessage", new
            {
                msg_id = qlMessage.MsgId,
                sender_id = qlMessage.SenderId,
                sender_nimid = qlMessage.SenderNimId,
                sender_name = qlMessage.SenderName,
                recever_id = qlMessage.ReceiverId,
                recever_nimid = qlMessage.ReceiverNimId,
                recever_name = qlMessage.ReceiverName,
                talk_id = qlMessage.TalkId,
                send_time = qlMessage.SendTimeStamp,
                containsimage = qlMessage.IsContainsImage,
                message_type = (int)qlMessage.GetNIMMessageType(),
                session_type = qlMessage.SessionType,
                receive_content = qlMessage.Content,
                isStudentMsg = qlMessage.IsStudentMsg
            }, HttpMethod.Post);
        }

        public ApiResponse RecallMessage(string msgId, string talkId)
        {
            // A recall is keyed by the message id together with the talk it belongs to.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/MessageHistory/RecallMessage", new { msg_id = msgId, talk_id = talkId }, HttpMethod.Post);
        }

        public ApiResponse<IList<Api_MessageHistory>> GetHistory(string talkId, long sendTime, SessionType sessionType, NIMMessageType? messageType)
        {
            // count is fixed at 50, so a caller that needs more entries must call again with a
            // different sendTime. session_type is cast to int. messageType stays nullable and is
            // sent under type, so a null type is sent as null.
            return _apiService.GetResponse<IList<Api_MessageHistory>>(ApiType.OperationApi, "Api/MessageHistory/GetMessageHistoryList", new { talk_id = talkId, send_time = sendTime, session_type = (int)sessionType, count = 50, type = messageType }, HttpMethod.Post);
        }
    }
}
