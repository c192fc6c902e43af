/*
 * Models a user as a leaf node of the chat tree. ChatRoom counts these nodes, by class, in its
 * UserCount. ConvertToLocal flattens the API's two user sections into one object: id, NIM key and
 * user type come from ChatRoomUserInfo, and everything else from ChatRoomBaseUserInfo. Two values
 * are derived there: ShowTotalIntegralValue and DeviceCount. Fields that can change during a
 * session go through NotifyObject's Set, while identity fields are plain auto-properties.
 */
using System;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 聊天室用户
    /// </summary>
    public class ChatRoomUser : ChatRoomBaseInfo
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Recomputed on each read from auto-properties. A VIPNumber that is non-empty and not "0"
        /// is joined directly to FlowerName, so "123" and "abc" give "123abc"; otherwise NickName
        /// is returned, which may be null.
        /// </summary>
        public string ShowName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.VIPNumber) && this.VIPNumber != "0")
                {
                    return this.VIPNumber + this.FlowerName;
                }
                else
                {
                    return this.NickName;
                }
            }
        }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// Nimkey
        /// </summary>
        public string UserNimKey { get; set; }

        /// <summary>
        /// 轻轻号
        /// </summary>
        public string QLAccount { get; set; }

        /// <summary>
        /// 花名
        /// </summary>
        public string FlowerName { get; set; }

        /// <summary>
        /// 头像URL
        /// </summary>
        public string HeadUrl { get; set; }

        /// <summary>
        /// Filled from the API's SpeakStaus flag in ConvertToLocal.
        /// </summary>
        private bool isTalking;

        /// <summary>
        /// 说话中
        /// </summary>
        public bool IsTalking
        {
            get { return isTalking; }
            set
            {
                Set<bool>(ref this.isTalking, value); 
            }
        }

        private int vipLevel;

        /// <summary>
        /// VIP等级
        /// </summary>
        public int VIPLevel
        {
            get { return vipLevel; }
            set 
            {
                Set<int>(ref this.vipLevel, value);
            }
        }

        /// <summary>
        /// These setters call Set without a type argument; the type is inferred from the field.
        /// </summary>
        private int mStudiosPoint;

        public int StudiousPoint
        {
            get { return mStudiosPoint; }
            set
            {
                Set(ref this.mStudiosPoint, value);
            }
        }

        private int mDresserPoint;

        public int DresserPoint
        {
            get { return mDresserPoint; }
            set
            {
                Set(ref this.mDresserPoint, value);
            }
        }


        private int mChangeDresserPoint;

        public int ChangeDresserPoint
        {
            get { return mChangeDresserPoint; }
            set
            {
                Set(ref this.mChangeDresserPoint, value);
            }
        }


        private int mActiveValue;

        public int ActiveValue
        {
            get { return mActiveValue; }
            set
            {
                Set(ref this.mActiveValue, value);
            }
        }

        private int mChangeActiveValue;
        
        public int ChangeActiveValue
        {
            get { return mChangeActiveValue; }
            set
            {
                Set(ref this.mChangeActiveValue, value);
            }
        }

        private int mIntegralValue;

        public int IntegralValue
        {
            get { return mIntegralValue; }
            set
            {
                Set(ref this.mIntegralValue, value);
            }
        }

        private int mGiveIntegralValule;

        public int GiveIntegralValue
        {
            get { return mGiveIntegralValule; }
            set
            {
                Set(ref this.mGiveIntegralValule, value);
            }
        }

        private int mChangeIntegralValue;

        public int ChangeIntegralValue
        {
            get { return mChangeIntegralValue; }
            set
            {
                Set(ref this.mChangeIntegralValue, value);
            }
        }

        /// <summary>
        /// Derived once in ConvertToLocal as GiveIntegralValue plus ChangeIntegralValue; later
        /// changes to either one do not update it.
        /// </summary>
        private int mShowTotalIntegralValue;

        public int ShowTotalIntegralValue
        {
            get { return mShowTotalIntegralValue; }
            set
            {
                Set(ref this.mShowTotalIntegralValue, value);
            }
        }

        private int mSharewinIntegral;

        public int SharewinIntegral
        {
            get { return mSharewinIntegral; }
            set
            {
                Set(ref this.mSharewinIntegral, value);
            }
        }

        private int mChangeSharewinIntegral;

        public int ChangeSharewinIntegral
        {
            get { return mChangeSharewinIntegral; }
            set
            {
                Set(ref this.mChangeSharewinIntegral, value);
            }
        }

        /// <summary>
        ///  VIP 到期时间
        /// </summary>
        public Nullable<DateTime> ExpireDate { get; set; }

        /// <summary>
        /// VIP 会员号
        /// </summary>
        public String VIPNumber { get; set; }

        /// <summary>
        /// Copied from ChatRoomBaseUserInfo, not from the room the user sits under in the tree.
        /// </summary>
        public String ChatRoomId { get; set; }

        /// <summary>
        /// 角色Id
        /// </summary>
        public String RoleIds
        {
            get
            {
                return roleIds;
            }
            set
            {
                Set<String>(ref roleIds, value);
            }
        }

        private string roleIds;

        /// <summary>
        /// Filled from the API's IsUserForbChatroom flag.
        /// </summary>
        private bool isForbiddenText;

        /// <summary>
        /// 是否禁言
        /// </summary>
        public bool IsForbiddenText
        {
            get { return isForbiddenText; }
            set
            {
                Set<bool>(ref this.isForbiddenText, value);
            }
        }

        /// <summary>
        /// Filled from the API's IsUserMuteChatroom flag.
        /// </summary>
        private bool isForbiddenMic;

        /// <summary>
        /// 是否禁麦
        /// </summary>
        public bool IsForbiddenMic
        {
            get
            {
                return isForbiddenMic;
            }
            set{
                Set<bool>(ref this.isForbiddenMic, value);
            }
        }

        public Enums.UserType UserType { get; set; }

        /// <summary>
        /// ConvertToLocal sets this to 0, 1 or 2: one for each of the PC and app online flags that
        /// is true.
        /// </summary>
        private int deviceCount;

        /// <summary>
        /// 设备数
        /// </summary>
        public int DeviceCount
        {
            get
            {
                return deviceCount;
            }
            set
            {
                Set<int>(ref this.deviceCount, value);
            }
        }

        /// <summary>
        /// 是否是机器人
        /// </summary>
        public bool IsRobot { get; set; }

        public ChatRoomUser()
        {
            // The tree type tag is what ChatRoom's tree walks check, while its user count checks
            // the class, so both see a user made by this constructor the same way.
            this.ChatRoomTreeViewType = Enums.ChatRoomTreeViewType.User;
        }

        public override string ToString()
        {
            // Never returns null; a missing nickname becomes an empty string.
            return this.NickName ?? "";
        }

        /// <summary>
        /// ChatRoomBaseUserInfo and ChatRoomUserInfo must both be present. ShowTotalIntegralValue
        /// is the sum of two API values; for example, 30 given plus 5 changed gives 35.
        /// </summary>
        public static ChatRoomUser ConvertToLocal(API.Api_ChatRoomUserDetail apiModel)
        {
            var model = new ChatRoomUser()
            {
                FlowerName = apiModel.ChatRoomBaseUserInfo.FlowerName,
                HeadUrl = apiModel.ChatRoomBaseUserInfo.HeadUrl,
                IsTalking = apiModel.ChatRoomBaseUserInfo.SpeakStaus,
                NickName = apiModel.ChatRoomBaseUserInfo.NickName,
                QLAccount = apiModel.ChatRoomBaseUserInfo.QLAccount,
                RoleIds = apiModel.ChatRoomBaseUserInfo.RoleIds,
                UserId = apiModel.ChatRoomUserInfo.Id,
                UserNimKey = apiModel.ChatRoomUserInfo.UserNimKey,
                VIPLevel = apiModel.ChatRoomBaseUserInfo.VIPLevel,
                VIPNumber = apiModel.ChatRoomBaseUserInfo.VIPNumber,
                ExpireDate = apiModel.ChatRoomBaseUserInfo.ExpireDateTime,
                UserType = apiModel.ChatRoomUserInfo.UserType,
                ChatRoomId = apiModel.ChatRoomBaseUserInfo.ChatRoomId,
                IsForbiddenText = apiModel.ChatRoomBaseUserInfo.IsUserForbChatroom,
                IsForbiddenMic = apiModel.ChatRoomBaseUserInfo.IsUserMuteChatroom,
                StudiousPoint = apiModel.ChatRoomBaseUserInfo.StudiousPoint,
                DresserPoint = apiModel.ChatRoomBaseUserInfo.DresserPoint,
                ChangeDresserPoint = apiModel.ChatRoomBaseUserInfo.ChangeDresserPoint,
                ActiveValue = apiModel.ChatRoomBaseUserInfo.ActiveValue,
                ChangeActiveValue = apiModel.ChatRoomBaseUserInfo.ChangeActiveValue,
                IntegralValue = apiModel.ChatRoomBaseUserInfo.IntegralValue,
                ChangeIntegralValue = apiModel.ChatRoomBaseUserInfo.ChangeIntegralValue,
                GiveIntegralValue = apiModel.ChatRoomBaseUserInfo.GiveIntegralValue,
                SharewinIntegral = apiModel.ChatRoomBaseUserInfo.SharewinIntegral,
                ChangeSharewinIntegral = apiModel.ChatRoomBaseUserInfo.ChangeSharewinIntegral,
                ShowTotalIntegralValue = apiModel.ChatRoomBaseUserInfo.GiveIntegralValue + apiModel.ChatRoomBaseUserInfo.ChangeIntegralValue,
                IsRobot = apiModel.ChatRoomBaseUserInfo.IsRobot
            };
            // DeviceCount starts at 0 after construction, and each online flag adds one through
            // the setter; both PC and app online gives 2.
            model.DeviceCount += apiModel.ChatRoomBaseUserInfo.IsPcOnline ? 1 : 0;
            model.DeviceCount += apiModel.ChatRoomBaseUserInfo.IsAppOnline ? 1 : 0;
            return model;
        }

    }
}
