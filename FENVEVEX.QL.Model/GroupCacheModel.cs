/*
 * Plain record of one group notice: group and IM group ids, its text, sender, send time as a
 * string and an owning id. It raises no change notifications.
 */
namespace FENVEVEX.QL.Model
{
    public class GroupCacheModel
    {
        public string Id { get; set; }
        public string GroupId { get; set; }
        public string GroupNimId { get; set; }
        public string NoticeContent { get; set; }
        public string SenderId { get; set; }
        public string SenderName { get; set; }
        public string SendTime { get; set; }
        public string BelongId { get; set; }
        /// <summary>
        /// 是否已读（0未读 1已读）
        /// </summary>
        public int IsRead { get; set; }
    }
}
