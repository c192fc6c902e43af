/*
 * Base model for chat messages. It holds sender, receiver, session and content data, raises change
 * notifications for the status fields, and maps its type to an NIM message type. Subclasses set
 * MessageType or SessionType in their constructors and override GetPreviewMessage. UploadImage
 * sends each path in LocalImageList to NOS one at a time, waiting on an event for each callback.
 * It replaces each local path in Content with its remote URL and remembers a failed index so that
 * the next call resumes there.
 */
using FENVEVEX.QL.Common;
using Newtonsoft.Json;
using NIM.Nos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using static FENVEVEX.QL.Model.Enums;

namespace FENVEVEX.QL.Model
{
    public class QLMessage : NotifyObject
    {
        private bool isRead;
        private Enums.TransmissionStatus transmissionStatus;
        /// <summary>
        /// Index of the image whose upload last failed; the next UploadImage starts from it, so
        /// images already sent are not uploaded again.
        /// </summary>
        private int resumeTransmissIndex;
        private string errorMsg;
        private bool isNoAcceptMessage;
        private SendMessageStatus sendMessageStatus;
        public string MsgId { get; set; }

        public bool IsSelf { get; set; }

        public string SenderId { get; set; }

        public string SenderName { get; set; }

        public string SenderNimId { get; set; }

        public string SenderHeadUrl { get; set; }

        public DateTime? SendTime { get; set; }

        // 时间戳(毫秒)
        public long SendTimeStamp { get; set; }

        public string ReceiverId { get; set; }

        public string ReceiverName { get; set; }

        public string ReceiverNimId { get; set; }

        /// <summary>
        /// 接收人主ID  个人：个人ID  班级：班级ID   机构：机构ID
        /// </summary>
        public string ReceiverMainId { get; set; }

        public QLMessageType MessageType { get; set; }

        public SessionType SessionType { get; set; }

        public NIM.NIMMessageFeature? FeatureType { get; set; }

        public string Content { get; set; }

        public bool IsRead { get => isRead; set => Set(ref isRead, value); }

        public TransmissionStatus TransmissionStatus { get => transmissionStatus; set => Set(ref transmissionStatus, value); }

        public bool IsContainsImage { get; set; }

        public string TalkId { get; set; }

        /// <summary>
        /// 上传到nos的图片本地路径(包含多个图片地址时使用此属性保存对应的地址关系)
        /// </summary>
        public List<string> LocalImageList { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get => errorMsg; set => Set(ref errorMsg, value); }

        /// <summary>
        /// 所属的分组ID
        /// </summary>
        public string BelongId { get; set; }

        /// <summary>
        /// true表示是群发消息     false表示回复消息
        /// </summary>
        public bool IsNoAcceptMessage { get => isNoAcceptMessage; set => Set(ref isNoAcceptMessage, value); }

        /// <summary>
        /// true 表示是学生发送来的消息
        /// </summary>
        public bool IsStudentMsg { get; set; }

        /// <summary>
        /// 消息发送状态
        /// </summary>
        public SendMessageStatus SendMessageStatus { get => sendMessageStatus; set { if (Set(ref sendMessageStatus, value) && value != SendMessageStatus.SendFail) { ErrorMsg = string.Empty; } } }

        /// <summary>
        /// 此消息是否是需要回访需求的消息  True是   false否
        /// </summary>
        public bool IsPostReplyRate { get; set; }

        /// <summary>
        /// 消息发送差值(S)
        /// </summary>
        public int TimeDifferenceOfPrevious { get; set; }

        /// <summary>
        /// 此消息是否是需要历史消息需求的消息  True是   false否
        /// </summary>
        public bool IsPostHistory { get; set; }

        public QLMessage()
        {
            MessageType = QLMessageType.Text;
            SessionType = SessionType.P2PSession;
        }

        public QLMessage(QLMessageType qLMessageType)
        {
            MessageType = qLMessageType;
            SessionType = SessionType.P2PSession;
        }

        /// <summary>
        /// 获取消息预览 消息预览将格式文本中的格式去除
        /// </summary>
        /// <returns></returns>
        public virtual string GetPreviewMessage()
        {
            if (!string.IsNullOrEmpty(Content))
            {
                // Content is rewritten only when it holds image or emoticon tags; other text is
                // returned unchanged, line breaks included.
                if (Content.Contains("[img=") || Content.Contains("[ico="))  // Emoji处理
                {
                    string result = Content;
                    // The capturing group keeps each bracketed tag as its own element, e.g.
                    // "hi[img=a.png]" splits into "hi", "[img=a.png]" and an empty tail.
                    string[] arr = Regex.Split(Content, @"(\[[^\]]+\])");

                    foreach (var str in arr)
                    {
                        if (str.StartsWith("[img=") && str.EndsWith("]"))   // 图片
                        {
                            // Replace swaps every occurrence of that tag text at once, so repeated
                            // identical tags are all replaced on the first match.
                            result = result.Replace(str, "[图片]");
                        }
                        else if (str.StartsWith("[ico=") && str.EndsWith("]"))   // 表情
                        {
                            result = result.Replace(str, "[表情]");
                        }

                        // Line breaks are removed so the preview stays on one line.
                        result = result.Replace("\r\n", string.Empty);
                    }

                    return result;
                }
            }

            return Content;
        }

        /// <summary>
        /// 获取NIM的消息类型
        /// </summary>
        /// <returns></returns>
        public NIM.NIMMessageType GetNIMMessageType()
        {
            // Only Text, File and Image have NIM counterparts; Transfer and every other value map
            // to kNIMMessageTypeUnknown.
            switch (MessageType)
            {
                case QLMessageType.Text:
                    return NIM.NIMMessageType.kNIMMessageTypeText;
                case QLMessageType.File:
                    return NIM.NIMMessageType.kNIMMessageTypeFile;
                case QLMessageType.Image:
                    return NIM.NIMMessageType.kNIMMessageTypeImage;
                default:
                    return NIM.NIMMessageType.kNIMMessageTypeUnknown;
            }
        }

        /// <summary>
        /// Receives the message itself after a successful upload; the file and image subclasses
        /// raise it from their own upload callbacks.
        /// </summary>
        public Action<QLMessage> UploadComplete;

        public void UploadImage()
        {
            // A null or empty list sends nothing and leaves status and ErrorMsg untouched.
            if (LocalImageList == null || LocalImageList.Count() == 0) { return; }

            ErrorMsg = string.Empty;

            TransmissionStatus = TransmissionStatus.InTransmission;

            // Signalled by the NOS callback. WaitOne below holds the loop until each upload
            // answers, so the loop variable i still matches the image being reported.
            var resetEvent = new ManualResetEvent(false);

            for (int i = resumeTransmissIndex; i < LocalImageList.Count(); i++)
            {
                // Set by the previous callback on failure; resumeTransmissIndex then already holds
                // the failed index.
                if (TransmissionStatus == TransmissionStatus.TransmissionFail)
                {
                    break;
                }

                resetEvent.Reset();

                var localPath = LocalImageList[i];

                NosAPI.Upload(localPath, new UploadResultHandler((int res_code, string url) =>
                {
                    if (res_code == 200)
                    {
                        // Swaps the local path written in Content for the uploaded URL, so the
                        // sent text refers to remote images.
                        Content = Content.Replace(localPath, url);

                        // Success is set only by the last index, e.g. with three images the status
                        // turns to success at i = 2.
                        if (i == LocalImageList.Count() - 1)
                        {
                            TransmissionStatus = TransmissionStatus.TransmissionSuccess;
                        }
                    }
                    else
                    {
                        resumeTransmissIndex = i;

                        TransmissionStatus = TransmissionStatus.TransmissionFail;

                        ErrorMsg = $"图片传输失败[{res_code}]";
                    }

                    resetEvent.Set();
                }), null);

                resetEvent.WaitOne();
            }

            resetEvent.Dispose();
            resetEvent.Close();

            // UploadComplete fires only when the last image succeeded in this call; a failure
            // leaves the index for a later retry.
            if (TransmissionStatus == TransmissionStatus.TransmissionSuccess)
            {
                UploadComplete?.Invoke(this);
            }
        }
    }
}
