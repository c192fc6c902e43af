/*
 * Holds one student's pending consultation: the student, a list of unread messages, and bindable
 * summary fields derived from that list. Callers append NoReadMessage items to MessageList and
 * then call UpdateLastMessage, which copies the newest item's preview and time into LastMessage
 * and LastMessageTime and sets NoReadCount. Adding to the list alone changes none of the bound
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 学员咨询列表
    /// </summary>
    public class ConsultationQueue : NotifyObject
    {
        public UserInfo Student { get; set; }
        private string lastMessage;
        /// <summary>
        /// 最后一条消息
        /// </summary>
        public string LastMessage
        {
            get { return lastMessage; }
            set { this.Set(ref lastMessage, value); }
        }
        private DateTime? lastMessageTime;
        /// <summary>
        /// 最后一条消息时间
        /// </summary>
        public DateTime? LastMessageTime
        {
            get { return lastMessageTime; }
            set { this.Set(ref lastMessageTime, value); }
        }

        private int noReadCount;
        /// <summary>
        /// 未读条数
        /// </summary>
        public int NoReadCount
        {
            get { return noReadCount; }
            set { this.Set(ref noReadCount, value); }
        }
        private bool isAccepting;
        /// <summary>
        /// 是否正在接受咨询
        /// </summary>
        public bool IsAccepting
        {
            get { return isAccepting; }
            set { this.Set(ref isAccepting, value); }
        }
        /// <summary>
        /// 未读消息列表
        /// </summary>
        public IList<NoReadMessage> MessageList { get; set; }
        /// <summary>
        /// 咨询队列
        /// </summary>
        /// <param name="student"></param>
        public ConsultationQueue(UserInfo student)
        {
            this.Student = student;
            MessageList = new List<NoReadMessage>();
        }
        /// <summary>
        /// 刷新最后一条消息
        /// </summary>
        public void UpdateLastMessage()
        {
            // The last list entry is taken as the newest, so callers must append in time order. An
            // empty list returns early and leaves the previous preview, time and count unchanged.
            var last = MessageList.LastOrDefault();
            if (last == null) return;
            // Type 1 shows a fixed image placeholder instead of its content.
            if (last.MessageType == 1 /*图片消息*/)
            {
                LastMessage = "[图片]";
            }
            else
            {
                LastMessage = GetPreviewMessage(last.Content);
            }
            LastMessageTime = last.SendTime;
            // The unread count is the whole list length; for example, three queued messages give
            // 3.
            NoReadCount = MessageList.Count;
        }
        private string GetPreviewMessage(string lastMessage)
        {
            if (!string.IsNullOrEmpty(lastMessage))
            {
                // Only text that contains image or emoji tokens is rewritten. Other text,
                // including null or empty, comes back unchanged.
                if (lastMessage.Contains("[img=") || lastMessage.Contains("[ico="))
                {
                    string preview = lastMessage;
                    // The capturing group keeps the bracketed tokens in the split result, so
                    // "hi[img=a.png]there" yields "hi", "[img=a.png]", "there" and the preview
                    // becomes "hi[图片]there". Replace swaps every identical token at once.
                    string[] parts = Regex.Split(lastMessage, @"(\[[^\]]+\])");
                    foreach (var content in parts)
                    {
                        if (content.StartsWith("[img=") && content.EndsWith("]"))
                        {
                            preview = preview.Replace(content, "[图片]");
                        }
                        else if (content.StartsWith("[ico=") && content.EndsWith("]"))
                        {
                            preview = preview.Replace(content, "[表情]");
                        }
                        // Line breaks are stripped only on this path; text without tokens keeps
                        // them.
                        preview = preview.Replace("\r\n", string.Empty);
                    }
                    return preview;
                }
            }
            return lastMessage;
        }
    }
}
