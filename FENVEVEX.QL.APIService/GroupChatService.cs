/*
 * Manages group chats through the operation API: creating, listing and reading groups, changing
 * membership and roles, notices, mute and do-not-disturb settings, ownership and removal. Each
 * method packs its arguments into an anonymous object whose property names are the server's field
 * names, then sends it through the shared ApiService. Only GetJoinGroupList and GetGroupById use
 * GET; every other method uses POST. Key naming differs from route to route, mixing snake_case
 * such as group_id with camelCase such as groupId, so keep each route's keys exactly as written.
 * Members are often named twice, by user id and by NIM id, either in parallel lists or in paired
 * arguments.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class GroupChatService : IDenpendency
    {
        private ApiService _apiService;

        public GroupChatService(ApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// guests is sent as account. ids and nimIds are parallel lists holding each member's two
        /// identities. The created group comes back as a GroupDtoModel.
        /// </summary>
        public ApiResponse<GroupDtoModel> CreateGroup(string groupName, List<string> guests, List<string> ids, List<string> nimIds)
        {
            object postData = new { groupName = groupName, account = guests, ids = ids, nimIds = nimIds };
            return _apiService.GetResponse<GroupDtoModel>(ApiType.OperationApi, "/Api/Group/CreateGroup", postData, HttpMethod.Post);
        }

        public ApiResponse<List<GroupDtoModel>> GetJoinGroupList()
        {
            // No payload is sent, so the client applies no filter.
            return _apiService.GetResponse<List<GroupDtoModel>>(ApiType.OperationApi, "/Api/Group/GetJoinGroupList", null, HttpMethod.Get);
        }

        public ApiResponse<List<GroupMemberModel>> GetGroupMemberList(string groupid, List<string> ids = null, List<string> nimids = null)
        {
            // groupid goes out as group_nim_id. ids and nimids default to null and are passed
            // through as they are.
            object postData = new { group_nim_id = groupid, ids = ids, nimids = nimids };
            return _apiService.GetResponse<List<GroupMemberModel>>(ApiType.OperationApi, "/Api/Group/GetMemberList", postData, HttpMethod.Post);
        }

        public ApiResponse<GroupDtoModel> GetGroupById(string id)
        {
            // The id is appended to the query without URL encoding, so it must not contain
            // characters such as & or #. A null id gives "group_nim_Id=" with an empty value.
            string url = "/Api/Group/GetGroupById?group_nim_Id=" + id;
            return _apiService.GetResponse<GroupDtoModel>(ApiType.OperationApi, url, null, HttpMethod.Get);
        }

        public ApiResponse InviteJoinGroup(string groupId, List<string> guests, List<string> ids, List<string> nimIds)
        {
            // Uses the same member lists as CreateGroup, with guests sent as account. The group
            // key here is groupId, not group_id.
            object postData = new { groupId = groupId, account = guests, ids = ids, nimIds = nimIds };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/InviteJoinGroup", postData, HttpMethod.Post);
        }

        public ApiResponse KickMember(string groupId, string userId, string userNimId)
        {
            // The member to remove is named by both their user id and their NIM id.
            object postData = new { group_id = groupId, kick_user_id = userId, kick_user_nimid = userNimId };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/KickMember", postData, HttpMethod.Post);
        }

        public ApiResponse SetUserRole(int role, string groupId, List<string> ids, List<string> nimIds)
        {
            // role is sent as a raw int. ids and nimIds are parallel lists naming the members who
            // receive that role.
            object postData = new { role = role, groupId = groupId, ids = ids, nimIds = nimIds };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/SetUserRole", postData, HttpMethod.Post);
        }

        public ApiResponse QuitGroup(string groupId)
        {
            object postData = new { group_id = groupId };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/QuitGroup", postData, HttpMethod.Post);
        }

        public ApiResponse PublishNotice(string groupId, string notice)
        {
            // The notice text is sent under nimNotice.
            object postData = new { group_id = groupId, nimNotice = notice };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/PublishNotice", postData, HttpMethod.Post);
        }

        public ApiResponse EditGroupInfo(string groupId, string groupName, string introduce)
        {
            object postData = new { group_id = groupId, group_name = groupName, group_introduce = introduce };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/EditGroupInfo", postData, HttpMethod.Post);
        }

        /// <summary>
        /// The server field is isnodisturb.
        /// </summary>
        public ApiResponse EditDisture(string groupId, bool noDisturb)
        {
            object postData = new { group_id = groupId, isnodisturb = noDisturb };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/EditDisture", postData, HttpMethod.Post);
        }

        public ApiResponse PublishDisturbMessage(string groupId, string groupName, List<string> memberIds, string content)
        {
            // memberIds and content are passed as given, together with the group's id and name.
            object postData = new { groupId = groupId, groupName = groupName, memberIds = memberIds, content = content };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/PublishDisturbMessage", postData, HttpMethod.Post);
        }

        public ApiResponse ChangeOwner(string groupId, string newOwnerId, string newOwnerNimId)
        {
            // The new owner is named by both their user id and their NIM id.
            object postData = new { groupId = groupId, newOwnerId = newOwnerId, newOwnerNimId = newOwnerNimId };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/ChangeOwner", postData, HttpMethod.Post);
        }

        public ApiResponse EditGroupForbids(string groupId, bool isForbidWords)
        {
            object postData = new { groupId = groupId, isForbidWords = isForbidWords };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/EditGroupForbids", postData, HttpMethod.Post);
        }
        public ApiResponse EditGroupMemberForbids(string memberId, string memberNimId, string groupId, bool isForbidWords)
        {
            // Per-member version of EditGroupForbids. It sends the same isForbidWords flag, scoped
            // by the member's user id and NIM id.
            object postData = new { memberId = memberId, memberNimId = memberNimId, groupId = groupId, isForbidWords = isForbidWords };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/EditGroupMemberForbids", postData, HttpMethod.Post);
        }
        public ApiResponse RemoveGroup(string groupId)
        {
            object postData = new { group_id = groupId };
            return _apiService.GetResponse(ApiType.OperationApi, "/Api/Group/RemoveGroup", postData, HttpMethod.Post);
        }
    }
}
