/*
 * Common base for every node of the chat tree, whether room or user. It carries the Parent link,
 * the tree type tag and the depth, expanded and selected state, with setters routed through
 * NotifyObject's Set.
 */
namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 聊天目录树的基类
    /// </summary>
   public class ChatRoomBaseInfo : NotifyObject
    {
        /// <summary>
        /// 父聊天室
        /// </summary>
        public ChatRoom Parent { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public Enums.ChatRoomTreeViewType ChatRoomTreeViewType { get; set; }

        private int depth;

        /// <summary>
        /// 深度
        /// </summary>
        public int Depth
        {
            get { return depth; }
            set
            {
                base.Set<int>(ref this.depth, value);
            }
        }

        private bool isExpanded;

        /// <summary>
        /// 是否标志打开
        /// </summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set 
            {
                Set<bool>(ref this.isExpanded, value);
            }
        }

        private bool isSelected;
        
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                Set<bool>(ref this.isSelected, value);
            }
        }

        public void ExpandParent()
        {
            // Walks up through every ancestor to the root, setting each one expanded so the node
            // becomes reachable in the tree; the node's own state is left unchanged.
            if (this.Parent != null)
            {
                this.Parent.IsExpanded = true;
                this.Parent.ExpandParent();
            }
        }
    }
}
