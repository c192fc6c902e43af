/*
 * A bindable quick-reply entry that can form a tree. Catalog entries get an ObservableCollection
 * for children, and other entries leave ChildList null. ConvertToLocal builds a single entry from
 * an API model.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model.API;
using System.Collections.Generic;

namespace FENVEVEX.QL.Model
{
    public class QuickReply : NotifyObject
    {
        private string replyContent;

        public string Id { get; set; }

        public Enums.ReplyType ReplyType { get; set; }

        public string UserId { get; set; }

        public string ParentId { get; set; }

        public string ReplyContent
        {
            get { return replyContent; }
            set { Set(ref replyContent, value); }
        }

        public IList<QuickReply> ChildList { get; set; }

        public QuickReply Parent { get; set; }

        public QuickReply(string id, Enums.ReplyType replyType, string content, string userId, string parentId)
        {
            Id = id;
            ReplyType = replyType;
            ReplyContent = content;
            UserId = userId;
            ParentId = parentId;

            // Only Catalog entries get a child collection; for every other ReplyType, ChildList is
            // null and must be checked before use.
            if (ReplyType == Enums.ReplyType.Catalog)
            {
                ChildList = new System.Collections.ObjectModel.ObservableCollection<QuickReply>();
            }
        }

        /// <summary>
        /// 转换成本地
        /// </summary>
        /// <param name="apiModel"></param>
        /// <returns></returns>
        public static QuickReply ConvertToLocal(Api_QuickReply apiModel)
        {
            // Passes five fields through the constructor, so a catalog starts with an empty
            // ChildList and Parent stays null; linking entries by ParentId is not done here.
            return new QuickReply(
                apiModel.Id,
                apiModel.ReplyType,
                apiModel.ReplyContent,
                apiModel.UserId,
                apiModel.ParentId);
        }
    }
}
