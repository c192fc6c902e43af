/*
 * Bindable view of a group notice: its text, sender nickname, sender head image and update time.
 * Each raises change notifications through Set.
 */
namespace FENVEVEX.QL.Model
{
    public class GroupChatNoticeMoel : NotifyObject
    {
        private string mNoticeContent;
        public string NoticeContent
        {
            get { return mNoticeContent; }
            set { Set(ref mNoticeContent, value); }
        }

        private string mNoticeSender;
        public string NoticeSender
        {
            get { return mNoticeSender; }
            set { Set(ref mNoticeSender, value); }
        }

        private string mNoticeSenderHead;
        public string NoticeSenderHead
        {
            get { return mNoticeSenderHead; }
            set { Set(ref mNoticeSenderHead, value); }
        }

        /// <summary>
        /// The update time is a string, so no date parsing or formatting happens in this model.
        /// </summary>
        private string mNoticeUpdateTime;
        public string NoticeUpdateTime
        {
            get { return mNoticeUpdateTime; }
            set { Set(ref mNoticeUpdateTime, value); }
        }
    }
}
