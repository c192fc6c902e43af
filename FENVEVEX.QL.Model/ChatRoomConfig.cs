/*
 * Holds one chat room's settings: limits on text speed and length, bans for everyone or tourists
 * only, capacity, mike duration, wait times and stream addresses. ChatRoom owns one instance and
 * maps it by hand to and from API.Api_ChatRoomConfig in SyncDetailToLocal and ConverToApiModel, so
 * adding a setting means adding it to both methods. Most values go through NotifyObject's Set; Id,
 * ChatRoomId, ChatRoomImagePlayBackId, ImageList and SchoolTermIds are plain auto-properties.
 */
using System;
using System.Collections.Generic;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// SyncDetailToLocal overwrites the fields of this same instance in place instead of swapping
    /// in a new object.
    /// </summary>
    public class ChatRoomConfig : NotifyObject
    {
        /// <summary>
        /// 编号
        /// </summary>
        public String Id { get; set; }

        /// <summary>
        /// 聊天室编号
        /// </summary>
        public String ChatRoomId { get; set; }

        /// <summary>
        /// 聊天室轮播图ID
        /// </summary>
        public String ChatRoomImagePlayBackId { get; set; }

        /// <summary>
        /// The explicit false and 0 initialisers match the type defaults. A config freshly built by
        /// ChatRoom.ConvertToLocal therefore has every flag off and every number at 0, apart from
        /// the two input flags it sets.
        /// </summary>
        private Boolean isLimitAllTextSpeed = false;

        /// <summary>
        /// 是否限制全员发言速度
        /// </summary>
        public Boolean IsLimitAllTextSpeed
        {
            get { return isLimitAllTextSpeed; }
            set
            {
                Set<Boolean>(ref this.isLimitAllTextSpeed, value);
            }
        }

        private Boolean isLimitTouristTextSpeed = false;

        /// <summary>
        /// 是否游客发言限制发言速度
        /// </summary>
        public Boolean IsLimitTouristTextSpeed
        {
            get { return isLimitTouristTextSpeed; }
            set
            {
                Set<Boolean>(ref this.isLimitTouristTextSpeed, value);
            }
        }

        /// <summary>
        /// Copied under the same name in both directions by ChatRoom's conversions.
        /// </summary>
        private int limitTextSpeed = 0;

        /// <summary>
        /// 限制发言速度（单位：秒/条数）
        /// </summary>
        public int LimitTextSpeed
        {
            get { return limitTextSpeed; }
            set
            {
                Set<int>(ref this.limitTextSpeed, value);
            }
        }

        private Boolean isForbidAllUrl = false;

        /// <summary>
        /// 禁止包含网址链接地址
        /// </summary>
        public Boolean IsForbidAllUrl
        {
            get { return isForbidAllUrl; }
            set
            {
                Set<Boolean>(ref this.isForbidAllUrl, value);
            }
        }

        private Boolean isForbidTouristUrl = false;

        /// <summary>
        /// 游客禁止包含网址链接地址
        /// </summary>
        public Boolean IsForbidTouristUrl
        {
            get { return isForbidTouristUrl; }
            set
            {
                Set<Boolean>(ref this.isForbidTouristUrl, value);
            }
        }

        /// <summary>
        /// This flag and IsForbidTouristInput are the only config values ChatRoom.ConvertToLocal
        /// sets, reading them from top-level API fields. ConverToApiModel writes both into the
        /// config and the top level.
        /// </summary>
        private Boolean isForbidAllInput = false;

        /// <summary>
        /// 是否禁止全员发言
        /// </summary>
        public Boolean IsForbidAllInput
        {
            get { return isForbidAllInput; }
            set
            {
                Set<Boolean>(ref this.isForbidAllInput, value);
            }
        }

        private Boolean isForbidTouristInput = false;

        /// <summary>
        /// 是否禁止游客发言
        /// </summary>
        public Boolean IsForbidTouristInput
        {
            get { return isForbidTouristInput; }
            set
            {
                Set<Boolean>(ref this.isForbidTouristInput, value);
            }
        }

        private Boolean isLimitMember = false;

        /// <summary>
        /// 是否限制会员
        /// </summary>
        public Boolean IsLimitMember
        {
            get { return isLimitMember; }
            set
            {
                Set<Boolean>(ref this.isLimitMember, value);
            }
        }

        private int touristTextMax = 0;

        /// <summary>
        /// 游客发言最大长度
        /// </summary>
        public int TouristTextMax
        {
            get { return touristTextMax; }
            set
            {
                Set<int>(ref this.touristTextMax, value);
            }
        }

        private int chatRoomMaxCount = 0;

        /// <summary>
        /// 聊天室最大人数
        /// </summary>
        public int ChatRoomMaxCount
        {
            get { return chatRoomMaxCount; }
            set
            {
                Set<int>(ref this.chatRoomMaxCount, value);
            }
        }

        private int defaultMikeDuration = 0;

        /// <summary>
        /// 默认抢麦时间（单位：s）
        /// </summary>
        public int DefaultMikeDuration
        {
            get { return defaultMikeDuration; }
            set
            {
                Set<int>(ref this.defaultMikeDuration, value);
            }
        }

        /// <summary>
        /// The property names keep the transfer fields' spelling, so each maps by identical name in
        /// both ChatRoom methods.
        /// </summary>
        private int touristPublicWaiTtime = 0;

        /// <summary>
        /// 游客发言等待时间（公屏）
        /// </summary>
        public int TouristPublicWaiTtime
        {
            get { return touristPublicWaiTtime; }
            set
            {
                Set<int>(ref this.touristPublicWaiTtime, value);
            }
        }

        private int touristPrivateWaiTtime = 0;

        /// <summary>
        /// 游客发言等待时间（私聊）
        /// </summary>
        public int TouristPrivateWaiTtime
        {
            get { return touristPrivateWaiTtime; }
            set
            {
                Set<int>(ref this.touristPrivateWaiTtime, value);
            }
        }

        /// <summary>
        /// Keeps the API's Mai spelling. It is separate from ChatRoom.IsForbidRobberyMike, which
        /// maps to the API's top-level IsForbidControlMai instead.
        /// </summary>
        private Boolean isForbidTouristControlMai = false;

        /// <summary>
        /// 游客禁言麦克
        /// </summary>
        public Boolean IsForbidTouristControlMai
        {
            get { return isForbidTouristControlMai; }
            set
            {
                Set<Boolean>(ref this.isForbidTouristControlMai, value);
            }
        }

        private Boolean isForbidTouristVoice = false;

        /// <summary>
        /// 游客禁用语音
        /// </summary>
        public Boolean IsForbidTouristVoice
        {
            get { return isForbidTouristVoice; }
            set
            {
                Set<Boolean>(ref this.isForbidTouristVoice, value);
            }
        }

        /// <summary>
        /// A single notice string sent inside the config. It is distinct from the list of notice
        /// records that ChatRoom keeps in ChatRoomNoticeList and sends alongside.
        /// </summary>
        private String chatRoomNotice;

        /// <summary>
        /// 聊天室公告
        /// </summary>
        public String ChatRoomNotice
        {
            get { return chatRoomNotice; }
            set
            {
                Set<String>(ref this.chatRoomNotice, value);
            }
        }


        private Boolean isShowImage = false;

        /// <summary>
        /// 是否显示图片
        /// </summary>
        public Boolean IsShowImage
        {
            get { return isShowImage; }
            set
            {
                Set<Boolean>(ref this.isShowImage, value);
            }
        }

        private Boolean isForbidTouristInChannel = false;

        /// <summary>
        /// 禁止游客进入聊天
        /// </summary>
        public Boolean IsForbidTouristInChannel
        {
            get { return isForbidTouristInChannel; }
            set
            {
                Set<Boolean>(ref this.isForbidTouristInChannel, value);
            }
        }

        /// <summary>
        /// 幻灯图
        /// </summary>
        public IList<String> ImageList { get; set; }

        /// <summary>
        /// The four stream addresses map to API fields spelled Rmtp, with the audio ones named
        /// RmtpPushVAudioUrl and RmtpPlayVAudioUrl; renaming either side means updating both
        /// ChatRoom mapping methods.
        /// </summary>
        private String rtmpPushVideoUrl;

        /// <summary>
        /// 视频推送ULR
        /// </summary>
        public string RtmpPushVideoUrl
        {
            get { return rtmpPushVideoUrl; }
            set
            {
                Set<string>(ref this.rtmpPushVideoUrl, value);
            }
        }

        private String rtmpPlayVideoUrl;

        /// <summary>
        /// 视频播放地址
        /// </summary>
        public string RtmpPlayVideoUrl
        {
            get { return rtmpPlayVideoUrl; }
            set
            {
                Set<string>(ref this.rtmpPlayVideoUrl, value);
            }
        }

        private String rtmpPushAudioUrl;

        /// <summary>
        /// 音频推送ULR
        /// </summary>
        public string RtmpPushAudioUrl
        {
            get { return rtmpPushAudioUrl; }
            set
            {
                Set<string>(ref this.rtmpPushAudioUrl, value);
            }
        }

        private String rtmpPlayAudioUrl;

        /// <summary>
        /// 音频播放地址
        /// </summary>
        public string RtmpPlayAudioUrl
        {
            get { return rtmpPlayAudioUrl; }
            set
            {
                Set<string>(ref this.rtmpPlayAudioUrl, value);
            }
        }

        /// <summary>
        /// 学段及学期ID,多个用,隔开
        /// </summary>
        public string SchoolTermIds { get; set; }
    }
}
