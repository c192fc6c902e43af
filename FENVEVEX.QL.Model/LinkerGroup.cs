/*
 * One friend group and its members. MemberCount follows LinkerList automatically through its
 * CollectionChanged event, while OnLineCount is refreshed only when CountOnlineMember is called.
 * The two ConvertToLocal overloads build custom groups from friend-group records, and normal
 * groups with day ranges from return-visit records.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 好友分组
    /// </summary>
    public class LinkerGroup : NotifyObject
    {
        /// <summary>
        /// 分组Id
        /// </summary>
        public string GroupId { get; set; }
        /// <summary>
        /// 分组类型
        /// </summary>
        public Enums.LinkerGroupType GroupType { get; set; }
        private int onLineCount;
        /// <summary>
        /// 在线人数
        /// </summary>
        public int OnLineCount
        {
            get { return onLineCount; }
            set { this.Set(ref onLineCount, value); }
        }
        private int memberCount;
        /// <summary>
        /// 分组成员数
        /// </summary>
        public int MemberCount
        {
            get { return memberCount; }
            set { this.Set(ref memberCount, value); }
        }
        /// <summary>
        /// 分组成员列表
        /// </summary>
        public ObservableCollection<UserInfo> LinkerList { get; set; }
        private string groupName;
        /// <summary>
        /// 分组名称
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            set { this.Set(ref groupName, value); }
        }
        /// <summary>
        /// 最小天数
        /// </summary>
        public int MinDay { get; set; }
        /// <summary>
        /// 最大天数
        /// </summary>
        public int MaxDay { get; set; }
        public LinkerGroup()
        {
            LinkerList=new ObservableCollection<UserInfo>();
            // Only the collection created here is subscribed. A list assigned later through the
            // public setter does not update MemberCount.
            LinkerList.CollectionChanged += LinkerList_CollectionChanged;
        }
        private void LinkerList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The whole list is recounted on any change, so add, remove and reset all leave
            // MemberCount equal to the item count. For example, adding three members gives 3.
            MemberCount = LinkerList.Count();
        }

        public static LinkerGroup ConvertToLocal(API.Api_FriendGroup apiModel)
        {
            // Groups from this overload are always CustomGroup and keep MinDay and MaxDay at 0.
            LinkerGroup localModel = new LinkerGroup
            {
                GroupId = apiModel.Id,
                GroupName = apiModel.GroupName,
                GroupType = Enums.LinkerGroupType.CustomGroup
            };
            return localModel;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="apiModel"></param>
        /// <returns></returns>
        public static LinkerGroup ConvertToLocal(API.Api_ReturnVisitGroup apiModel)
        {
            // The group id is the string form of the record's Type value, and the day range comes
            // from MinDays and MaxDays.
            LinkerGroup localModel = new LinkerGroup
            {
                GroupId = apiModel.Type.ToString(),
                GroupName = apiModel.GroupName,
                GroupType = Enums.LinkerGroupType.NormalGroup,
                MinDay = apiModel.MinDays,
                MaxDay = apiModel.MaxDays
            };
            return localModel;
        }
        /// <summary>
        /// 统计在线成员数
        /// </summary>
        public void CountOnlineMember()
        {
            // Reads IsOnline on every member at call time, so it must be called again after
            // members' online state changes.
            OnLineCount = this.LinkerList.Count(l => l.IsOnline);
        }
    }
}
