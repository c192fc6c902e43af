/*
 * A contact as plain properties; only IsOnline notifies, going through NotifyObject.Set, so a
 * changed online state raises PropertyChanged while setting the same value again, or changing any
 * other property, raises nothing.
 */
namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 用户信息(联系人)
    /// </summary>
    public class UserInfo : NotifyObject
    {
        private bool isOnline;

        public string UserId { get; set; }

        public string NickName { get; set; }

        public string HeadUrl { get; set; }

        /// <summary>
        /// 轻轻号
        /// </summary>
        public string QLAccount { get; set; }

        public string RemarkNickName { get; set; }

        public string GroupId { get; set; }

        public string NimId { get; set; }

        public bool IsOnline { get => isOnline; set => Set(ref isOnline, value); }
    }
}
