using System.Collections.Generic;
using System.ComponentModel;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// Set is used only for ImgPath, so changes to the other auto-properties raise no notification.
    /// </summary>
    public class FeedBackModel : NotifyObject
    {
        private IList<string> mImgPath;

        /// <summary>
        /// FeedBackType holds the codes 1 to 3 listed in its summary. No check enforces that range.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 反馈类型（1功能设置 2功能界面不正确 3显示卡顿）
        /// </summary>
        public int FeedBackType { get; set; }
        /// <summary>
        /// 你出现什么问题详细描述：
        /// </summary>
        public string Question { get; set; }
        /// <summary>
        /// 详细描述
        /// </summary>
        public string Details { get; set; }
        /// <summary>
        /// 你平时使用的类似软件
        /// </summary>
        public string SameSoftware { get; set; }
        /// <summary>
        /// 类似软件下载链接
        /// </summary>
        public string SameSoftwareLink { get; set; }
        /// <summary>
        /// 微信号
        /// </summary>
        public string WeChatAccount { get; set; }
        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// 是否已处理
        /// </summary>
        [DefaultValue(false)]
        public bool IsDealwith { get; set; }
        /// <summary>
        /// 处理人Id
        /// </summary>
        public string DealwithId { get; set; }
        /// <summary>
        /// 处理时间
        /// </summary>
        public string DealwithDate { get; set; }
        /// <summary>
        /// 是否已删除
        /// </summary>
        [DefaultValue(false)]
        public bool IsDelete { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public IList<string> ImgPath
        {
            get { return mImgPath; }
            set { Set(ref mImgPath, value); }
        }
    }
}
