using System;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 菜单模型
    /// </summary>
    public class MenuModel : NotifyObject
    {
        /// <summary>
        /// 构造
        /// </summary>
        public MenuModel()
        {
            // Each instance gets a new Guid, and the private setter keeps it fixed for the
            // instance's lifetime.
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// id
        /// </summary>
        public Guid Id { get;private set; }
        /// <summary>
        /// 菜单名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 控件Url
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 控件全名
        /// </summary>
        public string ControlName { get; set; }
        /// <summary>
        /// 是否单实例
        /// </summary>
        public bool IsSingleInstance { get; set; }
        private bool hasTip;
        /// <summary>
        /// 是否有消息提示
        /// </summary>
        public bool HasTip
        {
            get { return hasTip; }
            set { this.Set(ref hasTip, value); }
        }
    }
}
