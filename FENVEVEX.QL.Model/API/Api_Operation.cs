/*
 * Data shapes for friend requests and groups, return-visit groups, consult queues, quick replies,
 * statistics, message history and resources, with no behaviour beyond auto-properties. Most
 * properties bind to JSON under their own names through Newtonsoft.Json. Those marked JsonProperty
 * bind to the snake_case keys given, so renaming one of those C# properties keeps its JSON key.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FENVEVEX.QL.Model.API
{
    /// <summary>
    /// 好友请求
    /// </summary>
    public class Api_FriendRequest
    {
        public string Id { get; set; }
        /// <summary>
        /// Not nullable: when the JSON lacks this key, the value stays DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public string PostScript { get; set; }
        public Enums.AddLinkerSourceType Source { get; set; }
        public Enums.AddLinkerResultType Status { get; set; }
        /// <summary>
        /// The Request- and Respondent-prefixed members form two parallel sets of six fields each.
        /// </summary>
        public string RequestUserId { get; set; }
        public string RequestNickName { get; set; }
        public string RequestUserHeadUrl { get; set; }
        public string RequestUserName { get; set; }
        public string RequestRemark { get; set; }
        public string RequestGroupId { get; set; }
        public string RespondentUserId { get; set; }
        public string RespondentNickName { get; set; }
        public string RespondentUserHeadUrl { get; set; }
        public string RespondentUserName { get; set; }
        public string RespondentRemark { get; set; }
        public string RespondentGroupId { get; set; }
    }

    /// <summary>
    /// 好友分组
    /// </summary>
    public class Api_FriendGroup
    {
        public string Id { get; set; }
        public string GroupName { get; set; }
    }

    /// <summary>
    /// 好友
    /// </summary>
    public class Api_Friend : Api_UserInfo
    {
        /// <summary>
        /// Adds two fields to whatever Api_UserInfo carries.
        /// </summary>
        public string RemarkNickName { get; set; }
        public string GroupId { get; set; }
    }

    /// <summary>
    /// 回访分组
    /// </summary>
    public class Api_ReturnVisitGroup
    {
        public int Type { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Nothing here checks that MinDays is at most MaxDays.
        /// </summary>
        public int MinDays { get; set; }
        public int MaxDays { get; set; }
    }

    /// <summary>
    /// 回访学生
    /// </summary>
    public class Api_VisitUserInfo
    {
    }

    /// <summary>
    /// 未读消息
    /// </summary>
    public class Api_NoReadMessage
    {
        public string Msg { get; set; }
        /// <summary>
        /// Nullable, so a message without a date stays null.
        /// </summary>
        public DateTime? Date { get; set; }
        public int MsgType { get; set; }
    }

    /// <summary>
    /// 咨询队列中的学生
    /// </summary>
    public class Api_StudentQueue
    {
        public string StudentUserId { get; set; }
        public string StudentNimId { get; set; }
        public string StudentNick { get; set; }
        /// <summary>
        /// Null rather than empty when the entry has no list set.
        /// </summary>
        public IList<Api_NoReadMessage> MessageList { get; set; }
    }

    /// <summary>
    /// 快捷回复
    /// </summary>
    public class Api_QuickReply
    {
        public string Id { get; set; }
        public Enums.ReplyType ReplyType { get; set; }
        public string ReplyContent { get; set; }
        public string UserId { get; set; }
        public string ParentId { get; set; }
    }

    /// <summary>
    /// 快捷回复列表
    /// </summary>
    public class Api_QuickReplyResponse
    {
        public IList<Api_QuickReply> QuickReplyList { get; set; }
    }

    /// <summary>
    /// 回复统计
    /// </summary>
    public class Api_ReplyStatistics
    {
        /// <summary>
        /// The only member outside Api_MessageHistory bound to a snake_case key, so serialised
        /// output uses use_time.
        /// </summary>
        [JsonProperty("use_time")]
        public int UseTime { get; set; }
    }

    /// <summary>
    /// 敏感词版本
    /// </summary>
    public class Api_SensitiveWordsDetailResponse
    {
        public string Version { get; set; }
    }

    /// <summary>
    /// 消息记录 (ClientWriteMessage 写入的字段)
    /// </summary>
    public class Api_MessageHistory
    {
        [JsonProperty("msg_id")]
        public string MsgId { get; set; }
        [JsonProperty("sender_id")]
        public string SenderId { get; set; }
        [JsonProperty("sender_name")]
        public string SenderName { get; set; }
        [JsonProperty("talk_id")]
        public string TalkId { get; set; }
        /// <summary>
        /// A long, the same type DateTimeHelper.DateTimeToStamp returns for Unix seconds; nothing
        /// here fixes the unit.
        /// </summary>
        [JsonProperty("send_time")]
        public long SendTime { get; set; }
        /// <summary>
        /// An int rather than an enum, so any value passes.
        /// </summary>
        [JsonProperty("message_type")]
        public int MessageType { get; set; }
        [JsonProperty("receive_content")]
        public string ReceiveContent { get; set; }
    }

    /// <summary>
    /// 云信历史消息
    /// </summary>
    public class Api_NimHistory
    {
        public int Code { get; set; }
        public int Size { get; set; }
        /// <summary>
        /// Declared as object, so Newtonsoft.Json fills each element with a JToken such as a
        /// JObject, and readers convert the items themselves.
        /// </summary>
        public IList<object> Msgs { get; set; }
    }

    /// <summary>
    /// 资源
    /// </summary>
    public class Api_Resource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Introduction { get; set; }
        public string Describe { get; set; }
        public string PicPath { get; set; }
        public string Url { get; set; }
        public string TagId { get; set; }
        /// <summary>
        /// ValidDate is an int next to two non-nullable DateTimes, which read DateTime.MinValue
        /// when missing.
        /// </summary>
        public int ValidDate { get; set; }
        public DateTime StartValidDateTime { get; set; }
        public DateTime EndValidDateTime { get; set; }
        /// <summary>
        /// A concrete List that stays null unless set.
        /// </summary>
        public List<QLResourceSkuList> SkuList { get; set; }
        public bool IsQLSuperMarket { get; set; }
        public bool IsNeedDeliveryAddress { get; set; }
    }

    /// <summary>
    /// 工具箱下拉框内容
    /// </summary>
    public class ToolComboxData
    {
    }
}
