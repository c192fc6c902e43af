/*
 * Plain, non-notifying storage form of a message. It carries the common message fields together
 * with the file fields, so one type can hold text, file or image messages. The three Convert
 * methods rebuild a live QLMessage, QLFileMessage or QLImageMessage by copying fields across. The
 * stored MessageType is copied as is and replaces each constructor's default type.
 */
using FENVEVEX.QL.Common;
using Newtonsoft.Json;
using System;

namespace FENVEVEX.QL.Model
{
    public class QLMessageCache
    {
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

        public Enums.QLMessageType MessageType { get; set; }

        public Enums.SessionType SessionType { get; set; }

        public string Content { get; set; }

        public bool IsRead { get; set; }

        public bool IsContainsImage { get; set; }

        public string TalkId { get; set; }

        /// <summary>
        /// 所属的分组ID
        /// </summary>
        public string BelongId { get; set; }

        #region 文件消息内容

        public string FileUrl { get; set; }

        public string FileName { get; set; }

        public long FileLength { get; set; }

        public string Extension { get; set; }

        public string LocalFilePath { get; set; }

        #endregion 文件消息内容

        /// <summary>
        /// Copies the common fields plus the file fields. SenderNimId, ReceiverNimId,
        /// ReceiverMainId, SendTime, SessionType, IsContainsImage and LocalFilePath are not copied,
        /// so SessionType stays P2P and TransmissionStatus stays at its default. LocalFilePath is
        /// only set again by DownloadFile.
        /// </summary>
        public QLFileMessage ConvertToFileMessage()
        {
            return new QLFileMessage()
            {
                MsgId = MsgId,
                SenderId = SenderId,
                SenderName = SenderName,
                SenderHeadUrl = SenderHeadUrl,
                ReceiverId = ReceiverId,
                ReceiverName = ReceiverName,
                SendTimeStamp = SendTimeStamp,
                MessageType = MessageType,
                Content = Content,
                IsSelf = IsSelf,
                TalkId = TalkId,
                FileUrl = FileUrl,
                FileName = FileName,
                Extension = Extension,
                FileLength = FileLength,
                BelongId = BelongId,
                IsRead = IsRead
            };
        }

        /// <summary>
        /// The same common fields without file data. MessageType comes from the cache, so a cached
        /// File or Image entry converted here becomes a base message with that type.
        /// </summary>
        public QLMessage ConvertToQLMessage()
        {
            return new QLMessage()
            {
                MsgId = MsgId,
                SenderId = SenderId,
                SenderName = SenderName,
                SenderHeadUrl = SenderHeadUrl,
                ReceiverId = ReceiverId,
                ReceiverName = ReceiverName,
                SendTimeStamp = SendTimeStamp,
                MessageType = MessageType,
                Content = Content,
                IsSelf = IsSelf,
                TalkId = TalkId,
                BelongId = BelongId,
                IsRead = IsRead
            };
        }

        /// <summary>
        /// RemoteUrl is taken from Content because QLImageMessage.UploadImage stores the uploaded
        /// URL in both; Height, Width, MD5 and Size stay at their defaults.
        /// </summary>
        public QLImageMessage ConvertToQLImageMessage()
        {
            return new QLImageMessage()
            {
                MsgId = MsgId,
                SenderId = SenderId,
                SenderName = SenderName,
                SenderHeadUrl = SenderHeadUrl,
                ReceiverId = ReceiverId,
                ReceiverName = ReceiverName,
                SendTimeStamp = SendTimeStamp,
                MessageType = MessageType,
                Content = Content,
                RemoteUrl = Content,
                IsSelf = IsSelf,
                TalkId = TalkId,
                BelongId = BelongId,
                IsRead = IsRead
            };
        }
    }
}
