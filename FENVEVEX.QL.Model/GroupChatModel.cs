/*
 * Extends UserInfo with group-chat data, so a group can be used wherever a UserInfo is expected.
 * The constructor fills display defaults, and most group fields notify bound views through Set.
 * Convert maps a GroupDtoModel onto a new instance.
 */
namespace FENVEVEX.QL.Model
{
    public class GroupChatModel : UserInfo
    {
        #region Construction
        /// <summary>
        /// Every instance starts with the bundled group image, with IsGroupChat true and the
        /// inherited IsOnline true. Groups therefore count as online unless this is changed later.
        /// </summary>
        public GroupChatModel()
        {
            GroupHead = "pack://application:,,,/QL;component/Resources/Images/GroupChat/groupHead.png";
            IsGroupChat = true;
            IsOnline = true;
        }
        #endregion
        #region Properties
        /// <summary>
        /// 群id
        /// </summary>
        public string GroupChatId { get; set; }
        /// <summary>
        /// 是否是IM的群聊
        /// </summary>
        public bool IsGroupChat { get; set; }

        private string mGroupName;
        public string GroupName
        {
            get { return mGroupName; }
            set { Set(ref mGroupName, value); }
        }

        private int mGroupChatNumber;
        public int GroupChatNumber
        {
            get { return mGroupChatNumber; }
            set { Set(ref mGroupChatNumber, value); }
        }
        private string mGroupHead;
        public string GroupHead
        {
            get { return mGroupHead; }
            set { Set(ref mGroupHead, value); }
        }

        private string mIntroduce;
        public string GroupIntroduce
        {
            get { return mIntroduce; }
            set { Set(ref mIntroduce, value); }
        }

        /// <summary>
        /// The IM group id is kept separate from GroupChatId. Convert fills this one from NIMId and
        /// GroupChatId from the DTO's Id.
        /// </summary>
        private string mNimId;
        public string GroupNimId
        {
            get { return mNimId; }
            set { Set(ref mNimId, value); }
        }

        /// <summary>
        /// The property is spelled GruopNotice, and bindings must use that spelling.
        /// </summary>
        private string mNotice;
        public string GruopNotice
        {
            get { return mNotice; }
            set { Set(ref mNotice, value); }
        }

        private int mMemberCount;
        public int MemberCount
        {
            get { return mMemberCount; }
            set { Set(ref mMemberCount, value); }
        }

        private bool mNoDisturb;
        /// <summary>
        /// 免打扰
        /// </summary>
        public bool NoDisturb
        {
            get { return mNoDisturb; }
            set { Set(ref mNoDisturb, value); }
        }

        private bool mIsForbidWords;
        /// <summary>
        /// 禁言
        /// </summary>
        public bool IsForbidWords
        {
            get { return mIsForbidWords; }
            set { Set(ref mIsForbidWords, value); }
        }
        #endregion
        #region Method
        public static GroupChatModel Convert(GroupDtoModel dto)
        {
            // A null DTO gives null rather than an empty model, so callers must check the result.
            if (dto == null)
            {
                return null;
            }
            // The object initializer runs after the constructor. Because it never sets GroupHead,
            // the default image stays. GroupForbidWords maps to IsForbidWords.
            return new GroupChatModel()
            {
                GroupChatId = dto.Id,
                GroupChatNumber = dto.Number,
                GroupName = dto.Name,
                GroupNimId = dto.NIMId,
                GroupIntroduce = dto.Introduce,
                GruopNotice = dto.Notice,
                MemberCount = dto.MemberCount,
                NoDisturb = dto.NoDisturb,
                IsForbidWords = dto.GroupForbidWords
            };
        }
        #endregion
    }
}
