/*
 * Wraps the chat-room endpoints of the ApiType.YYServer backend. Each public method packs its
 * arguments into one of three payloads (a query fragment, null, or an anonymous object) and hands
 * it to the single ApiService held in _apiService, together with a relative path, an HTTP method
 * and the "application/json" content type. No method keeps state of its own or checks its
 * arguments, and whatever ApiService returns is handed straight back as ApiResponse,
 * ApiResponse<T> or IntApiResponse. Most lookups use GET with a query fragment, while login,
 * stage, mic order, moderation and scheduling commands use POST with a body object. Several
 * endpoints share a path or a body shape and differ only in the fields sent, so field names must
 * be kept exactly per method.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    /// <summary>
    /// Holds no state apart from the shared ApiService, and every request it builds targets
    /// ApiType.YYServer.
    /// </summary>
    public class ChatRoomService : IDenpendency
    {
        /// <summary>
        /// The only collaborator, assigned in the constructor and used by every method; a null
        /// passed to the constructor only shows up when a method is first called, as a
        /// NullReferenceException.
        /// </summary>
        private ApiService _apiService;
        public ChatRoomService(ApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// 获取全部教室列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_ChatRoom>> GetChatRoomList()
        {
            // Passes null as the payload, so the request carries no query string or body and no
            // paging parameters; the whole list is expected in one response.
            return _apiService.GetResponse<IList<Api_ChatRoom>>(ApiType.YYServer, "Api/ChatRoom/GetTotalChatRoomList", null, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取自定义教室的在线人数
        /// </summary>
        /// <param name="chatRoomNimId">第三方ID</param>
        /// <returns></returns>
        public IntApiResponse GetChatRoomUserCount(int chatRoomNimId)
        {
            // Built with string.Format, so a chatRoomNimId of 123 yields "?nimChatRoomId=123". The
            // call goes through GetIntResponse, so the result is an IntApiResponse rather than an
            // ApiResponse<T>.
            return _apiService.GetIntResponse(ApiType.YYServer, "Api/ChatRoom/GetChatRoomTotalNumber", string.Format("?nimChatRoomId={0}", chatRoomNimId), HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取教室在线人数
        /// </summary>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public IntApiResponse GetChatRoomUserCountBySchoolId(string schoolId)
        {
            // Same count idea, keyed by school instead of by NIM room ID. The fragment is joined
            // by plain concatenation: schoolId "s1" gives "?schoolId=s1", and a null schoolId
            // leaves "?schoolId=" with an empty value, since C# concatenates null as an empty
            // string.
            return _apiService.GetIntResponse(ApiType.YYServer, "Api/ChatRoom/GetChatRoomTotalNumberBySchoolId", "?schoolId=" + schoolId, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 登录子教室
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse<Api_ChatRoomLoginResult> Login(string chatRoomId, string schoolId)
        {
            // Shares the Api/ChatRoom/Login path with LoginForBanner. This variant leaves
            // ChildChatRoomId out of the body entirely, which is the only difference between the
            // two requests.
            return _apiService.GetResponse<Api_ChatRoomLoginResult>(ApiType.YYServer, "Api/ChatRoom/Login", new
            {
                ChatRoomId = chatRoomId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 公告登录
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <param name="courseTrailerId"></param>
        /// <returns></returns>
        public ApiResponse<Api_ChatRoomLoginResult> LoginForNotice(string chatRoomId, string schoolId, string courseTrailerId)
        {
            // Uses its own CourseTrailerNoticeLogin path and adds CourseTrailerId to the
            // ChatRoomId/SchoolId pair that Login sends. The result type matches Login's
            // Api_ChatRoomLoginResult, so all three login variants can be handled alike by
            // callers.
            return _apiService.GetResponse<Api_ChatRoomLoginResult>(ApiType.YYServer, "Api/ChatRoom/CourseTrailerNoticeLogin", new
            {
                CourseTrailerId = courseTrailerId,
                ChatRoomId = chatRoomId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 跳转资料登录
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse<Api_ChatRoomLoginResult> LoginForBanner(string chatRoomId, string childChatRoomId, string schoolId)
        {
            // Same path as Login with ChildChatRoomId added to the body. The parameter order is
            // chatRoomId, childChatRoomId, schoolId, and all three are strings, so swapping the
            // two room IDs at a call site compiles without complaint.
            return _apiService.GetResponse<Api_ChatRoomLoginResult>(ApiType.YYServer, "Api/ChatRoom/Login", new
            {
                ChatRoomId = chatRoomId,
                ChildChatRoomId = childChatRoomId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 重新登录
        /// </summary>
        /// <param name="childChatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse AgainLogin(string childChatRoomId, string schoolId)
        {
            // Re-login sends the child room ID rather than the room ID Login uses. It returns a
            // plain ApiResponse, so no Api_ChatRoomLoginResult is available afterwards.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/AgainLogin", new
            {
                ChildChatRoomId = childChatRoomId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 退出子教室
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse Logout(string chatRoomId, string schoolId)
        {
            // The path segment is LoginOut, and the body mirrors Login's ChatRoomId/SchoolId pair
            // so the same two values can be reused on exit.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/LoginOut", new
            {
                ChatRoomId = chatRoomId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 获取教室下的子教室
        /// </summary>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse<IList<Api_ChatRoom>> GetChildChatRoomList(string schoolId)
        {
            // GET keyed by school only, appended by concatenation as in
            // GetChatRoomUserCountBySchoolId. It returns the same Api_ChatRoom element type as
            // GetChatRoomList, so both lists can share handling.
            return _apiService.GetResponse<IList<Api_ChatRoom>>(ApiType.YYServer, "Api/ChatRoom/GetChildrenChatRoomList", "?schoolId=" + schoolId, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取教室详情
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <returns></returns>
        public ApiResponse<Api_ChatRoomDetail> GetChatRoomDetail(string chatRoomId)
        {
            // Detail lookup by room ID through the query fragment. ChangeChatRoom returns the same
            // Api_ChatRoomDetail type, so a switch and a plain lookup yield comparable objects.
            return _apiService.GetResponse<Api_ChatRoomDetail>(ApiType.YYServer, "Api/ChatRoom/GetChatRoomDetails", "?chatRoomId=" + chatRoomId, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取教室用户列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_ChatRoomUserDetail>> GetUserList(string schoolId)
        {
            // Although it lists room users, only schoolId is sent and no room ID goes with it.
            return _apiService.GetResponse<IList<Api_ChatRoomUserDetail>>(ApiType.YYServer, "Api/ChatRoom/GetChatRoomUserDetailsList", "?schoolId=" + schoolId, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 切换至对应教室
        /// </summary>
        /// <param name="newChatRoomId"></param>
        /// <param name="oldChatRoomId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <param name="changeType"></param>
        /// <returns></returns>
        public ApiResponse<Api_ChatRoomDetail> ChangeChatRoom(string newChatRoomId, string oldChatRoomId, string parentChatRoomId, string schoolId, int changeType = 1)
        {
            // Sends the room being left, the room being entered and their parent in one request.
            // changeType defaults to 1 when omitted and is sent as a plain int.
            return _apiService.GetResponse<Api_ChatRoomDetail>(ApiType.YYServer, "Api/ChatRoom/ChangeChatRoom", new
            {
                NewChatRoomId = newChatRoomId,
                OldChatRoomId = oldChatRoomId,
                SchoolId = schoolId,
                ParentChatRoomId = parentChatRoomId,
                ChangeType = changeType
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 禁言/解禁言
        /// </summary>
        /// <param name="schoolId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="userId"></param>
        /// <param name="time"></param>
        /// <param name="opType"></param>
        /// <returns></returns>
        public ApiResponse ForbiddenOperation(string schoolId, string parentChatRoomId, string chatRoomId, int chatRoomNimId, string userId, DateTime? time, ChatRoomOperationType opType)
        {
            // The path is chosen from opType. LimitInput or UnLimitInput select NoActionChatroom,
            // and any other value selects RelieveActionChatroom; the enum is also sent unchanged
            // in the Type field.
            var url = (opType == ChatRoomOperationType.UnLimitInput || opType == ChatRoomOperationType.LimitInput) ? "Api/ChatRoomUserRole/NoActionChatroom" : "Api/ChatRoomUserRole/RelieveActionChatroom";
            // The body needs the room's string ID, its numeric ChatRoomNimId and the parent room
            // ID together. time is nullable and goes out as null when the caller gives none.
            return _apiService.GetResponse(ApiType.YYServer, url, new
            {
                SchoolId = schoolId,
                ChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId,
                UserId = userId,
                Time = time,
                Type = opType,
                ParentChatRoomId = parentChatRoomId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 踢出聊天室
        /// </summary>
        /// <param name="schoolId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <param name="parentChatRoomNimId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="userId"></param>
        /// <param name="kickUserName"></param>
        /// <param name="nextJoinTime"></param>
        /// <returns></returns>
        public ApiResponse KickMember(string schoolId, string parentChatRoomId, int parentChatRoomNimId, string chatRoomId, string userId, string kickUserName, DateTime nextJoinTime)
        {
            // Sends KickUserName alongside UserId. The numeric NIM ID here belongs to the parent
            // room, not the child, and nextJoinTime is a non-nullable DateTime, so a rejoin time
            // is always sent, unlike the nullable time in ForbiddenOperation.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomUserRole/ChatRoomKickOutUser", new
            {
                ParentChatRoomNimId = parentChatRoomNimId,
                ParentChatRoomId = parentChatRoomId,
                SchoolId = schoolId,
                UserId = userId,
                KickUserName = kickUserName,
                NextJoinTime = nextJoinTime,
                ChatRoomId = chatRoomId
            }, HttpMethod.Post, "application/json");

        }

        /// <summary>
        /// 加入黑名单
        /// </summary>
        /// <param name="blackUserId"></param>
        /// <param name="blackUserName"></param>
        /// <param name="schoolId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <param name="parentChatRoomNimId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public ApiResponse AddBlackList(string blackUserId, string blackUserName, string schoolId, string parentChatRoomId, int parentChatRoomNimId, string chatRoomId, string reason)
        {
            // The reason argument goes out under the Remark field. As in KickMember, the numeric
            // ID is the parent room's while ChatRoomId names the current room.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomUserRole/AddBlackList", new
            {
                BlackUserId = blackUserId,
                SchoolId = schoolId,
                ParentChatRoomId = parentChatRoomId,
                ChatRoomId = chatRoomId,
                ParentChatRoomNimId = parentChatRoomNimId,
                Remark = reason,
                BlackUserName = blackUserName
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 设置&取消角色
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="schoolId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <param name="currentChatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="userRole"></param>
        /// <param name="isAdd"></param>
        /// <returns></returns>
        public ApiResponse SetUserRole(string userId, string schoolId, string parentChatRoomId, string currentChatRoomId, int chatRoomNimId, ChatRoomUserType userRole, bool? isAdd)
        {
            // Default path, used when isAdd is null; the nullable bool chooses among three
            // endpoints.
            var method = "RevokeTouristOrStudent";
            // Example: true posts to Api/ChatRoomUserRole/SetChatRoomUserRole, false to
            // RevokeRole, and null keeps RevokeTouristOrStudent.
            if (isAdd == true)
                method = "SetChatRoomUserRole";
            else if (isAdd == false)
                method = "RevokeRole";

            // The role enum is cast to int before sending, so the numeric value is what travels,
            // and renumbering ChatRoomUserType changes the request. The same body is sent
            // whichever of the three paths was chosen.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomUserRole/" + method, new
            {
                UserId = userId,
                SchoolId = schoolId,
                ParentChatRoomId = parentChatRoomId,
                CurrentChatRoomId = currentChatRoomId,
                ChatRoomNimId = chatRoomNimId,
                UserRole = (int)userRole
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 设置聊天室输入权限
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="isForbidAllInput"></param>
        /// <param name="isForbidTouristInput"></param>
        /// <returns></returns>
        public ApiResponse SetChatRoomInputAuthority(string parentChatRoomId, string childChatRoomId, int chatRoomNimId, bool? isForbidAllInput, bool? isForbidTouristInput)
        {
            // Only isForbidAllInput decides the path. Any non-null value, true or false, keeps
            // SetChatRoomAllInput, while null switches to SetChatRoomTouristInput;
            // isForbidTouristInput is not examined here.
            var url = "SetChatRoomAllInput";
            if (isForbidAllInput == null)
                url = "SetChatRoomTouristInput";

            // Both nullable flags are sent whichever path is chosen. For example, (null, true)
            // posts to SetChatRoomTouristInput with IsForbidAllInput null and IsForbidTouristInput
            // true.
            return _apiService.GetResponse(ApiType.YYServer, "/Api/ChatRoom/" + url, new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = childChatRoomId,
                IsForbidAllInput = isForbidAllInput,
                IsForbidTouristInput = isForbidTouristInput,
                ChatRoomNimId = chatRoomNimId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 设置聊天室样式
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public ApiResponse SetChatRoomTemplate(string chatRoomId, int chatRoomNimId, int template)
        {
            // chatRoomId is sent as ChildChatRoomId. template is a raw int, not the
            // ChatRoomTemplate enum that AddChatRoom sends.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/UpdateChatRoomTemplate", new
            {
                ChildChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId,
                Template = template
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 切换麦克风类型
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="mikeType"></param>
        /// <returns></returns>
        public ApiResponse SetChatRoomMikeType(string chatRoomId, int chatRoomNimId, int mikeType,string schoolId)
        {
            // Same shape as SetChatRoomTemplate plus SchoolId. mikeType is a raw int here, whereas
            // AddChatRoom sends MikeType.MuchTimePerson as an enum.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/UpdateChatRoomMikeType", new
            {
                ChildChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId,
                MikeType = mikeType,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 更新教室信息
        /// </summary>
        /// <param name="chatRoom"></param>
        /// <returns></returns>
        public ApiResponse UpdateChatRoom(Api_ChatRoom chatRoom)
        {
            // Posts the caller's Api_ChatRoom object itself as the body, so whatever its fields
            // hold is sent; nothing is picked, filled in or checked here.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/UpdateChatRoom", chatRoom, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 开始上课
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="childChatRoomNimId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse BeginClass(string parentChatRoomId, string childChatRoomId, int childChatRoomNimId, string schoolId)
        {
            // BeginClass and EndClass send identical four-field bodies and differ only in the path
            // under Api/ChatRoomClassInfo (StartClass and EndClass).
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomClassInfo/StartClass", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = childChatRoomId,
                ChildChatRoomNimId = childChatRoomNimId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 结束上课
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="childChatRoomNimId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse EndClass(string parentChatRoomId, string childChatRoomId, int childChatRoomNimId, string schoolId)
        {
            // Same body as BeginClass; only the EndClass path differs.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomClassInfo/EndClass", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = childChatRoomId,
                ChildChatRoomNimId = childChatRoomNimId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 上讲台（开麦）
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="isSpeak"></param>
        /// <param name="schoolId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <returns></returns>
        public ApiResponse GoToStage(string parentChatRoomId, string childChatRoomId, bool isSpeak, string schoolId, int chatRoomNimId,string userRoleIds)
        {
            // Going on stage also carries UserRoleIds as a single string. isSpeak comes from the
            // caller rather than being fixed, and chatRoomNimId is sent as ChildChatRoomNimId.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/UpperStage", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = childChatRoomId,
                IsSpeak = isSpeak,
                SchoolId = schoolId,
                ChildChatRoomNimId = chatRoomNimId,
                UserRoleIds = userRoleIds
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 下讲台（关麦）
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="isSpeak"></param>
        /// <param name="schoolId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <returns></returns>
        public ApiResponse OutStage(string parentChatRoomId, string childChatRoomId, bool isSpeak, string schoolId, int chatRoomNimId)
        {
            // Same body as GoToStage minus UserRoleIds, posted to DownStage. No user is named,
            // unlike in RemoveStageUser.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/DownStage", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = childChatRoomId,
                IsSpeak = isSpeak,
                SchoolId = schoolId,
                ChildChatRoomNimId = chatRoomNimId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 强制用户下讲台
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="childChatRoomId"></param>
        /// <param name="isSpeak"></param>
        /// <param name="schoolId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse RemoveStageUser(string parentChatRoomId, string childChatRoomId, bool isSpeak, string schoolId, int chatRoomNimId, string userId)
        {
            // Forced variant of OutStage: it posts to PassiveDownStage and adds UserId to name the
            // user taken off stage.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/PassiveDownStage", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = childChatRoomId,
                IsSpeak = isSpeak,
                SchoolId = schoolId,
                ChildChatRoomNimId = chatRoomNimId,
                UserId = userId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 开背景音乐
        /// </summary>
        /// <returns></returns>
        public ApiResponse SatrtPlayBackMusic() {
            // Posts an empty anonymous object, so no room, school or user ID goes with the
            // request.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/SatrtPlayBackMusic", new { }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 关背景音乐
        /// </summary>
        /// <returns></returns>
        public ApiResponse EndPlayBackMusic()
        {
            // Counterpart of SatrtPlayBackMusic, posted to EndPlayBackMusic with the same empty
            // body.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/EndPlayBackMusic", new { }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 禁止麦序
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <returns></returns>
        public ApiResponse ForbidMicOrder(string chatRoomId, string parentChatRoomId)
        {
            // Forbid, open and rob mic order each post only ChatRoomId and ParentChatRoomId, with
            // no NIM ID or school. Only the path differs: ForbidControlMai, OpenControlMai and
            // RobControlMai.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/ForbidControlMai", new
            {
                ChatRoomId = chatRoomId,
                ParentChatRoomId = parentChatRoomId
            }
            , HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 开启麦序
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <returns></returns>
        public ApiResponse UnForbidMicOrder(string chatRoomId, string parentChatRoomId)
        {
            // Counterpart of ForbidMicOrder, posted to OpenControlMai.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/OpenControlMai", new
            {
                ChatRoomId = chatRoomId,
                ParentChatRoomId = parentChatRoomId
            }
            , HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 抢麦
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <returns></returns>
        public ApiResponse RobberyMicOrder(string chatRoomId, string parentChatRoomId)
        {
            // Same two-field body, posted to RobControlMai.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/RobControlMai", new
            {
                ChatRoomId = chatRoomId,
                ParentChatRoomId = parentChatRoomId
            }
            , HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 下麦
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse UnRobberyMicOrder(string chatRoomId,int chatRoomNimId, string parentChatRoomId,string schoolId)
        {
            // Leaving the mic sends more than grabbing it: ChatRoomNimId and SchoolId are added to
            // the two room IDs, and the path is InitiativeXiaMai.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/InitiativeXiaMai", new
            {
                ChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId,
                ParentChatRoomId = parentChatRoomId,
                SchoolId = schoolId
            }
            , HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 暂停麦序
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <returns></returns>
        public ApiResponse<Api_PauseResumeMicOrder> PauseMicOrder(string chatRoomId, int chatRoomNimId, string parentChatRoomId, string schoolId)
        {
            // Pause and resume both return Api_PauseResumeMicOrder, but only pause sends SchoolId.
            // The NIM ID goes out as ChatRoomNimId here, not as ChildChatRoomNimId.
            return _apiService.GetResponse<Api_PauseResumeMicOrder>(ApiType.YYServer, "Api/ChatRoom/StopControlMai", new
            {
                ChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId,
                ParentChatRoomId = parentChatRoomId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 恢复麦序
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="parentChatRoomId"></param>
        /// <returns></returns>
        public ApiResponse<Api_PauseResumeMicOrder> ResumeMicOrder(string chatRoomId, int chatRoomNimId, string parentChatRoomId)
        {
            // Same as PauseMicOrder without SchoolId, posted to RecoveryControlMai.
            return _apiService.GetResponse<Api_PauseResumeMicOrder>(ApiType.YYServer, "Api/ChatRoom/RecoveryControlMai", new
            {
                ChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId,
                ParentChatRoomId = parentChatRoomId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 排1位时间
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse Add1xMicOrderTime(string parentChatRoomId, string chatRoomId, int chatRoomNimId, string userId)
        {
            // The mic-queue user methods map chatRoomId to ChildChatRoomId and chatRoomNimId to
            // ChildChatRoomNimId. This one posts that body with UserId to AddFisrMacTime.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/AddFisrMacTime", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = chatRoomId,
                ChildChatRoomNimId = chatRoomNimId,
                UserId = userId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 增加麦序
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse AddMicOrderUser(string parentChatRoomId, string chatRoomId, int chatRoomNimId, string userId)
        {
            // Same body as Add1xMicOrderTime, posted to AddMacUser.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/AddMacUser", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = chatRoomId,
                ChildChatRoomNimId = chatRoomNimId,
                UserId = userId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 移除麦序
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="userId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse RemoveMicOrderUser(string parentChatRoomId, string chatRoomId, int chatRoomNimId, string userId, string schoolId)
        {
            // Adds SchoolId to the queue-user body and posts to RemoveMacUser.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/RemoveMacUser", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = chatRoomId,
                ChildChatRoomNimId = chatRoomNimId,
                UserId = userId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 清空麦序
        /// </summary>
        /// <param name="parentChatRoomId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse ClearAllMicOrder(string parentChatRoomId, string chatRoomId, int chatRoomNimId, string schoolId)
        {
            // Acts on the whole queue, so no UserId is sent; SchoolId is kept, as in
            // RemoveMicOrderUser.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/ClearAllMacUser", new
            {
                ParentChatRoomId = parentChatRoomId,
                ChildChatRoomId = chatRoomId,
                ChildChatRoomNimId = chatRoomNimId,
                SchoolId = schoolId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 撤回消息
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="chatRoomNimId"></param>
        /// <param name="msgId"></param>
        /// <returns></returns>
        public ApiResponse ReCallBackMessage(string chatRoomId, int chatRoomNimId, string msgId)
        {
            // Needs the message's msgId plus both forms of the room ID, which go out as
            // ChildChatRoomId and ChildChatRoomNimId.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/ChatRoomCheHuiMsg", new
            {
                ChildChatRoomId = chatRoomId,
                ChildChatRoomNimId = chatRoomNimId,
                MsgId = msgId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 给学生装扮
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="schoolId"></param>
        /// <param name="livebroadcast"></param>
        /// <param name="chatroomId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public ApiResponse AddStudioAndDressInChatRoom(string userId, string schoolId, string livebroadcast, string chatroomId, int status = 0)
        {
            // The body is nested: school, livebroadcast, room and status sit inside
            // SchoolDecorationModel, while UserId stays at the top level. status is 0 when the
            // caller omits it.
            var param = new
            {
                SchoolDecorationModel = new
                {
                    SchoolId = schoolId,
                    Livebroadcast = livebroadcast,
                    ChatRoomId=chatroomId,
                    Status=status
                },

                UserId = userId
            };
            // Posted under Api/ChatRoomClassInfo rather than a ChatRoom path.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomClassInfo/JumpAssets", param, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 获取该学校下的所有课程
        /// </summary>
        /// <param name="schoolId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public ApiResponse GetCourseListBySchoolId(string schoolId, int pageIndex = 1, int pageSize = 500)
        {
            // The query is interpolated into the path and the payload is null. With defaults and
            // schoolId "s1" the path is
            // Api/CourseTrailer/GetList?schoolId=s1&pageIndex=1&pageSize=500; the result is an
            // untyped ApiResponse, so no typed list comes back.
            return _apiService.GetResponse(ApiType.YYServer, $"Api/CourseTrailer/GetList?schoolId={schoolId}&pageIndex={pageIndex}&pageSize={pageSize}", null, HttpMethod.Get, "application/json");
        }
        /// <summary>
        /// 鲜花教室送花
        /// </summary>
        /// <param name="chatRoomId"></param>
        /// <param name="niChatRoomId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse SendFlower(string chatRoomId, int niChatRoomId, string userId)
        {
            // niChatRoomId is sent under the name NiChatRoomId, unlike the ChatRoomNimId field
            // used by other bodies in this class.
            var param = new
            {
                ChatRoomId = chatRoomId,
                NiChatRoomId = niChatRoomId,
                UserId = userId
            };
            // Posted to Api/ChatRoomClassInfo/StudentSendFlower.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoomClassInfo/StudentSendFlower", param, HttpMethod.Post, "application/json");
        }

        #region

        /// <summary>
        /// 批量调度聊天室
        /// </summary>
        /// <param name="mainChatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="niChatRoomId"></param>
        /// <param name="newChatRoomId"></param>
        /// <param name="newNiChatRoomId"></param>
        /// <returns></returns>
        public ApiResponse ChatRoomBatchScheduling(string mainChatRoomId, string schoolId, string chatRoomId, int niChatRoomId, string newChatRoomId, int newNiChatRoomId)
        {
            // Parameter-to-field mapping: chatRoomId and niChatRoomId become FormerChildChatRoomId
            // and FormerChildChatRoomNimId, newChatRoomId and newNiChatRoomId become the New*
            // fields, and mainChatRoomId is sent as MainChatRoomId.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/ChatRoomBatchScheduling", new
            {
                MainChatRoomId = mainChatRoomId,
                SchoolId = schoolId,
                NewChildChatRoomId = newChatRoomId,
                NewChildChatRoomNimId = newNiChatRoomId,
                FormerChildChatRoomId = chatRoomId,
                FormerChildChatRoomNimId = niChatRoomId
            }, HttpMethod.Post, "application/json");


        }

        /// <summary>
        /// 单人批量调度聊天室
        /// </summary>
        /// <param name="mainChatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="niChatRoomId"></param>
        /// <param name="newChatRoomId"></param>
        /// <param name="newNiChatRoomId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse ChatRoomSingleBatchScheduling(string mainChatRoomId, string schoolId, string chatRoomId, int niChatRoomId, string newChatRoomId, int newNiChatRoomId, string userId)
        {
            // Same mapping as ChatRoomBatchScheduling plus a UserIds field. That field is filled
            // with the single userId string exactly as passed.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/ChatRoomSingleBatchScheduling", new
            {
                MainChatRoomId = mainChatRoomId,
                SchoolId = schoolId,
                NewChildChatRoomId = newChatRoomId,
                NewChildChatRoomNimId = newNiChatRoomId,
                FormerChildChatRoomId = chatRoomId,
                FormerChildChatRoomNimId = niChatRoomId,
                UserIds = userId
            }, HttpMethod.Post, "application/json");


        }
        /// <summary>
        /// 根据主教室id获取主教室Banner
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<ChatRoomBanner>> GetChatRoomBannersByChatRoomId(string chatRoomId)
        {
            // Wraps the room ID in an object and sends it by POST, unlike GetChatRoomDetail, which
            // puts the ID in a GET query fragment.
            var param = new
            {
                ChatRoomId = chatRoomId
            };
            // Returns a concrete List<ChatRoomBanner> rather than the IList used by the other list
            // calls.
            return _apiService.GetResponse<List<ChatRoomBanner>>(ApiType.YYServer, "Api/ChatRoom/GetBannerByChatRoomId", param, HttpMethod.Post, "application/json");
        }

        #endregion

        /// <summary>
        /// Creates a room under parentChatRoomId with the caller's name, sort order and school. Mic
        /// type and template are not parameters and are fixed in the body.
        /// </summary>
        public ApiResponse AddChatRoom(string chatRoomName, int sort, string schoolId, string parentChatRoomId)
        {
            // MikeType.MuchTimePerson and ChatRoomTemplate.Classic are sent as enum values, while
            // SetChatRoomMikeType and SetChatRoomTemplate send plain ints for the same settings.
            return _apiService.GetResponse(ApiType.YYServer, "Api/ChatRoom/AddChatRoom", new
            {
                ChatRoomName = chatRoomName,
                Sort = sort,
                SchoolId = schoolId,
                ParentChatRoomId = parentChatRoomId,
                MikeType = MikeType.MuchTimePerson,
                Template = ChatRoomTemplate.Classic
            }, HttpMethod.Post, "application/json");
        }

    }
}
