/*
 * Plain data shapes for a classroom record, its configuration, its carousel, its notices and its
 * member details, with no behaviour beyond auto-properties. Api_ChatRoom holds one config object,
 * one carousel record and a list of notices. Api_ChatRoomUserDetail pairs a base-info block with
 * an identity block. Nested objects and lists stay null unless set, and enum members take their
 * types from Enums.
 */
using System;
using System.Collections.Generic;

namespace FENVEVEX.QL.Model.API
{
    /// <summary>
    /// 教室
    /// </summary>
    public class Api_ChatRoom
    {
        /// <summary>
        /// Ids here are strings while the NIM ids below are ints, so the two kinds cannot be
        /// swapped for each other.
        /// </summary>
        public string Id { get; set; }
        public string ChatRoomName { get; set; }
        public string ChatRoomPassword { get; set; }
        public int NIMChatRoomId { get; set; }
        public int NIMParentChatRoomId { get; set; }
        public string ParentChatRoomId { get; set; }
        public string SchoolId { get; set; }
        /// <summary>
        /// A single string rather than a list; any splitting is left to the reader.
        /// </summary>
        public string UserRoleIds { get; set; }
        public int ChatRoomSort { get; set; }
        public bool IsControlMike { get; set; }
        public bool IsForbidControlMai { get; set; }
        /// <summary>
        /// IsForbidAllInput and IsForbidTouristInput also exist on Api_ChatRoomConfig. The two
        /// copies are separate properties, and nothing here keeps them equal.
        /// </summary>
        public bool IsForbidAllInput { get; set; }
        public bool IsForbidTouristInput { get; set; }
        /// <summary>
        /// An enum member left unset holds the enum's zero value.
        /// </summary>
        public Enums.MikeType MikeType { get; set; }
        public Enums.ChatRoomTemplate TemplateId { get; set; }
        public Api_ChatRoomConfig ChatRoomConfig { get; set; }
        public Api_ChatRoomImagePlayBack ChatRoomImagePlayBack { get; set; }
        /// <summary>
        /// Null rather than empty when the list was never set.
        /// </summary>
        public IList<Api_ChatRoomNotice> ChatRoomNoticeList { get; set; }
    }

    /// <summary>
    /// 教室详情
    /// </summary>
    public class Api_ChatRoomDetail : Api_ChatRoom
    {
    }

    /// <summary>
    /// 教室配置
    /// </summary>
    public class Api_ChatRoomConfig
    {
        public string Id { get; set; }
        public string ChatRoomId { get; set; }
        /// <summary>
        /// When unset, int settings read 0 and bool settings read false.
        /// </summary>
        public int ChatRoomMaxCount { get; set; }
        public string ChatRoomNotice { get; set; }
        public int DefaultMikeDuration { get; set; }
        public bool IsForbidAllInput { get; set; }
        public bool IsForbidAllUrl { get; set; }
        public bool IsForbidTouristControlMai { get; set; }
        public bool IsForbidTouristInChannel { get; set; }
        public bool IsForbidTouristInput { get; set; }
        public bool IsForbidTouristUrl { get; set; }
        public bool IsForbidTouristVoice { get; set; }
        public bool IsLimitAllTextSpeed { get; set; }
        public bool IsLimitMember { get; set; }
        public bool IsLimitTouristTextSpeed { get; set; }
        public bool IsShowImage { get; set; }
        public int LimitTextSpeed { get; set; }
        /// <summary>
        /// The four stream addresses are plain strings with no format check.
        /// </summary>
        public string RmtpPushVideoUrl { get; set; }
        public string RmtpPlayVideoUrl { get; set; }
        public string RmtpPushVAudioUrl { get; set; }
        public string RmtpPlayVAudioUrl { get; set; }
        public int TouristPrivateWaiTtime { get; set; }
        public int TouristPublicWaiTtime { get; set; }
        public int TouristTextMax { get; set; }
        public string SchoolTermIds { get; set; }
    }

    /// <summary>
    /// 教室轮播图, ImageList为JSON数组
    /// </summary>
    public class Api_ChatRoomImagePlayBack
    {
        public string Id { get; set; }
        public string ChatRoomId { get; set; }
        /// <summary>
        /// Kept as text, so every reader parses it itself.
        /// </summary>
        public string ImageList { get; set; }
    }

    /// <summary>
    /// 教室公告
    /// </summary>
    public class Api_ChatRoomNotice
    {
        public string Id { get; set; }
        public string ChatRoomId { get; set; }
        public string NoticeContent { get; set; }
        /// <summary>
        /// An int rather than an enum, so its values are not limited here.
        /// </summary>
        public int NoticeType { get; set; }
    }

    /// <summary>
    /// 登录教室结果
    /// </summary>
    public class Api_ChatRoomLoginResult
    {
    }

    /// <summary>
    /// 暂停/恢复麦序结果
    /// </summary>
    public class Api_PauseResumeMicOrder
    {
    }

    /// <summary>
    /// 教室用户
    /// </summary>
    public class Api_ChatRoomUserDetail
    {
        public Api_ChatRoomBaseUserInfo ChatRoomBaseUserInfo { get; set; }
        /// <summary>
        /// Either block may be null when not set.
        /// </summary>
        public Api_ChatRoomUserInfo ChatRoomUserInfo { get; set; }
    }

    public class Api_ChatRoomUserInfo
    {
        public string Id { get; set; }
        public string UserNimKey { get; set; }
        public Enums.UserType UserType { get; set; }
    }

    public class Api_ChatRoomBaseUserInfo
    {
        public string ChatRoomId { get; set; }
        public string FlowerName { get; set; }
        public string HeadUrl { get; set; }
        public bool SpeakStaus { get; set; }
        public string NickName { get; set; }
        public string QLAccount { get; set; }
        public string RoleIds { get; set; }
        public int VIPLevel { get; set; }
        public string VIPNumber { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? ExpireDateTime { get; set; }
        public bool IsUserForbChatroom { get; set; }
        public bool IsUserMuteChatroom { get; set; }
        public int StudiousPoint { get; set; }
        public int DresserPoint { get; set; }
        /// <summary>
        /// Each Change-prefixed int sits beside a value with the same base name; nothing here
        /// derives one from the other.
        /// </summary>
        public int ChangeDresserPoint { get; set; }
        public int ActiveValue { get; set; }
        public int ChangeActiveValue { get; set; }
        public int IntegralValue { get; set; }
        public int ChangeIntegralValue { get; set; }
        public int GiveIntegralValue { get; set; }
        public int SharewinIntegral { get; set; }
        public int ChangeSharewinIntegral { get; set; }
        public bool IsRobot { get; set; }
        public bool IsPcOnline { get; set; }
        public bool IsAppOnline { get; set; }
    }
}
