/*
 * Wraps the friend, friend-request and friend-group endpoints of the operation API so that each
 * one is a single method call on a shared ApiService. Each method picks ApiType.OperationApi, a
 * relative route, an anonymous object and an HTTP verb, then returns what ApiService gives back
 * unchanged. The anonymous object's property names are the server's field names. The three list
 * reads pass null as the payload and use GET, and every other call uses POST. The class holds no
 * state beyond the injected ApiService, so it imposes no order on its calls.
 */
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class FriendService : IDenpendency
    {
        /// <summary>
        /// Set once by the constructor and used by every method; each request goes through it.
        /// </summary>
        private ApiService _apiService;

        public FriendService(ApiService apiService)
        {
            _apiService = apiService;
        }

        #region 好友请求

        /// <summary>
        /// 获取好友请求列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_FriendRequest>> GetFriendRequestList()
        {
            // No user id or filter is sent. The generic overload types the result as a list of
            // Api_FriendRequest.
            return _apiService.GetResponse<IList<Api_FriendRequest>>(ApiType.OperationApi, "Api/UserFriends/GetUserFriendsRequestList", null, HttpMethod.Get);
        }

        /// <summary>
        /// 添加好友请求
        /// </summary>
        /// <param name="respondentUserId">接受方UserId</param>
        /// <param name="postScript">发送方</param>
        /// <param name="remarkNick">响应方设置的备注</param>
        /// <param name="groupId">响应方好友分组id</param>
        /// <param name="sourceType">来源类型</param>
        /// <returns></returns>
        public ApiResponse AddFriendRequest(string respondentUserId, string postScript, string remarkNick, string groupId, AddLinkerSourceType sourceType)
        {
            // The property names are the wire field names, so renaming any of them changes the
            // request. sourceType is cast to int so that the enum's numeric value is sent rather
            // than its name.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/ApplyAddFriend", new { respondid_userid = respondentUserId, post_script = postScript, sourceType = (int)sourceType, user_group_id = groupId, respond_remark = remarkNick }, HttpMethod.Post);
        }

        /// <summary>
        /// 同意好友请求
        /// </summary>
        /// <param name="requestId">请求Id</param>
        /// <param name="remarkNick">响应方设置的备注</param>
        /// <param name="groupId">响应方好友分组Id</param>
        /// <returns></returns>
        public ApiResponse AgreeFriendRequest(string requestId, string remarkNick, string groupId)
        {
            // requestId is sent under user_relation_id. DeleteFriend, UpdateFriendRemark and
            // UpdateFriendGroup use the same key.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/ApplyAddFriendsOk", new { user_relation_id = requestId, respond_remark = remarkNick, user_group_id = groupId }, HttpMethod.Post);
        }

        /// <summary>
        /// 拒绝好友请求
        /// </summary>
        /// <param name="requestId">请求Id</param>
        /// <returns></returns>
        public ApiResponse RefuseFriendRequest(string requestId)
        {
            // Only the relation id is sent; refusing takes no remark or group.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/ApplyAddFriendsRefuse", new { user_relation_id = requestId }, HttpMethod.Post);
        }

        #endregion

        /// <summary>
        /// 获取通信录好友列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_FriendGroup>> GetFriendGroupList()
        {
            // Returns Api_FriendGroup entries; GetFriendsList below returns Api_Friend entries
            // instead.
            return _apiService.GetResponse<IList<Api_FriendGroup>>(ApiType.OperationApi, "Api/UserFriends/GetUserFriendsGroupByUserId", null, HttpMethod.Get);
        }

        /// <summary>
        /// 获取好友列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_Friend>> GetFriendsList()
        {
            return _apiService.GetResponse<IList<Api_Friend>>(ApiType.OperationApi, "Api/UserFriends/GetUserFriendsByUserId", null, HttpMethod.Get);
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        /// <param name="friendUserId">好友UserId</param>
        /// <returns></returns>
        public ApiResponse DeleteFriend(string friendUserId)
        {
            // The friend's user id goes out under user_relation_id. Callers must pass whatever
            // value the route expects under that key.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/DeleteUserFriends", new { user_relation_id = friendUserId }, HttpMethod.Post);
        }

        #region 好友分组

        /// <summary>
        /// 删除好友分组
        /// </summary>
        /// <param name="groupId">好友分组Id</param>
        /// <returns></returns>
        public ApiResponse DeleteFriendGroup(string groupId)
        {
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/DeleteFriendsGroup", new { user_group_id = groupId }, HttpMethod.Post);
        }

        /// <summary>
        /// 重命名好友分组
        /// </summary>
        /// <param name="groupId">分组Id</param>
        /// <param name="groupName">分组名</param>
        /// <returns></returns>
        public ApiResponse RenameFriendGroup(string groupId, string groupName)
        {
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/UpdateGroupName", new { user_group_id = groupId, user_group_name = groupName }, HttpMethod.Post);
        }

        /// <summary>
        /// 修改好友分组
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="friendId"></param>
        /// <returns></returns>
        public ApiResponse SetFriendGroup(string groupId, string friendId)
        {
            // Calls the same SetFriendsGroup route as UpdateFriendGroup but names the friend field
            // user_friends_id, while UpdateFriendGroup uses user_relation_id. Choose the method
            // whose key matches the id you hold.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/SetFriendsGroup", new { user_friend_group_id = groupId, user_friends_id = friendId }, HttpMethod.Post);
        }

        /// <summary>
        /// 添加好友分组
        /// </summary>
        /// <param name="groupName">分组名</param>
        /// <returns></returns>
        public ApiResponse<Api_FriendGroup> AddFriendGroup(string groupName)
        {
            // Unlike the other group calls this one is typed, so the created group comes back as
            // an Api_FriendGroup.
            return _apiService.GetResponse<Api_FriendGroup>(ApiType.OperationApi, "Api/UserFriends/AddFriendsGroup", new { user_group_name = groupName }, HttpMethod.Post);
        }

        #endregion

        /// <summary>
        /// 添加官方账户为好友
        /// </summary>
        /// <param name="friendId"></param>
        /// <param name="source"></param>
        /// <param name="groupId"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        public ApiResponse OfficialAddFriend(string friendId, AddLinkerSourceType source, string groupId, string remark)
        {
            // The source is cast to int as in AddFriendRequest. The remark is sent under remark,
            // not respond_remark.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/OfficialAddFriends", new { friend_user_id = friendId, sourceType = (int)source, user_group_id = groupId, remark = remark }, HttpMethod.Post);
        }

        public ApiResponse  UpdateFriendRemark(string friendId, string remark)
        {
            // The remark is sent under respond_remark, the same key AddFriendRequest and
            // AgreeFriendRequest use for a remark.
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/SetFriendsRemark", new { user_relation_id = friendId, respond_remark = remark }, HttpMethod.Post);
        }

        /// <summary>
        /// Takes the friend first and the group second, the reverse of SetFriendGroup, which calls
        /// the same route.
        /// </summary>
        public ApiResponse UpdateFriendGroup(string friendId, string groupId)
        {
            return _apiService.GetResponse(ApiType.OperationApi, "Api/UserFriends/SetFriendsGroup", new { user_relation_id = friendId, user_friend_group_id = groupId }, HttpMethod.Post);
        }
    }
}
