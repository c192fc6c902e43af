/*
 * Represents one add-friend request from the point of view of the logged-in user. ConvertToLocal
 * builds it from the API record and sets IsRequestUser by comparing the login id with the
 * requester id. BindingHeadUrl, BindingNickName and FormatFriendRequestLastMessage all use that
 * flag to pick the other party. Status and PostScript raise change notifications; the rest are
 * plain properties.
 */
using System;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 添加好友请求
    /// </summary>
    public class FriendRequest : NotifyObject
    {
        /// <summary>
        /// 请求Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 请求用户资料
        /// </summary>
        public UserInfo RequestUserInfo { get; set; }
        /// <summary>
        /// 对方用户资料
        /// </summary>
        public UserInfo RespondentUserInfo { get; set; }
        /// <summary>
        /// 请求来源
        /// </summary>
        public Enums.AddLinkerSourceType Source { get; set; }
        /// <summary>
        /// 请求时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Status is held behind Set, so bound views see status changes.
        /// </summary>
        private Enums.AddLinkerResultType status;
        /// <summary>
        /// 请求状态
        /// </summary>
        public Enums.AddLinkerResultType Status
        {
            get { return status; }
            set { this.Set(ref status, value); }
        }
        /// <summary>
        /// 当前用户是否为请求添加好友
        /// </summary>
        public bool IsRequestUser { get; set; }
        /// <summary>
        /// 绑定头像
        /// </summary>
        public string BindingHeadUrl
        {
            get
            {
                // If the current user sent the request, the respondent's picture is shown;
                // otherwise the requester's is shown. Both UserInfo objects must be set, as
                // ConvertToLocal does. An instance built any other way has them null until they
                // are assigned.
                return IsRequestUser ? RespondentUserInfo.HeadUrl : RequestUserInfo.HeadUrl;
            }
        }
        /// <summary>
        /// 绑定昵称
        /// </summary>
        public string BindingNickName
        {
            get
            {
                return IsRequestUser ? RespondentUserInfo.NickName : RequestUserInfo.NickName;
            }
        }

        private string postScript;
        /// <summary>
        /// 请求附言
        /// </summary>
        public string PostScript
        {
            get { return postScript; }
            set { this.Set(ref postScript, value); }
        }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="apiModel"></param>
        /// <param name="loginUserId">当前登陆用户Id</param>
        /// <returns></returns>
        public static FriendRequest ConvertToLocal(API.Api_FriendRequest apiModel, string loginUserId)
        {
            // Each UserInfo takes its remark and group id from the opposite side's fields. The
            // requester gets RespondentRemark and RespondentGroupId, and the respondent gets
            // RequestRemark and RequestGroupId. IsRequestUser is a plain ordinal string
            // comparison, so it is false when the ids differ in case, or when one is null and the
            // other is not.
            FriendRequest localModel = new FriendRequest
            {
                Id = apiModel.Id,
                CreateTime = apiModel.CreateTime,
                PostScript = apiModel.PostScript,
                Source = apiModel.Source,
                Status = apiModel.Status,
                RequestUserInfo = new UserInfo
                {
                    UserId = apiModel.RequestUserId,
                    NickName = apiModel.RequestNickName,
                    HeadUrl = apiModel.RequestUserHeadUrl,
                    QLAccount = apiModel.RequestUserName,
                    RemarkNickName = apiModel.RespondentRemark,
                    GroupId = apiModel.RespondentGroupId
                },
                RespondentUserInfo = new UserInfo
                {
                    UserId = apiModel.RespondentUserId,
                    NickName = apiModel.RespondentNickName,
                    HeadUrl = apiModel.RespondentUserHeadUrl,
                    QLAccount = apiModel.RespondentUserName,
                    RemarkNickName = apiModel.RequestRemark,
                    GroupId = apiModel.RequestGroupId
                },
                IsRequestUser = loginUserId == apiModel.RequestUserId
            };
            return localModel;
        }

        /// <summary>
        /// 生成最近会话的文本
        /// </summary>
        /// <returns></returns>
        public string FormatFriendRequestLastMessage()
        {
            // The sender sees the respondent's nickname and the respondent's decision. The
            // recipient sees the requester's nickname; for example, a pending request from
            // nickname A reads "A申请添加你为好友".
            if (this.IsRequestUser)
            {
                if (this.Status == Enums.AddLinkerResultType.等待验证)
                {
                    return "等待" + this.RespondentUserInfo.NickName + "验证";
                }
                else if (this.Status == Enums.AddLinkerResultType.已同意)
                {
                    return this.RespondentUserInfo.NickName + "同意好友申请";
                }
                else
                {
                    // Any status other than pending or agreed yields the refusal text, including
                    // an undefined enum value.
                    return this.RespondentUserInfo.NickName + "拒绝好友申请";
                }
            }
            else
            {
                if (this.Status == Enums.AddLinkerResultType.等待验证)
                {
                    return this.RequestUserInfo.NickName + "申请添加你为好友";
                }
                else if (this.Status == Enums.AddLinkerResultType.已同意)
                {
                    return "已同意" + this.RequestUserInfo.NickName + "的好友申请";
                }
                else
                {
                    // As in the sender branch, every remaining status produces the refusal
                    // wording.
                    return "已拒绝" + this.RequestUserInfo.NickName + "的好友申请";
                }
            }
        }
    }
}
