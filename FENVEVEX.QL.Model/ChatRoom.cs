/*
 * Models one chat room as a node in a tree of rooms and users. ChildList holds sub-rooms and
 * ChatRoomUser entries, and Parent links each node back up. UserCount is a running total of users
 * below a room: the ChildList setter and a handler on each assigned collection compute deltas of
 * ChatRoomUser items and push them up the Parent chain through StaticticsUserCount.
 * GetChildChatRoomById and OpenRetract walk the same tree recursively. ConvertToLocal builds a
 * room from list-level API data, SyncDetailToLocal then fills in detail fields, and
 * ConverToApiModel turns a room back into the transfer shape.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 聊天室模型
    /// </summary>
    public class ChatRoom : ChatRoomBaseInfo
    {
        /// <summary>
        /// 聊天室编号
        /// </summary>
        public String ChatRoomId { get; set; }

        /// <summary>
        /// 所属学校
        /// </summary>
        public School School { get; set; }

        private string chatRoomName;

        /// <summary>
        /// 聊天室名称
        /// </summary>
        public string ChatRoomName
        {
            get { return chatRoomName; }
            set
            { 
                // ToString returns this value, so a room shown by its string form shows this name,
                // or null when none is set.
                Set<string>(ref this.chatRoomName, value);
            }
        }

        private string chatRoomPwd;

        /// <summary>
        /// 进入密码
        /// </summary>
        public string ChatRoomPwd
        {
            get { return chatRoomPwd; }
            set
            {
                Set<String>(ref this.chatRoomPwd, value);
            }

        }

        private Enums.MikeType mikeType;

        /// <summary>
        /// 麦的类型
        /// </summary>
        public Enums.MikeType MikeType
        {
            get { return mikeType; }
            set
            {
                Set<Enums.MikeType>(ref this.mikeType, value);
            }
        }

        private bool isControlMike;

        /// <summary>
        /// 麦控制
        /// </summary>
        public bool IsControlMike
        {
            get { return isControlMike; }
            set
            {
                Set<bool>(ref this.isControlMike, value);
            }

        }

        private bool isForbidRobberyMike;

        /// <summary>
        /// 禁止抢麦
        /// </summary>
        public bool IsForbidRobberyMike
        {
            get { return isForbidRobberyMike; }
            set
            {
                Set<bool>(ref this.isForbidRobberyMike, value);
            }
        }


        private Enums.ChatRoomTemplate template;

        /// <summary>
        /// 聊天室模板
        /// </summary>
        public Enums.ChatRoomTemplate Template
        {
            get { return template; }
            set
            {
                Set<Enums.ChatRoomTemplate>(ref this.template, value);
            }
        }

        /// <summary>
        /// NimID
        /// </summary>
        public int NimChatRoomId { get; set; }

        /// <summary>
        /// Holds users in this room plus those that sub-rooms report through StaticticsUserCount.
        /// Assigning UserCount directly changes this room only, never its ancestors.
        /// </summary>
        private int userCount;

        /// <summary>
        /// 聊天室在线人数
        /// </summary>
        public int UserCount
        {
            get { return userCount; }
            set
            { 
                Set<int>(ref this.userCount, value);
            }
        }

        /// <summary>
        /// Starts as an empty string, and ConvertToLocal turns a null from the API into an empty
        /// string too, so it is null only if someone assigns null directly.
        /// </summary>
        private string userRoleIds = string.Empty;//分享聊天室专用

        /// <summary>
        /// 分享聊天室专用
        /// </summary>
        public string UserRoleIds
        {
            get { return userRoleIds; }
            set
            {
                Set<String>(ref this.userRoleIds, value);
            }
        }

        /// <summary>
        /// Null until ChildList is assigned; the constructor does not create it, which is why
        /// GetChildChatRoomById and OpenRetract check for null first.
        /// </summary>
        private ObservableCollection<ChatRoomBaseInfo> childList;

        /// <summary>
        /// The ChatRoomUser items that the current ChildList holds and that UserCount counts.
        /// </summary>
        private int childUserCount;

        /// <summary>
        /// 子聊天室
        /// </summary>
        public ObservableCollection<ChatRoomBaseInfo> ChildList
        {
            get { return childList; }
            set
            {
                // Set runs first, so ChildList already returns the new collection when the handler
                // is attached below. A handler hooked to an earlier collection is never detached,
                // but it ignores the changes of a collection that is no longer ChildList.
                Set<ObservableCollection<ChatRoomBaseInfo>>(ref this.childList, value);
                if (value != null)
                {
                    // Counts only ChatRoomUser items, by class. Sub-rooms added here add nothing,
                    // because their users reach this count through the sub-room's own Parent
                    // chain. Example: adding one user gives addCount 1 and removeCount 0, so
                    // childUserCount and UserCount here, and in every ancestor, each go up by 1.
                    ChildList.CollectionChanged += (s, e) =>
                        {
                            if (s != this.childList)
                            {
                                return;
                            }
                            int addCount = 0;
                            if (e.NewItems != null)
                            {
                                foreach (var item in e.NewItems)
                                {
                                    addCount += item is ChatRoomUser ? 1 : 0;
                                }
                            }
                            int removeCount = 0;
                            if (e.OldItems != null)
                            {
                                foreach (var item in e.OldItems)
                                {
                                    removeCount += item is ChatRoomUser ? 1 : 0;
                                }
                            }
                            // A Replace event counts both sides, so swapping one user for another
                            // leaves the count unchanged; a Reset event carries no OldItems, so
                            // clearing the collection takes off every user it held.
                            if (e.Action == NotifyCollectionChangedAction.Reset)
                            {
                                removeCount = childUserCount;
                            }
                            childUserCount += addCount - removeCount;
                            StaticticsUserCount(addCount, removeCount);
                        };
                }
                // Writes this room's name, the parent's name (empty at the top) and the new child
                // count to the console on every assignment; a null collection logs 0.
                Console.WriteLine(string.Format("CurrentName {0} ParentName {1} ChildCount {2}", this.ChatRoomName, this.Parent == null ? string.Empty : this.Parent.ChatRoomName, value == null ? 0 : value.Count));
                // The new collection's existing users take the place of the old collection's
                // users in the count. Assigning two lists with 3 users each leaves UserCount at 3.
                int count = 0;
                if (value != null && value.Count > 0)
                {
                    foreach (var item in value)
                    {
                        count += item is ChatRoomUser ? 1 : 0;
                    }
                }
                StaticticsUserCount(count, childUserCount);
                // This must follow the StaticticsUserCount call, which still needs the old
                // childUserCount to subtract; swapping the two lines would subtract the new count
                // instead.
                childUserCount = count;
            }
        }

        /// <summary>
        /// 顺序
        /// </summary>
        public int Sort { get; set; }

        private ChatRoomConfig config;

        /// <summary>
        /// 聊天室全局配置
        /// </summary>
        public ChatRoomConfig Config
        {
            get { return config; }
            set
            {
                Set<ChatRoomConfig>(ref this.config, value);
            }
        }

        /// <summary>
        /// 聊天室轮播图
        /// </summary>
        public IList<ChatRoomImagePlayBack> ChatRoomImagePlayBackList { get; set; }

        /// <summary>
        /// 聊天室公告
        /// </summary>
        public IList<ChatRoomNoticeList> ChatRoomNoticeList { get; set; }

        /// <summary>
        /// The ChatRoom tree type is what GetChildChatRoomById and OpenRetract test to recognise
        /// sub-rooms. Both lists are created here so SyncDetailToLocal and ConverToApiModel can add
        /// to them and read Count without null checks; ChildList, Config and Parent stay null.
        /// </summary>
        public ChatRoom()
        {
            this.ChatRoomTreeViewType = Enums.ChatRoomTreeViewType.ChatRoom;
            this.ChatRoomImagePlayBackList = new ObservableCollection<ChatRoomImagePlayBack>();
            this.ChatRoomNoticeList = new List<ChatRoomNoticeList>();
        }

        /// <summary>
        /// May return null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return this.ChatRoomName;
        }

        /// <summary>
        /// Depth-first search that checks this room first, then each child in list order,
        /// descending only into children typed as ChatRoom; users are skipped. The first match ends
        /// the search, and null means no match. Example: root A with children [user, B, C] and C
        /// holding D; searching for D checks A, skips the user, gets null from B, then finds D
        /// inside C. Ids are compared as strings with ==.
        /// </summary>
        public ChatRoom GetChildChatRoomById(String chatRoomId)
        {
            if (this.ChatRoomId == chatRoomId)
            {
                return this;
            }
            else
            {
                if (this.ChildList == null || this.ChildList.Count() == 0)
                {
                    return null;
                }
                ChatRoom room = null;
                foreach (var item in this.ChildList)
                {
                    if (item.ChatRoomTreeViewType == Enums.ChatRoomTreeViewType.ChatRoom)
                    {
                        room = (item as ChatRoom).GetChildChatRoomById(chatRoomId);
                        if (room != null)
                        {
                            break;
                        }
                    }
                }
                return room;
            }
        }

        /// <summary>
        /// 伸缩聊天室列表
        /// </summary>
        /// <param name="isOpen">是否展开</param>
        /// <param name="applyChildChatRoom">是否应用到子项</param>
        public void OpenRetract(bool isOpen, bool applyChildChatRoom = true)
        {
            // With applyChildChatRoom true (the default), the same state is applied to every
            // descendant room, and users are left alone; with false, only this room changes.
            // Ancestors are not touched, which is what ExpandParent is for.
            this.IsExpanded = isOpen;
            if (applyChildChatRoom)
            {
                if (this.ChildList != null && this.ChildList.Count > 0)
                {
                    // The query is lazy: Count() and the foreach each enumerate ChildList again.
                    IEnumerable<ChatRoom> childRooms = this.ChildList.Where(c => c.ChatRoomTreeViewType == Enums.ChatRoomTreeViewType.ChatRoom).Cast<ChatRoom>();
                    if (childRooms.Count() > 0)
                    {
                        foreach (var item in childRooms)
                        {
                            item.OpenRetract(isOpen, applyChildChatRoom);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the delta, clamps at zero, then passes the same unclamped delta to the parent,
        /// which clamps on its own. Example: a room at 1 under a parent at 4 losing 3 users goes to
        /// -2 and then 0, and the parent goes to 1. Parent is read at the moment of the change, so
        /// a room attached to a parent later does not carry its earlier count up.
        /// </summary>
        private void StaticticsUserCount(int addCount, int removeCount)
        {
            this.UserCount += (addCount - removeCount);
            if (this.UserCount < 0)
            {
                this.UserCount = 0;
            }
            if (this.Parent != null)
            {
                this.Parent.StaticticsUserCount(addCount, removeCount);
            }
        }

        /// <summary>
        /// Updates an existing room in place. Config values are copied into the current
        /// ChatRoomConfig instance rather than replacing it, so Config must already be set, as
        /// ConvertToLocal does.
        /// </summary>
        public void SyncDetailToLocal(API.Api_ChatRoom apiModel)
        {
            this.ChatRoomName = apiModel.ChatRoomName;
            this.ChatRoomPwd = apiModel.ChatRoomPassword;
            this.IsControlMike = apiModel.IsControlMike;
            // The transfer field IsForbidControlMai feeds IsForbidRobberyMike, and ConverToApiModel
            // writes it back.
            this.IsForbidRobberyMike = apiModel.IsForbidControlMai;
            this.MikeType = apiModel.MikeType;
            this.Template = apiModel.TemplateId;
            // With no config in the API model, Config keeps its present values.
            if (apiModel.ChatRoomConfig != null)
            {
                this.Config.Id = apiModel.ChatRoomConfig.Id;
                this.Config.ChatRoomId = apiModel.ChatRoomConfig.ChatRoomId;
                this.Config.ChatRoomMaxCount = apiModel.ChatRoomConfig.ChatRoomMaxCount;
                this.Config.ChatRoomNotice = apiModel.ChatRoomConfig.ChatRoomNotice;
                this.Config.DefaultMikeDuration = apiModel.ChatRoomConfig.DefaultMikeDuration;
                this.Config.IsForbidAllInput = apiModel.ChatRoomConfig.IsForbidAllInput;
                this.Config.IsForbidAllUrl = apiModel.ChatRoomConfig.IsForbidAllUrl;
                this.Config.IsForbidTouristControlMai = apiModel.ChatRoomConfig.IsForbidTouristControlMai;
                this.Config.IsForbidTouristInChannel = apiModel.ChatRoomConfig.IsForbidTouristInChannel;
                this.Config.IsForbidTouristInput = apiModel.ChatRoomConfig.IsForbidTouristInput;
                this.Config.IsForbidTouristUrl = apiModel.ChatRoomConfig.IsForbidTouristUrl;
                this.Config.IsForbidTouristVoice = apiModel.ChatRoomConfig.IsForbidTouristVoice;
                this.Config.IsLimitAllTextSpeed = apiModel.ChatRoomConfig.IsLimitAllTextSpeed;
                this.Config.IsLimitMember = apiModel.ChatRoomConfig.IsLimitMember;
                this.Config.IsLimitTouristTextSpeed = apiModel.ChatRoomConfig.IsLimitTouristTextSpeed;
                this.Config.IsShowImage = apiModel.ChatRoomConfig.IsShowImage;
                this.Config.LimitTextSpeed = apiModel.ChatRoomConfig.LimitTextSpeed;
                // The transfer fields are spelled Rmtp, and the audio pair is RmtpPushVAudioUrl
                // and RmtpPlayVAudioUrl; ConverToApiModel maps the same four back.
                this.Config.RtmpPushVideoUrl = apiModel.ChatRoomConfig.RmtpPushVideoUrl;
                this.Config.RtmpPlayVideoUrl = apiModel.ChatRoomConfig.RmtpPlayVideoUrl;
                this.Config.RtmpPushAudioUrl = apiModel.ChatRoomConfig.RmtpPushVAudioUrl;
                this.Config.RtmpPlayAudioUrl = apiModel.ChatRoomConfig.RmtpPlayVAudioUrl;
                this.Config.TouristPrivateWaiTtime = apiModel.ChatRoomConfig.TouristPrivateWaiTtime;
                this.Config.TouristPublicWaiTtime = apiModel.ChatRoomConfig.TouristPublicWaiTtime;
                this.Config.TouristTextMax = apiModel.ChatRoomConfig.TouristTextMax;
                this.Config.SchoolTermIds = apiModel.ChatRoomConfig.SchoolTermIds;
            }
            // No images are added when the playback record is missing or its ImageList is null or
            // empty.
            if (apiModel.ChatRoomImagePlayBack != null && !String.IsNullOrEmpty(apiModel.ChatRoomImagePlayBack.ImageList))
            {
                // ImageList is the JSON array of image paths that ConverToApiModel writes. Every
                // image gets the one playback record's Id, since the server holds all images under
                // a single record.
                var imageList = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<string>>(apiModel.ChatRoomImagePlayBack.ImageList);
                foreach (var item in imageList)
                {
                    this.ChatRoomImagePlayBackList.Add(new ChatRoomImagePlayBack() { Id = apiModel.ChatRoomImagePlayBack.Id, ImagePath = item });
                }
            }
            // Notices are appended to whatever the list already holds, copying each field one by
            // one.
            if (apiModel.ChatRoomNoticeList != null && apiModel.ChatRoomNoticeList.Count > 0)
            {
                foreach (var item in apiModel.ChatRoomNoticeList)
                {
                    this.ChatRoomNoticeList.Add(new ChatRoomNoticeList() { Id = item.Id, ChatRoomId = item.ChatRoomId, NoticeContent = item.NoticeContent, NoticeType = item.NoticeType });
                }
            }
        }

        /// <summary>
        /// Builds a room from list-level fields only. School is the first entry in schoolList with
        /// a matching Id, or null; schoolList itself must not be null. Config gets just the two
        /// input flags, which come from top-level API fields, and every other config value stays at
        /// its default until SyncDetailToLocal runs. ChildList and Parent stay null.
        /// </summary>
        public static ChatRoom ConvertToLocal(API.Api_ChatRoom apiModel,IList<School> schoolList)
        {
            return new ChatRoom()
            {
                ChatRoomId = apiModel.Id,
                ChatRoomName = apiModel.ChatRoomName,
                ChatRoomPwd= apiModel.ChatRoomPassword,
                NimChatRoomId = apiModel.NIMChatRoomId,
                School = schoolList.FirstOrDefault(s=>s.Id == apiModel.SchoolId),
                UserRoleIds = apiModel.UserRoleIds ?? string.Empty,
                Sort = apiModel.ChatRoomSort,
                Config = new ChatRoomConfig() {
                    IsForbidAllInput = apiModel.IsForbidAllInput,
                    IsForbidTouristInput= apiModel.IsForbidTouristInput
                }
            };
        }

        /// <summary>
        /// The parent's NIM id comes in as a parameter rather than from Parent, while
        /// ParentChatRoomId is read from Parent, or is empty for a top room. Config and School must
        /// be non-null. IsForbidAllInput and IsForbidTouristInput are written both inside
        /// ChatRoomConfig and at the top level, matching the top-level read in ConvertToLocal.
        /// </summary>
        public static API.Api_ChatRoom ConverToApiModel(ChatRoom chatRoom, int parentChatRoomNimId)
        {
            API.Api_ChatRoom apiRoom =  new API.Api_ChatRoom()
            {
                ChatRoomConfig = new API.Api_ChatRoomConfig() { 
                    Id = chatRoom.Config.Id,
                    ChatRoomId = chatRoom.ChatRoomId,
                    ChatRoomMaxCount= chatRoom.Config.ChatRoomMaxCount,
                    ChatRoomNotice= chatRoom.Config.ChatRoomNotice,
                    DefaultMikeDuration=  chatRoom.Config.DefaultMikeDuration,
                    IsForbidAllInput = chatRoom.Config.IsForbidAllInput,
                    IsForbidAllUrl = chatRoom.Config.IsForbidAllUrl,
                    IsForbidTouristControlMai = chatRoom.Config.IsForbidTouristControlMai,
                    IsForbidTouristInChannel = chatRoom.Config.IsForbidTouristInChannel,
                    IsForbidTouristInput = chatRoom.Config.IsForbidTouristInput,
                    IsForbidTouristUrl = chatRoom.Config.IsForbidTouristUrl,
                    IsForbidTouristVoice = chatRoom.Config.IsForbidTouristVoice,
                    IsLimitAllTextSpeed = chatRoom.Config.IsLimitAllTextSpeed,
                    IsLimitMember = chatRoom.Config.IsLimitMember,
                    IsLimitTouristTextSpeed = chatRoom.Config.IsLimitTouristTextSpeed,
                    IsShowImage = chatRoom.Config.IsShowImage,
                    LimitTextSpeed = chatRoom.Config.LimitTextSpeed,
                    TouristPrivateWaiTtime = chatRoom.Config.TouristPrivateWaiTtime,
                    TouristPublicWaiTtime = chatRoom.Config.TouristPublicWaiTtime,
                    TouristTextMax = chatRoom.Config.TouristTextMax,
                    RmtpPlayVAudioUrl = chatRoom.Config.RtmpPlayAudioUrl,
                    RmtpPlayVideoUrl = chatRoom.Config.RtmpPlayVideoUrl,
                    RmtpPushVAudioUrl = chatRoom.Config.RtmpPushAudioUrl,
                    RmtpPushVideoUrl= chatRoom.Config.RtmpPushVideoUrl,
                    SchoolTermIds = chatRoom.Config.SchoolTermIds
                },
                ChatRoomName = chatRoom.ChatRoomName,
                ChatRoomPassword = chatRoom.ChatRoomPwd,
                Id = chatRoom.ChatRoomId,
                IsForbidAllInput = chatRoom.Config.IsForbidAllInput,
                IsForbidTouristInput = chatRoom.Config.IsForbidTouristInput,
                IsControlMike = chatRoom.IsControlMike,
                IsForbidControlMai = chatRoom.IsForbidRobberyMike,
                MikeType = chatRoom.MikeType,
                NIMChatRoomId = chatRoom.NimChatRoomId,
                NIMParentChatRoomId = parentChatRoomNimId,
                ParentChatRoomId = chatRoom.Parent != null ? chatRoom.Parent.ChatRoomId : string.Empty,
                SchoolId = chatRoom.School.Id,
                TemplateId = chatRoom.Template
            };
            // All images travel as one record under the first item's Id. Paths "a.png" and "b.png"
            // become the JSON array ["a.png","b.png"]. An empty list sends no record at all.
            if (chatRoom.ChatRoomImagePlayBackList.Count > 0)
            {
                apiRoom.ChatRoomImagePlayBack = new API.Api_ChatRoomImagePlayBack()
                {
                    Id = chatRoom.ChatRoomImagePlayBackList[0].Id,
                    ChatRoomId= chatRoom.ChatRoomId,
                    ImageList = Newtonsoft.Json.JsonConvert.SerializeObject(chatRoom.ChatRoomImagePlayBackList.Select(x => x.ImagePath))
                };
            }
            // When the room has no notices, ChatRoomNoticeList on the API model is left unset
            // rather than given an empty list.
            if (chatRoom.ChatRoomNoticeList.Count > 0)
            {
                apiRoom.ChatRoomNoticeList = new List<API.Api_ChatRoomNotice>();
                foreach (var item in chatRoom.ChatRoomNoticeList)
                {
                    apiRoom.ChatRoomNoticeList.Add(new API.Api_ChatRoomNotice() { ChatRoomId = item.ChatRoomId, NoticeContent = item.NoticeContent, NoticeType = item.NoticeType,Id =item.Id});
                }
            }
            return apiRoom;
        }
    }
}
