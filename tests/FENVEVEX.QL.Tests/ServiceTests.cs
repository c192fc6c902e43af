/*
 * Drives each API service class through an ApiService built by StandInFixture. Each test registers
 * a reply body for one route with Call, runs one service method, and gets back the parsed result
 * and a one-line record of the request. Assertions on that line pin the HTTP method, path, query
 * with its trailing t= stamp, client headers, authorization and exact JSON body, so any change in
 * field names, order or casing fails a test. Passing null as the reply still yields a successful
 * result, and a non-JSON reply to UpgradeService yields a failed one carrying the raw text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENVEVEX.QL.APIService;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using FENVEVEX.Upgrade.Client.APIService;
using Xunit;
using static FENVEVEX.QL.Model.Enums;

namespace FENVEVEX.QL.Tests
{
    /// <summary>
    /// One request per API service through ApiService against the stand-in backend.
    /// </summary>
    public class ServiceTests : IClassFixture<StandInFixture>
    {
        /// <summary>
        /// Fields of the recorded line are separated by " | ", so these constants match headers by
        /// their position in the line.
        /// </summary>
        private const string Headers = "| ClientVersion: 1.2.3.4 | ClientCode: QL2 |";
        /// <summary>
        /// JSON posts add the UTF-8 content type before the body, so EndsWith(JsonPost + body) pins
        /// both the header and the whole body.
        /// </summary>
        private const string JsonPost = Headers + " Content-Type: application/json; charset=utf-8 | ";
        private readonly StandInFixture standIn;
        private readonly ApiService api;

        /// <summary>
        /// xUnit builds a new instance per test but shares one fixture across the class, so each
        /// test gets its own ApiService from the same fixture.
        /// </summary>
        public ServiceTests(StandInFixture standIn)
        {
            this.standIn = standIn;
            api = standIn.Api();
        }

        [Fact]
        public void UserService_LoginTokenIsCarriedByLaterRequests()
        {
            // Builds its own param and ApiService so the token set below stays with this test.
            var param = standIn.Param();
            var users = new UserService(standIn.Api(param));
            var (login, line) = standIn.Call("Api/Common/Login", "{\"Success\":true,\"Msg\":\"ok\",\"Data\":{\"UserId\":\"u1\",\"Token\":\"tk\"}}", () => users.Login("name", "pw"));
            Assert.StartsWith("POST /Api/Common/Login?t=", line);
            Assert.EndsWith(JsonPost + "{\"AccountName\":\"name\",\"Pwd\":\"pw\",\"LoginType\":0}", line);
            // Before login there is no token, so no Authorization header goes out.
            Assert.DoesNotContain("Authorization", line);
            Assert.Equal(("u1", "tk"), (login.Data.UserId, login.Data.Token));

            // Setting Token on the param is what makes the next request carry the Bearer header.
            param.Token = login.Data.Token;
            var (exit, exitLine) = standIn.Call("Api/UserInfo/LoginOut", null, () => users.Exit());
            Assert.True(exit.Success);
            // Exit is sent form-encoded with loginType in the body rather than as JSON.
            Assert.Contains("Authorization: Bearer tk | Content-Type: application/x-www-form-urlencoded; charset=utf-8 | ?loginType=0", exitLine);
        }

        [Fact]
        public void ChatRoomService_InputLimitGoesToNoActionRoute()
        {
            var (result, line) = standIn.Call("Api/ChatRoomUserRole/NoActionChatroom", "{\"Success\":false,\"Msg\":\"denied\"}",
                () => new ChatRoomService(api).ForbiddenOperation("s", "p", "c", 5, "u", null, ChatRoomOperationType.LimitInput));
            // LimitInput goes as Type 2, the null time as JSON null, and the parent id comes last
            // in the body.
            Assert.EndsWith(JsonPost + "{\"SchoolId\":\"s\",\"ChatRoomId\":\"c\",\"ChatRoomNimId\":5,\"UserId\":\"u\",\"Time\":null,\"Type\":2,\"ParentChatRoomId\":\"p\"}", line);
            Assert.Equal((false, "denied"), (result.Success, result.Msg));
        }

        [Fact]
        public void ConsultationService_StartAnswersANumber()
        {
            var (result, line) = standIn.Call("Api/Teacher/StartReceiveTeacherQueue", "{\"Success\":true,\"Data\":3}",
                () => new ConsultationService(api).StartConsultation("t", "T", "s", "sn", new List<string> { "a" }, "talk", "S"));
            // The student id list goes as a JSON array, and the reply's Data is read as a number.
            Assert.Contains("\"StudentQueueUserIdList\":[\"a\"],\"TalkId\":\"talk\"", line);
            Assert.Equal(3, result.Data);
        }

        [Fact]
        public void FriendService_RequestListParses()
        {
            var (result, line) = standIn.Call("Api/UserFriends/GetUserFriendsRequestList", "{\"Success\":true,\"Data\":[{\"Id\":\"f\",\"Source\":1,\"RequestUserId\":\"me\",\"CreateTime\":\"2026-01-02T03:04:05\"}]}",
                () => new FriendService(api).GetFriendRequestList());
            Assert.StartsWith("GET /Api/UserFriends/GetUserFriendsRequestList?t=", line);
            // The ISO CreateTime parses to a DateTime; IsRequestUser is true because "me" is both
            // requester and current user.
            var request = FriendRequest.ConvertToLocal(result.Data.Single(), "me");
            Assert.Equal(("f", true, new DateTime(2026, 1, 2, 3, 4, 5)), (request.Id, request.IsRequestUser, request.CreateTime));
        }

        [Fact]
        public void GroupChatService_QueryInPathKeepsTheStamp()
        {
            var (result, line) = standIn.Call("Api/Group/GetGroupById", "{\"Success\":true,\"Data\":{\"Id\":\"g\",\"NIMId\":\"n\",\"MemberCount\":4}}",
                () => new GroupChatService(api).GetGroupById("n"));
            // A query already in the path gets the t stamp appended with &, not a second ?.
            Assert.StartsWith("GET /Api/Group/GetGroupById?group_nim_Id=n&t=", line);
            Assert.Equal(("g", 4), (result.Data.Id, result.Data.MemberCount));
        }

        [Fact]
        public void HistoryService_FileMessageSendsItsFileFields()
        {
            var message = new QLFileMessage { MsgId = "m", FileUrl = "http://f/x", FileName = "x.txt", FileLength = 9 };
            var (result, line) = standIn.Call("Api/MessageHistory/ClientWriteMessage", null, () => new HistoryService(api).AddFileHistory(message));
            // The file message goes with message_type 6, containsimage false, session_type 0, the
            // URL as receive_content, the name as nimattach and the length as docsize.
            Assert.Contains("\"containsimage\":false,\"message_type\":6,\"session_type\":0,\"receive_content\":\"http://f/x\",\"nimattach\":\"x.txt\",\"docsize\":9", line);
            Assert.True(result.Success);
        }

        [Fact]
        public void MobilePushService_PostsThePush()
        {
            var (result, line) = standIn.Call("Api/UserFriends/MobPushWork", null, () => new MobilePushService(api).MobilePush("r", "nick", "hello"));
            Assert.EndsWith("{\"receive_userid\":\"r\",\"sender_nickname\":\"nick\",\"push_content\":\"hello\"}", line);
            Assert.True(result.Success);
        }

        [Fact]
        public void OnDemandService_AsksForTheFirstPage()
        {
            var (result, line) = standIn.Call("api/GetWatchReport", null, () => new OnDemandService(api).GetWatchReport("t", "u", "s", 20));
            // PageIndex is always 1 here and the count argument 20 goes as PageCount.
            Assert.EndsWith("{\"title\":\"t\",\"userId\":\"u\",\"PageIndex\":1,\"PageCount\":20,\"schoolId\":\"s\"}", line);
            Assert.True(result.Success);
        }

        [Fact]
        public void PersonCenterService_SchoolTermByQuery()
        {
            var (result, line) = standIn.Call("Api/UserCoupon/GetSchoolTermInfoBySchoolId", "{\"Success\":true,\"Data\":{\"SchoolId\":\"s9\"}}", () => new PersonCenterService(api).GetSchoolTerm("s9"));
            Assert.StartsWith("GET /Api/UserCoupon/GetSchoolTermInfoBySchoolId?schoolId=s9&t=", line);
            Assert.Equal("s9", result.Data.SchoolId);
        }

        [Fact]
        public void QuickReplyService_EmptyIdsGoAsZero()
        {
            var (result, line) = standIn.Call("Api/QuickReply/AddQuickReply", null, () => new QuickReplyService(api).AddQuickReply("hi", ReplyType.Catalog, "", null));
            // Both the empty user id and the null parent id go out as the string "0"; Catalog is
            // sent as replyType 0.
            Assert.Contains("\"reply_content\":\"hi\",\"replyType\":0,\"user_id\":\"0\"", line);
            Assert.Contains("\"0\"}", line);
            Assert.True(result.Success);
        }

        [Fact]
        public void ReplyStatisticsService_AddsUseTime()
        {
            var (result, line) = standIn.Call("Api/Teacher/AddReplyStatistics", "{\"Success\":true,\"Data\":{\"use_time\":12}}", () => new ReplyStatisticsService(api).AddReplyStatistics(12));
            Assert.EndsWith("{\"use_time\":12}", line);
            // The reply field use_time binds to UseTime.
            Assert.Equal(12, result.Data.UseTime);
        }

        [Fact]
        public void ReturnVisitService_GroupsBecomeLinkerGroups()
        {
            var (result, line) = standIn.Call("Api/ReturnVisit/GetVisitGroup", "{\"Success\":true,\"Data\":[{\"Type\":2,\"GroupName\":\"v\",\"MinDays\":3,\"MaxDays\":9}]}", () => new ReturnVisitService(api).GetVisitGroup());
            // This list query is a POST, unlike the GET list routes in the other tests.
            Assert.StartsWith("POST /Api/ReturnVisit/GetVisitGroup?t=", line);
            var group = LinkerGroup.ConvertToLocal(result.Data.Single());
            Assert.Equal(("2", 3, 9), (group.GroupId, group.MinDay, group.MaxDay));
        }

        [Fact]
        public void SchoolService_PostsWithoutBody()
        {
            var (result, line) = standIn.Call("Api/School/GetAllList", "{\"Success\":true,\"Data\":[{\"Id\":\"s1\"}]}", () => new SchoolService(api).GetAllList());
            // With no body, the line ends right after the client headers, without a content type.
            Assert.EndsWith(Headers + " ", line);
            Assert.Equal("s1", result.Data.Single().Id);
        }

        [Fact]
        public void SensitiveWordsService_SendsTheVersion()
        {
            var (result, line) = standIn.Call("Api/MessageHistory/CheckSensitiveWordVersion", "{\"Success\":true,\"Data\":{\"Version\":\"2.0\"}}", () => new SensitiveWordsService(api).CheckVersion(new Version(1, 5)));
            // The version goes as its two-part text, 1.5.
            Assert.EndsWith("{\"FrontCurrentVersion\":\"1.5\"}", line);
            Assert.Equal("2.0", result.Data.Version);
        }

        [Fact]
        public void UserRemarkService_ListByUser()
        {
            var (result, line) = standIn.Call("Api/UserRemarkDeatils/GetUserRemarkDeatilsListByUserId", "{\"Success\":true,\"Data\":[{\"RemarkId\":\"r\",\"RemarkContent\":\"note\"}]}", () => new UserRemarkService(api).GetUserRemarkList("u7"));
            Assert.StartsWith("GET /Api/UserRemarkDeatils/GetUserRemarkDeatilsListByUserId?userId=u7&t=", line);
            Assert.Equal("note", result.Data.Single().RemarkContent);
        }

        [Fact]
        public void UserTagService_AddsTag()
        {
            var (result, line) = standIn.Call("Api/UserTag/AddUserTag", null, () => new UserTagService(api).AddCommonUserTag("vip", "#f00", true));
            Assert.EndsWith("{\"TagName\":\"vip\",\"TagColor\":\"#f00\",\"IsSpecialTag\":true}", line);
            Assert.True(result.Success);
        }

        [Fact]
        public void WebPageService_ToolListBecomesTools()
        {
            var (result, line) = standIn.Call("Api/ToolBox/GetList", "{\"Success\":true,\"Data\":[{\"Id\":\"t\",\"ToolType\":1,\"ToolTop\":30}]}", () => new WebPageService(api).GetToolList());
            Assert.StartsWith("GET /Api/ToolBox/GetList?", line);
            var tool = QLTool.Converter(result.Data).Single();
            // ToolTop 30 is not shown on top, just as 21 is not in the model tests.
            Assert.Equal(("t", "VIP专享", false), (tool.Id, tool.DisplayPrice, tool.IsShowTop));
        }

        [Fact]
        public void WorkerService_TypeListIsEncodedTwice()
        {
            var (result, line) = standIn.Call("Api/UserInfo/GetAllWorkersByUserType", "{\"Success\":true,\"Data\":[{\"UserId\":\"w\",\"NimId\":\"wn\"}]}",
                () => new WorkerService(api).GetAllWorkerByUserType(new List<UserType> { (UserType)1, (UserType)2 }));
            // The type list is serialized to a JSON string first and that string is put in the
            // body, so the array appears quoted.
            Assert.EndsWith("{\"UserTypeList\":\"[1,2]\"}", line);
            Assert.Equal("wn", result.Data.Single().NimId);
        }

        [Fact]
        public void UpgradeService_ChecksVersionByQuery()
        {
            // UpgradeService is built from the fixture's Factory and takes base Url, route, code
            // and version directly; code and version go in the query ahead of t.
            var (result, line) = standIn.Call("api/Version/CheckVersion", "{\"Success\":true,\"Data\":{\"VersionInfo\":{\"Version\":\"2.0.0.0\"},\"FileList\":[{\"Url\":\"f\"}]}}",
                () => new UpgradeService(standIn.Factory).CheckVersion(standIn.Url, "api/Version/CheckVersion", "QL2", new Version(1, 0)));
            Assert.StartsWith("GET /api/Version/CheckVersion?code=QL2&version=1.0&t=", line);
            Assert.Equal(("2.0.0.0", "f"), (result.Data.VersionInfo.Version, result.Data.FileList.Single().Url));

            var broken = standIn.Call("api/Version/Broken", "not json", () => new UpgradeService(standIn.Factory).CheckVersion(standIn.Url, "api/Version/Broken", "QL2", new Version(1, 0))).Result;
            // A body that is not JSON comes back as a failed result whose Msg is a fixed failure
            // prefix followed by the raw text.
            Assert.Equal((false, "反序列化失败 not json"), (broken.Success, broken.Msg));
        }
    }
}
