using System.ComponentModel;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// Several enums below set explicit numbers because those values are compared with values
    /// exchanged with the server. Renumbering a member breaks that matching.
    /// </summary>
    public class Enums
    {
        #region API url类型
        /// <summary>
        /// API url类型
        /// </summary>
        public enum ApiType
        {
            /// <summary>
            /// 用户管理
            /// </summary>
            UserApiHost,
            /// <summary>
            /// 聊天管理
            /// </summary>
            ChatRoomApiHost,
            /// <summary>
            /// IM
            /// </summary>
            ImApiHost,
            /// <summary>
            /// 通用
            /// </summary>
            CommonApiHost,
            /// <summary>
            /// 点播
            /// </summary>
            OnDemand,

            /// <summary>
            /// NIM官方提供的用戶注冊和登陸源
            /// </summary>
            NIMApiHost,
            /// <summary>
            /// 客户端升级api
            /// </summary>
            UpgradeApiHost,
            /// <summary>
            /// 运营api (无单独主机, 使用通用地址)
            /// </summary>
            OperationApi,
            /// <summary>
            /// 个人中心api (无单独主机, 使用通用地址)
            /// </summary>
            Api,
            /// <summary>
            /// 网站api (无单独主机, 使用通用地址)
            /// </summary>
            QLWebApi,
            /// <summary>
            /// 工具箱api (无单独主机, 使用通用地址)
            /// </summary>
            Tool,
            YYServer = ChatRoomApiHost,
            YYMessage = ImApiHost,
            Business = UserApiHost,
            NIM = NIMApiHost,
            QlMCApi = OnDemand,
            VersionCheck = UpgradeApiHost
        }
        #endregion

        #region 被踢房间操作类型
        /// <summary>
        /// 被踢房间操作类型
        /// </summary>
        public enum ChatRoomOperationType
        {
            /// <summary>
            /// These values start at 1, so a value of 0 matches no named operation.
            /// </summary>
            禁语音 = 1,
            禁打字 = 2,
            解除禁语音 = 3,
            解除禁打字 = 4,
            踢出聊天室 = 5,
            LimitInput = 禁打字,
            UnLimitInput = 解除禁打字
        }
        #endregion

        #region 用户类型
        /// <summary>
        /// 用户类型
        /// </summary>
        public enum UserType
        {
            /// <summary>
            /// 管理员
            /// </summary>
            Admin,
            /// <summary>
            /// 学员
            /// </summary>
            Student,
            /// <summary>
            /// 讲师
            /// </summary>
            Teacher,
            /// <summary>
            /// 助教
            /// </summary>
            TeacherAide,
            /// <summary>
            /// 客服
            /// </summary>
            CustomerService,
            /// <summary>
            /// 客服助手
            /// </summary>
            CustomerServiceAide,
            /// <summary>
            /// 资料
            /// </summary>
            Resource,
            /// <summary>
            /// 投诉
            /// </summary>
            Complaints,
            /// <summary>
            /// 无业务
            /// </summary>
            NoBusinessOfficial,
            /// <summary>
            /// 售前客服
            /// </summary>
            BeforeCustomerService,
            /// <summary>
            /// 活动小助手
            /// </summary>
            Active
        }
        #endregion

        #region 性别
        /// <summary>
        /// 性别
        /// </summary>
        public enum Sex
        {
            /// <summary>
            /// Declaration order sets the values: 未知 is 0, 男 is 1 and 女 is 2. Reordering the
            /// members changes what stored numbers mean.
            /// </summary>
            未知,
            男,
            女
        }
        #endregion

        #region 会话类型
        /// <summary>
        /// 会话类型
        /// </summary>
        public enum SessionType
        {
            /// <summary>
            /// 个人会话
            /// </summary>
            P2PSession,
            /// <summary>
            /// 群组会话
            /// </summary>
            TeamSession,
            /// <summary>
            /// 聊天室会话
            /// </summary>
            ChatRoomSession

        }
        #endregion

        #region 通知类型
        /// <summary>
        /// 通知类型
        /// </summary>
        public enum NotificationType
        {
            /// <summary>
            /// Members are not listed in numeric order. Check the existing values before adding a
            /// code so that no number is reused.
            /// </summary>
            Notice = 6,
            /// <summary>
            /// 申请添加好友
            /// </summary>
            ApplyAddFriend = 7,
            /// <summary>
            /// 申请添加好友通过
            /// </summary>
            ApplyAddFriendOk = 8,
            /// <summary>
            /// 申请添加好友拒绝
            /// </summary>
            ApplyAddFriendRefuse = 9,
            /// <summary>
            /// 上课
            /// </summary>
            ClassBegin = 13,
            /// <summary>
            /// 下课
            /// </summary>
            ClassEnd = 14,
            /// <summary>
            /// 禁语音
            /// </summary>
            Mute = 27,
            /// <summary>
            /// 解除禁语音
            /// </summary>
            UnMute = 28,
            /// <summary>
            /// 禁文字
            /// </summary>
            Forb = 29,
            /// <summary>
            /// 解除禁文字
            /// </summary>
            UnForb = 30,
            /// <summary>
            /// 更改聊天室模板
            /// </summary>
            ChangeChatRoomTemplate = 40,
            /// <summary>
            /// 更改连麦模式
            /// </summary>
            ChangeMikeType = 41,
            /// <summary>
            /// 踢出聊天室
            /// </summary>
            KitOutRoom = 54,
            /// <summary>
            /// 创建聊天室，并加入当前BDC中
            /// </summary>
            CreateChatRoom = 56,
            /// <summary>
            /// 讲师（销售管理员，超级管理员）更新聊天室信息
            /// </summary>
            EditChatRoom = 57,
            /// <summary>
            /// 讲师（销售管理员，超级管理员）删除聊天室
            /// </summary>
            DeleteChatRoom = 58,
            /// <summary>
            /// 讲师（销售管理员，超级管理员）更新聊天室公告
            /// </summary>
            UpdateChatRoomNotice = 72,
            /// <summary>
            /// 添加黑名单
            /// </summary>
            AddChatRoomBlackList = 110,
            /// <summary>
            /// 添加聊天室用户角色/添加聊天室角色
            /// </summary>
            AddChatRoomUserRole = 50,
            /// <summary>
            /// 移除聊天室用户角色
            /// </summary>
            RemoveChatRoomUserRole = 112,
            /// <summary>
            /// 设置聊天室用户角色
            /// </summary>
            SetChatRoomUserRole = 111,
            /// <summary>
            /// 聊天室全体成员可发言
            /// </summary>
            AllInputAllow = 113,
            /// <summary>
            /// 聊天室全体成员禁止发言
            /// </summary>
            AllInputForbid = 114,
            /// <summary>
            /// 聊天室游客可发言
            /// </summary>
            TouristInputAllow = 115,
            /// <summary>
            /// 聊天室游客禁止发言
            /// </summary>
            TouristInputForbid = 116,
            /// <summary>
            /// 设置聊天室密码
            /// </summary>
            SetChatRoomPassword = 117,
            /// <summary>
            /// 设置聊天室名称
            /// </summary>
            SetChatRoomName = 118,
            /// <summary>
            /// 举手
            /// </summary>
            GotoStage = 87,
            /// <summary>
            /// 取消举手
            /// </summary>
            OutStage = 88,
            /// <summary>
            /// 开启学员语音
            /// </summary>
            StartTalk = 37,
            /// <summary>
            /// 停止学员语音
            /// </summary>
            StopTalk = 38,
            /// <summary>
            /// 继续麦序
            /// </summary>
            UnForbidMicOrder = 46,
            /// <summary>
            /// 暂停麦序
            /// </summary>
            ForbidMicOrder = 47,
            /// <summary>
            /// 进入麦序
            /// </summary>
            GotoMicOrder = 49,
            /// <summary>
            /// 离开麦序
            /// </summary>
            OutMicOrder = 119,
            /// <summary>
            /// 开始抢麦
            /// </summary>
            PauseMicOrder = 44,
            /// <summary>
            /// 暂停抢麦
            /// </summary>
            ResumeMicOrder = 45,
            /// <summary>
            /// 删除好友
            /// </summary>
            DeleteFriend = 82,
            /// <summary>
            /// 禁止伴奏
            /// </summary>
            BanZouMusic = 83,
            /// <summary>
            /// 继续伴奏
            /// </summary>
            StopBanZou = 84,
            /// <summary>
            /// 添加老师队列
            /// </summary>
            AddTeacherQueue = 68,
            /// <summary>
            /// 删除谘询队列
            /// </summary>
            DeleteConsultationQueue = 69,
            /// <summary>
            /// 开始咨询
            /// </summary>
            StartConsultation = 70,
            /// <summary>
            /// 结束咨询
            /// </summary>
            EndConsultation = 75,
            /// <summary>
            /// 讲师客服转移
            /// </summary>
            TeacherCustomerTransfer = 77,
            /// <summary>
            /// 客服转讲师
            /// </summary>
            CustomerTransfer = 67,
            /// <summary>
            /// 删除分组
            /// </summary>
            DeleteFriendsGroup = 120,
            /// <summary>
            /// 更新分组名称
            /// </summary>
            UpdateFriendsGroupName = 121,
            /// <summary>
            /// 官方人员与学员建立好友关系
            /// </summary>
            OfficialAddUserFriends = 124,
            /// <summary>
            /// 完成用户回访
            /// </summary>
            FinshReturnVisit = 125,
            /// <summary>
            /// 学员首次加入购买 1x 麦序
            /// </summary>
            Add1xMicOrderTime = 42,
            /// <summary>
            /// 清除麦序
            /// </summary>
            ClearAllMicOrder = 33,
            /// <summary>
            /// 撤销聊天室当前BD撤回消息
            /// </summary>
            ChatRoomReCallBackMessage = 85,
            /// <summary>
            /// 管理员清除聊天室僵尸用户
            /// </summary>
            ClearChatRoomZombieUser = 126,
            /// <summary>
            /// 增加赞值
            /// </summary>
            AddLikePoint = 127,
            /// <summary>
            /// 学员送礼后增加热度
            /// </summary>
            GiftHotVal = 128,
            /// <summary>
            /// 学员送鲜花
            /// </summary>
            StudentSendFlower = 129,
            /// <summary>
            /// 好友备注
            /// </summary>
            UpdateFriendRemark = 131,
            /// <summary>
            /// 好友改变分组
            /// </summary>
            UpdateFriendGroup = 132,
            /// <summary>
            /// 发起批量客服排班
            /// </summary>
            BatchScheduling = 66,
            /// <summary>
            /// 批量客服排班失败
            /// </summary>
            BatchSchedulingResult = 133,
            /// <summary>
            /// 发送飞屏消息
            /// </summary>
            FlyMsg = 134,
            /// <summary>
            /// 客服排班引起机器人登录
            /// </summary>
            RobotLoginChatRoom = 135,
            /// <summary>
            /// 客服排班引起机器人退出聊天室
            /// </summary>
            RobotLoginOutChatRoom = 136,
            /// <summary>
            /// 发送课程预告通知
            /// </summary>
            CourseTrailerNotice = 137,
            /// <summary>
            /// 通知机器人更换聊天室
            /// </summary>
            RobotChangeChatRoom = 138,
            /// <summary>
            /// 五分钟没有人回复强制下线
            /// </summary>
            ForceOffline = 139,
            /// <summary>
            /// 发起单一批量客服排班
            /// </summary>
            SingleBatchScheduling = 140,
            /// <summary>
            /// 通知单一机器人更换聊天室
            /// </summary>
            SingleRobotChangeChatRoom = 141,
            /// <summary>
            /// 发送修改好友申请
            /// </summary>
            ApplyUpdateFriend = 142,
            /// <summary>
            /// 发送群邀请通知
            /// </summary>
            InviteJoinGroup = 143,
            /// <summary>
            /// 编辑免打扰
            /// </summary>
            EditGroupDisture = 144,
            /// <summary>
            /// 解散群
            /// </summary>
            DissmissGroup = 146,
        }
        #endregion

        #region 麦序类型
        /// <summary>
        /// 麦序类型
        /// </summary>
        public enum MikeType
        {
            /// <summary>
            /// The values are implicit (0, 1, 2), so the members must keep this order.
            /// </summary>
            自由,
            麦序,
            主持,
            MuchTimePerson = 麦序
        }
        #endregion

        #region 发言类型
        /// <summary>
        /// 发言类型
        /// </summary>
        public enum SpeakType
        {
            Key,
            Free
        }
        #endregion

        #region 聊天室tree显示类型
        /// <summary>
        /// 聊天室tree显示类型
        /// </summary>
        public enum ChatRoomTreeViewType
        {
            ChatRoom,
            User
        }
        #endregion

        #region 聊天室成员角色
        /// <summary>
        /// 聊天室成员角色
        /// </summary>
        public enum ChatRoomUserType
        {
            /// <summary>
            /// 游客,未登录状态
            /// </summary>
            游客 = 0,
            /// <summary>
            /// 学员
            /// </summary>
            学员 = 1,
            /// <summary>
            /// 学长
            /// </summary>
            学长 = 2,
            /// <summary>
            /// 子频道管理
            /// </summary>
            子频道管理 = 3,
            /// <summary>
            /// 讲师
            /// </summary>
            讲师 = 4,
            /// <summary>
            /// 全频道管理
            /// </summary>
            全频道管理 = 5,
            /// <summary>
            /// 频道总管理
            /// </summary>
            频道总管理 = 6,
            /// <summary>
            /// 房间超级管理
            /// </summary>
            房间超级管理 = 7
        }
        #endregion

        #region 咨询转移类型
        /// <summary>
        /// 咨询转移类型
        /// </summary>
        public enum TransferType
        {
            /// <summary>
            /// 官方->官方
            /// </summary>
            OfficialToOfficial = 1,
            /// <summary>
            /// 官方->老师
            /// </summary>
            OfficialToTeacher = 2,
            /// <summary>
            /// 老师->官方
            /// </summary>
            TeacherToOfficial = 3,
            /// <summary>
            /// 老师->老师
            /// </summary>
            TeacherToTeacher = 4
        }
        #endregion

        #region 未读消息类型
        /// <summary>
        /// 未读消息类型
        /// </summary>
        public enum RecentMessageType
        {
            /// <summary>
            /// 个人离线消息
            /// </summary>
            P2PChat,
            /// <summary>
            /// 群组离线消息
            /// </summary>
            TeamChat,
            /// <summary>
            /// 好友通知请求
            /// </summary>
            FriendsRequest,
            /// <summary>
            /// 群组请求类型
            /// </summary>
            TeamReuqest,
        }
        #endregion

        #region IM消息类型
        /// <summary>
        /// IM消息类型
        /// </summary>
        public enum QLMessageType
        {
            /// <summary>
            /// 文本类型消息,点对点发送
            /// </summary>
            Text = 0,
            /// <summary>
            /// 文件类型,点对点发送
            /// </summary>
            File = 1,
            /// <summary>
            /// 时间类型消息,点对点发送
            /// </summary>
            Time = 2,
            /// <summary>
            /// 通知类型消息,点对点发送
            /// </summary>
            Notice = 3,
            /// <summary>
            /// 咨询转移,点对点发送
            /// </summary>
            Transfer = 4,
            /// <summary>
            /// 礼物消息
            /// </summary>
            GiftNotice = 5,
            /// <summary>
            /// 送花动画消息
            /// </summary>
            SendFlower = 6,
            /// <summary>
            /// 用户头像
            /// </summary>
            Image = 7,
            /// <summary>
            /// 飞屏消息
            /// </summary>
            FlyMsg = 8,
            /// <summary>
            /// 群公告
            /// </summary>
            GroupNoticeMsg = 9
        }
        #endregion

        #region 课程模板
        /// <summary>
        /// 课程模板
        /// </summary>
        public enum ChatRoomTemplate
        {
            /// <summary>
            /// 基础
            /// </summary>
            Basic = 0,
            /// <summary>
            /// 直播课
            /// </summary>
            LiveBroadcast = 1,
            Classic = Basic
        }
        #endregion

        #region 直播课练习图片尺寸类型
        /// <summary>
        /// 直播课练习图片尺寸类型
        /// </summary>
        public enum LiveBroadcastImageSizeType
        {
            /// <summary>
            /// 330 x 330
            /// </summary>
            OneToOne = 0,
            /// <summary>
            /// 330 x 自动
            /// </summary>
            AutoSize = 1,
        }
        #endregion

        #region Im消息发送状态
        /// <summary>
        /// Im消息发送状态
        /// </summary>
        public enum SendMessageStatus
        {
            /// <summary>
            /// 未初始化
            /// </summary>
            None,
            /// <summary>
            /// 发送成功
            /// </summary>
            SendSuccess,
            /// <summary>
            /// 发送失败
            /// </summary>
            SendFail,

        }
        #endregion

        #region IM message消息过滤类型
        /// <summary>
        /// IM message消息过滤类型
        /// </summary>
        public enum IMMessageFilterType
        {
            /// <summary>
            /// 忽略（不接收消息，且服务端不需要保存离线消息。只会在多端登录的某条 SDK 上传递，如果全部不在线则会丢失。）
            /// </summary>
            Filter,
            /// <summary>
            /// 放行（接收消息，但不会触发消息推送、静音对话标识以及消息计数（IOS））。
            /// </summary>
            LetPass,
            /// <summary>
            /// 放行并通知（接收消息）
            /// </summary>
            LetPassAndNotify
        }
        #endregion

        #region 添加好友请求状态
        /// <summary>
        /// 添加好友请求状态
        /// </summary>
        public enum AddLinkerResultType
        {
            /// <summary>
            /// 等待验证
            /// </summary>
            等待验证 = 0,
            /// <summary>
            /// 已验证
            /// </summary>
            已同意 = 1,
            /// <summary>
            /// 拒绝
            /// </summary>
            已拒绝 = 2
        }
        #endregion

        #region 添加好友请求来源
        /// <summary>
        /// 添加好友请求来源
        /// </summary>
        public enum AddLinkerSourceType
        {
            搜索 = 0,
            群 = 1,
            临时对话 = 2,
            聊天室 = 3
        }
        #endregion

        #region 好友分组类型
        /// <summary>
        /// 好友分组类型
        /// </summary>
        public enum LinkerGroupType
        {
            /// <summary>
            /// These Description attributes are read through reflection. The numeric values stay
            /// fixed whatever the order.
            /// </summary>
            [Description("系统分组")]
            SystemGroup = 0,
            [Description("默认分组")]
            NormalGroup = 1,
            [Description("自定义分组")]
            CustomGroup = 2
        }
        #endregion

        #region 聊天记录查询类型
        /// <summary>
        /// 聊天记录查询类型
        /// </summary>
        public enum NimHistorySelectType
        {
            /// <summary>
            /// The values jump from 1 to 6, so they cannot be treated as a continuous range.
            /// </summary>
            Text = 0,
            Image = 1,
            File = 6
        }
        #endregion

        #region 聊天记录查询排序类型
        /// <summary>
        /// 聊天记录查询排序类型
        /// </summary>
        public enum NimHistorySortType
        {
            /// <summary>
            /// The values start at 1, which makes 0 an unset value.
            /// </summary>
            DateAsc = 1,
            DataDesc = 2
        }
        #endregion

        #region 检测更新状态
        /// <summary>
        /// 检测更新状态
        /// </summary>
        public enum ToolsStatus
        {
            /// <summary>
            /// 下载
            /// </summary>
            Download = 0,
            /// <summary>
            /// 打开
            /// </summary>
            Open = 1,
            /// <summary>
            /// 更新
            /// </summary>
            Update = 2,
            /// <summary>
            /// 下载中
            /// </summary>
            Downloading = 3
        }
        #endregion

        #region 资料类型
        /// <summary>
        /// 资料类型
        /// </summary>
        public enum ToolsType
        {
            /// <summary>
            /// 应用
            /// </summary>
            Apps = 0,
            /// <summary>
            /// 学习资料
            /// </summary>
            Resources = 1,
            /// <summary>
            /// 资料超市
            /// </summary>
            QLSuperMarket = 2
        }
        #endregion

        #region 打开聊天室业务类型
        /// <summary>
        /// 打开聊天室业务类型
        /// </summary>
        public enum OpenChatRoomType
        {
            /// <summary>
            /// 聊天室默认打开方式
            /// </summary>
            Default,
            /// <summary>
            /// 通知详情-课程预告方式
            /// </summary>
            Notice,
            /// <summary>
            /// 活动banner打开方式
            /// </summary>
            Banner
        }
        #endregion

        #region 会话回复类型
        /// <summary>
        /// 会话回复类型
        /// </summary>
        public enum ReplyType
        {
            /// <summary>
            /// 文件夹
            /// </summary>
            Folder = 0,
            /// <summary>
            /// 文本
            /// </summary>
            Text = 1,
            Catalog = Folder
        }
        #endregion

        #region 文件传输状态
        /// <summary>
        /// 文件传输状态
        /// </summary>
        public enum TransmissionStatus
        {
            /// <summary>
            /// 未初始化
            /// </summary>
            None,
            /// <summary>
            /// 文件传输中
            /// </summary>
            InTransmission = 1,
            /// <summary>
            /// 文件传输成功
            /// </summary>
            TransmissionSuccess,
            /// <summary>
            /// 文件传输失败
            /// </summary>
            TransmissionFail
        }
        #endregion

        #region 获取短信验证码类型
        /// <summary>
        /// 获取短信验证码类型
        /// </summary>
        public enum GetSmsCodeType
        {
            /// <summary>
            /// 注册会员
            /// </summary>
            Register = 0,
            /// <summary>
            /// 忘记密码
            /// </summary>
            Forget = 1,
            /// <summary>
            /// 绑定手机
            /// </summary>
            BindPhone = 2,
            ForgetPassword = Forget
        }
        #endregion

        #region 邀请注册类型
        /// <summary>
        /// 邀请注册类型
        /// </summary>
        public enum InviteRegisterType
        {
            /// <summary>
            /// 无激活码
            /// </summary>
            NoInvite = 0,
            /// <summary>
            /// 普通Url
            /// </summary>
            Normal = 1,
            /// <summary>
            /// 激活码类型
            /// </summary>
            Active = 2
        }
        #endregion

        #region 群聊角色成员
        /// <summary>
        /// 群聊角色成员
        /// </summary>
        public enum GroupChatMemberRole
        {
            /// <summary>
            /// 群主
            /// </summary>
            Lord,
            /// <summary>
            /// 管理员
            /// </summary>
            Manager,
            /// <summary>
            /// 成员
            /// </summary>
            Member
        }
        #endregion
    }
}
