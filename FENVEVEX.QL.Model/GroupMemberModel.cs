/*
 * Bindable row for one group member. Role, mute state, names, head image, user type and no-disturb
 * notify bound views through Set, while Id and UserNimKey are plain properties. IsChecked also
 * passes the member itself to OnCheckedCallback.
 */
namespace FENVEVEX.QL.Model
{
    using System;

    public class GroupMemberModel : NotifyObject
    {
        private Enums.GroupChatMemberRole mRole;
        public Enums.GroupChatMemberRole Role
        {
            get { return mRole; }
            set { Set(ref mRole, value); }
        }

        private bool mIsForbidWords;
        public bool IsForbidWords
        {
            get { return mIsForbidWords; }
            set { Set(ref mIsForbidWords, value); }
        }

        /// <summary>
        /// 成员Id
        /// </summary>
        public string Id { get; set; }

        private string mNickName;
        public string NickName
        {
            get { return mNickName; }
            set { Set(ref mNickName, value); }
        }

        private string mQLAccount;
        public string QLAccount
        {
            get { return mQLAccount; }
            set { Set(ref mQLAccount, value); }
        }

        /// <summary>
        /// 用户加密Key
        /// </summary>
        public string UserNimKey { get; set; }

        private string mHeadUrl;
        public string HeadUrl
        {
            get { return mHeadUrl; }
            set { Set(ref mHeadUrl, value); }
        }

        private string mVIPNumber;
        public string VIPNumber
        {
            get { return mVIPNumber; }
            set { Set(ref mVIPNumber, value); }
        }

        private string mFlowerName;
        /// <summary>
        /// 花名
        /// </summary>
        public string FlowerName
        {
            get { return mFlowerName; }
            set { Set(ref mFlowerName, value); }
        }

        private Enums.UserType mUserType;
        public Enums.UserType UserType
        {
            get { return mUserType; }
            set { Set(ref mUserType, value); }
        }

        private bool mNoDisturb;
        public bool NoDisturb
        {
            get { return mNoDisturb; }
            set { Set(ref mNoDisturb, value); }
        }

        /// <summary>
        /// OnCheckedCallback is a single delegate property, so assigning it replaces any earlier
        /// handler instead of adding one.
        /// </summary>
        private bool mIsChecked;
        /// <summary>
        /// 批量客服元素
        /// </summary>
        public bool IsChecked
        {
            get { return mIsChecked; }
            set
            {
                // The callback runs only when Set returns true, and only after the new value is
                // stored, so the member passed in already shows its new state. A null callback is
                // skipped.
                if (Set(ref mIsChecked, value))
                {
                    if (OnCheckedCallback != null)
                    {
                        // Setting IsChecked from inside the callback re-enters this setter.
                        OnCheckedCallback(this);
                    }
                }
            }
        }

        /// <summary>
        /// IsChecked改变回调
        /// </summary>
        public Action<GroupMemberModel> OnCheckedCallback { get; set; }
    }
}
