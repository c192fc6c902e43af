/*
 * Checks the model layer in memory, without network or database: message preview text and
 * conversions from cached records, file-transfer guards, change notification on send status,
 * chat-room conversion to and from the API shapes, user counts that roll up through nested rooms,
 * host selection in BasicParam, and conversions of contacts, replies, tools and resources with
 * their display rules. Each test builds objects, runs one conversion or setter, and compares
 * tuples of resulting fields so a single assertion covers several properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using Xunit;

namespace FENVEVEX.QL.Tests
{
    public class MessageModelTests
    {
        [Fact]
        public void PreviewText_ReplacesImageAndEmoticonTagsPerMessageKind()
        {
            // Image tags carrying a path and emoticon tags carrying a number each become a fixed
            // bracketed placeholder, and the CR LF between the parts is dropped, giving the
            // expected string.
            var text = new QLMessage { Content = "hi[img=C:\\a.png][ico=3]\r\nthere[ico=3]" };
            Assert.Equal("hi[图片][表情]there[表情]", text.GetPreviewMessage());
            // Text without tags comes back unchanged.
            Assert.Equal("plain", new QLMessage { Content = "plain" }.GetPreviewMessage());

            // File previews depend on IsSelf: false and true give different wording, both wrapping
            // FileName in brackets.
            Assert.Equal("对方发送文件[a.pdf]", new QLFileMessage { FileName = "a.pdf" }.GetPreviewMessage());
            Assert.Equal("发送文件[a.pdf]", new QLFileMessage { FileName = "a.pdf", IsSelf = true }.GetPreviewMessage());
            // An image message previews as the image placeholder whatever its Content holds.
            Assert.Equal("[图片]", new QLImageMessage { Content = "http://x/y.png" }.GetPreviewMessage());
        }

        [Fact]
        public void CacheRecord_ConvertsToEachMessageKind()
        {
            // One record with file fields feeds all three conversions below; SessionType is
            // ChatRoomSession so the file conversion can be seen not to carry it over.
            var cache = new QLMessageCache
            {
                MsgId = "m1", SenderId = "s", SenderName = "S", ReceiverId = "r", SendTimeStamp = 42,
                MessageType = Enums.QLMessageType.File, Content = "http://store/f", IsSelf = true, TalkId = "t",
                FileUrl = "http://store/f", FileName = "f.txt", FileLength = 12, Extension = ".txt", BelongId = "b", IsRead = true,
                SessionType = Enums.SessionType.ChatRoomSession
            };

            var file = cache.ConvertToFileMessage();
            Assert.Equal(("m1", "f.txt", 12L, "http://store/f", true), (file.MsgId, file.FileName, file.FileLength, file.FileUrl, file.IsRead));
            // ConvertToFileMessage yields P2PSession although the record says ChatRoomSession.
            Assert.Equal(Enums.SessionType.P2PSession, file.SessionType);
            Assert.Equal(NIM.NIMMessageType.kNIMMessageTypeFile, file.GetNIMMessageType());

            // The plain conversion keeps the shared sender, timestamp and owner fields.
            var plain = cache.ConvertToQLMessage();
            Assert.Equal(("s", "S", 42L, "b"), (plain.SenderId, plain.SenderName, plain.SendTimeStamp, plain.BelongId));

            cache.MessageType = Enums.QLMessageType.Image;
            // RemoteUrl matches the URL held in both Content and FileUrl, so this assertion does
            // not tell which of the two is read.
            var image = cache.ConvertToQLImageMessage();
            Assert.Equal("http://store/f", image.RemoteUrl);
            Assert.Equal(NIM.NIMMessageType.kNIMMessageTypeImage, image.GetNIMMessageType());
        }

        [Fact]
        public void FileMessage_RefusesMissingFileAndInvalidSaveName()
        {
            // A fresh Guid name under the temp folder makes sure the file is absent, so UploadFile
            // must fail with the missing-file message.
            var upload = new QLFileMessage { LocalFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".none") };
            upload.UploadFile();
            Assert.Equal(Enums.TransmissionStatus.TransmissionFail, upload.TransmissionStatus);
            Assert.StartsWith("文件不存在", upload.ErrorMsg);

            // A FileName of ".." would resolve to the parent of the save folder; the download must
            // fail with the invalid-name message and report no local file.
            var download = new QLFileMessage { FileName = "..", FileUrl = "http://127.0.0.1:1/x" };
            download.DownloadFile(Path.GetTempPath());
            Assert.Equal(Enums.TransmissionStatus.TransmissionFail, download.TransmissionStatus);
            Assert.False(download.IsExists);
            Assert.Contains("文件名无效", download.ErrorMsg);
        }

        [Fact]
        public void SendStatus_ClearsErrorOnlyWhenItChangesToNonFailure()
        {
            var message = new QLMessage { ErrorMsg = "old" };
            // Setting SendFail keeps the existing ErrorMsg, so failure details survive.
            message.SendMessageStatus = Enums.SendMessageStatus.SendFail;
            Assert.Equal("old", message.ErrorMsg);
            var changed = new List<string>();
            // Subscribing only now leaves the earlier change unrecorded.
            message.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // Assigning the same status again raises no PropertyChanged.
            message.SendMessageStatus = Enums.SendMessageStatus.SendFail;
            Assert.Empty(changed);
            // Moving to a non-failure status clears ErrorMsg, and the events fire in order:
            // SendMessageStatus, then ErrorMsg.
            message.SendMessageStatus = Enums.SendMessageStatus.SendSuccess;
            Assert.Equal(string.Empty, message.ErrorMsg);
            Assert.Equal(new[] { "SendMessageStatus", "ErrorMsg" }, changed);
        }
    }

    public class ChatRoomModelTests
    {
        /// <summary>
        /// Builds a new API room per call, so ConvertToLocal and SyncDetailToLocal each read their
        /// own instance; values are distinct so each mapped field can be told apart, e.g.
        /// NIMChatRoomId 9 versus ChatRoomSort 3.
        /// </summary>
        private static Api_ChatRoom ApiRoom() => new Api_ChatRoom
        {
            Id = "r1", ChatRoomName = "Room", ChatRoomPassword = "pw", NIMChatRoomId = 9, SchoolId = "s2", ChatRoomSort = 3,
            IsForbidAllInput = true, IsControlMike = true, IsForbidControlMai = true, MikeType = Enums.MikeType.麦序,
            TemplateId = Enums.ChatRoomTemplate.LiveBroadcast,
            ChatRoomConfig = new Api_ChatRoomConfig { Id = "c1", ChatRoomMaxCount = 50, RmtpPushVAudioUrl = "rtmp://a", TouristPublicWaiTtime = 5 },
            ChatRoomImagePlayBack = new Api_ChatRoomImagePlayBack { Id = "p1", ImageList = "[\"a.png\",\"b.png\"]" },
            ChatRoomNoticeList = new List<Api_ChatRoomNotice> { new Api_ChatRoomNotice { Id = "n1", NoticeContent = "hello", NoticeType = 2 } }
        };

        [Fact]
        public void ApiRoom_ConvertsToLocalSyncsDetailAndConvertsBack()
        {
            var schools = new List<School> { new School { Id = "s1" }, new School { Id = "s2" } };
            // ConvertToLocal picks the School by SchoolId from the given list, so room.School is
            // the very instance with Id s2.
            var room = ChatRoom.ConvertToLocal(ApiRoom(), schools);
            Assert.Equal(("r1", "Room", 9, 3), (room.ChatRoomId, room.ChatRoomName, room.NimChatRoomId, room.Sort));
            Assert.Same(schools[1], room.School);
            Assert.True(room.Config.IsForbidAllInput);
            // A room with no roles yields an empty UserRoleIds string rather than null.
            Assert.Equal(string.Empty, room.UserRoleIds);

            // The detail sync maps IsForbidControlMai to IsForbidRobberyMike, TemplateId to
            // Template, and the config's RmtpPushVAudioUrl to RtmpPushAudioUrl.
            room.SyncDetailToLocal(ApiRoom());
            Assert.True(room.IsForbidRobberyMike);
            Assert.Equal(Enums.ChatRoomTemplate.LiveBroadcast, room.Template);
            Assert.Equal(("rtmp://a", 50, 5), (room.Config.RtmpPushAudioUrl, room.Config.ChatRoomMaxCount, room.Config.TouristPublicWaiTtime));
            // The JSON array in ImageList is split into one entry per path, each carrying the
            // playback Id p1.
            Assert.Equal(new[] { ("p1", "a.png"), ("p1", "b.png") }, room.ChatRoomImagePlayBackList.Select(i => (i.Id, i.ImagePath)));
            Assert.Equal("hello", room.ChatRoomNoticeList.Single().NoticeContent);

            var parent = new ChatRoom { ChatRoomId = "root" };
            room.Parent = parent;
            // ConverToApiModel takes ParentChatRoomId from the parent's ChatRoomId, while
            // NIMParentChatRoomId comes from the second argument, 77.
            var back = ChatRoom.ConverToApiModel(room, 77);
            Assert.Equal(("r1", "root", 77, "s2", Enums.MikeType.麦序, true), (back.Id, back.ParentChatRoomId, back.NIMParentChatRoomId, back.SchoolId, back.MikeType, back.IsForbidControlMai));
            Assert.Equal("rtmp://a", back.ChatRoomConfig.RmtpPushVAudioUrl);
            // Image paths are written back as the same JSON array text.
            Assert.Equal("[\"a.png\",\"b.png\"]", back.ChatRoomImagePlayBack.ImageList);
            Assert.Equal(2, back.ChatRoomNoticeList.Single().NoticeType);
            // With no playback images, ChatRoomImagePlayBack is null rather than an empty object;
            // Config and School are given empty instances.
            Assert.Null(ChatRoom.ConverToApiModel(new ChatRoom { Config = new ChatRoomConfig(), School = new School() }, 0).ChatRoomImagePlayBack);
        }

        [Fact]
        public void UserCount_FollowsUsersInChildListsUpThroughParents()
        {
            // UserCount counts ChatRoomUser entries in ChildList plus those of child rooms, so
            // root sees the users that live in child.
            var root = new ChatRoom { ChatRoomName = "root", ChildList = new ObservableCollection<ChatRoomBaseInfo>() };
            var child = new ChatRoom { ChatRoomName = "child", Parent = root };
            root.ChildList.Add(child);
            Assert.Equal(0, root.UserCount);

            // Replacing the child's ChildList updates both counts, so the new list is re-counted
            // and the parent sees the change.
            child.ChildList = new ObservableCollection<ChatRoomBaseInfo> { new ChatRoomUser(), new ChatRoomUser() };
            Assert.Equal((2, 2), (child.UserCount, root.UserCount));

            var user = new ChatRoomUser();
            // Adds and removes through the collection are tracked: 2 + 1 = 3, then removing the
            // added user and the one at index 0 leaves 1.
            child.ChildList.Add(user);
            Assert.Equal((3, 3), (child.UserCount, root.UserCount));
            child.ChildList.Remove(user);
            child.ChildList.RemoveAt(0);
            Assert.Equal((1, 1), (child.UserCount, root.UserCount));

            var oldList = child.ChildList;
            child.ChildList = new ObservableCollection<ChatRoomBaseInfo> { new ChatRoomUser(), new ChatRoomUser(), new ChatRoomUser() };
            // Once replaced, the old collection no longer counts: adding to oldList leaves both
            // totals at the new list's 3.
            oldList.Add(new ChatRoomUser());
            Assert.Equal((3, 3), (child.UserCount, root.UserCount));
            // Clear drops both counts to 0, so the reset notification is handled as well as single
            // adds and removes.
            child.ChildList.Clear();
            Assert.Equal((0, 0), (child.UserCount, root.UserCount));

            child.ChatRoomId = "c";
            // GetChildChatRoomById looks among root's children, returning the matching instance or
            // null when no id matches.
            Assert.Same(child, root.GetChildChatRoomById("c"));
            Assert.Null(root.GetChildChatRoomById("missing"));
        }
    }

    public class BasicParamTests
    {
        [Fact]
        public void HostFollowsApiTypeAndTimeoutDefaultsToTwentySeconds()
        {
            // Hosts come in order user, room, im, common, demand, nim, upgrade, then the timeout
            // in milliseconds; 0 falls back to 20 seconds while 1500 gives 1.5 seconds.
            var param = new BasicParam("user", "room", "im", "common", "demand", "nim", "upgrade", 0, new Version(1, 2), 1000);
            Assert.Equal(TimeSpan.FromSeconds(20), param.ApiTimeOut);
            Assert.Equal(TimeSpan.FromMilliseconds(1500), new BasicParam("u", "r", "i", "c", "d", "n", "up", 1500, new Version(1, 0), 0).ApiTimeOut);

            Assert.Equal("user", param.GetApiHost(Enums.ApiType.Business));
            Assert.Equal("room", param.GetApiHost(Enums.ApiType.YYServer));
            Assert.Equal("im", param.GetApiHost(Enums.ApiType.YYMessage));
            Assert.Equal("demand", param.GetApiHost(Enums.ApiType.QlMCApi));
            Assert.Equal("nim", param.GetApiHost(Enums.ApiType.NIM));
            Assert.Equal("upgrade", param.GetApiHost(Enums.ApiType.VersionCheck));
            // Each API type in this list has no host of its own and falls back to the common host.
            foreach (var other in new[] { Enums.ApiType.OperationApi, Enums.ApiType.Api, Enums.ApiType.QLWebApi, Enums.ApiType.Tool, Enums.ApiType.CommonApiHost })
            {
                Assert.Equal("common", param.GetApiHost(other));
            }
        }
    }

    public class ModelConversionTests
    {
        [Fact]
        public void ChatRoomUser_TakesBothPartsOfTheDetail()
        {
            // The detail comes in two parts: identity from ChatRoomUserInfo, display and status
            // from ChatRoomBaseUserInfo.
            var user = ChatRoomUser.ConvertToLocal(new Api_ChatRoomUserDetail
            {
                ChatRoomBaseUserInfo = new Api_ChatRoomBaseUserInfo { NickName = "n", VIPNumber = "88", FlowerName = "F", GiveIntegralValue = 30, ChangeIntegralValue = 5, IsPcOnline = true, IsAppOnline = true, SpeakStaus = true },
                ChatRoomUserInfo = new Api_ChatRoomUserInfo { Id = "u1", UserNimKey = "k" }
            });
            // Traced: GiveIntegralValue 30 + ChangeIntegralValue 5 = 35; PC and app both online
            // give DeviceCount 2; SpeakStaus maps to IsTalking.
            Assert.Equal(("u1", "k", 35, 2, true), (user.UserId, user.UserNimKey, user.ShowTotalIntegralValue, user.DeviceCount, user.IsTalking));
            // ShowName is VIPNumber followed by FlowerName, 88 and F, without the NickName.
            Assert.Equal("88F", user.ShowName);
        }

        [Fact]
        public void ContactsRepliesAndMessages_ConvertFromTheirApiTypes()
        {
            // The current user "me" is also RequestUserId, so IsRequestUser is true and the
            // binding nickname is the other side's, You.
            var request = FriendRequest.ConvertToLocal(new Api_FriendRequest { Id = "f", RequestUserId = "me", RequestNickName = "Me", RespondentUserId = "you", RespondentNickName = "You", RespondentGroupId = "g2", RequestGroupId = "g1" }, "me");
            Assert.True(request.IsRequestUser);
            Assert.Equal("You", request.BindingNickName);
            // Group ids cross over: RequestUserInfo carries RespondentGroupId g2,
            // RespondentUserInfo carries RequestGroupId g1.
            Assert.Equal(("g2", "g1"), (request.RequestUserInfo.GroupId, request.RespondentUserInfo.GroupId));

            var group = LinkerGroup.ConvertToLocal(new Api_FriendGroup { Id = "g", GroupName = "Friends" });
            Assert.Equal(("g", "Friends", Enums.LinkerGroupType.CustomGroup), (group.GroupId, group.GroupName, group.GroupType));
            // A return-visit group turns its numeric Type into GroupId text (3 becomes "3") and
            // keeps the day range.
            var visit = LinkerGroup.ConvertToLocal(new Api_ReturnVisitGroup { Type = 3, GroupName = "V", MinDays = 1, MaxDays = 7 });
            Assert.Equal(("3", 1, 7), (visit.GroupId, visit.MinDay, visit.MaxDay));

            // ReplyType Catalog becomes Folder on the local model.
            var reply = QuickReply.ConvertToLocal(new Api_QuickReply { Id = "q", ReplyType = Enums.ReplyType.Catalog, ReplyContent = "c", UserId = "u", ParentId = "p" });
            Assert.Equal(("q", Enums.ReplyType.Folder, "c", "p"), (reply.Id, reply.ReplyType, reply.ReplyContent, reply.ParentId));

            var date = new DateTime(2026, 1, 2);
            // Msg becomes Content and Date becomes the nullable SendTime.
            var unread = NoReadMessage.ConvertToLocal(new Api_NoReadMessage { Msg = "m", Date = date, MsgType = 1 });
            Assert.Equal(("m", (DateTime?)date, 1), (unread.Content, unread.SendTime, unread.MessageType));
        }

        [Fact]
        public void ToolsAndResources_ConvertWithTheirDisplayRules()
        {
            // Traced: ToolType 1 shows the VIP label as its price; ToolTop 20 is shown on top
            // while 21 is not; the https video gives HasVideo true and the http one false; a
            // 50-character description is cut to 43 while 45 characters stay whole.
            var tools = QLTool.Converter(new List<ToolBoxModel>
            {
                new ToolBoxModel { Id = "t", ToolType = 1, ToolTop = 20, ToolVideo = "https://v", ToolDesc = new string('x', 50) },
                new ToolBoxModel { ToolType = 2, ToolTop = 21, ToolVideo = "http://v", ToolDesc = new string('y', 45), PreferentialPrice = 3, ToolPrice = 5 }
            });
            Assert.Equal(("VIP专享", true, true, 43), (tools[0].DisplayPrice, tools[0].IsShowTop, tools[0].HasVideo, tools[0].ToolDescSub.Length));
            Assert.Equal((false, false, 45), (tools[1].IsShowTop, tools[1].HasVideo, tools[1].ToolDescSub.Length));
            // For ToolType 2 the price is PreferentialPrice 3 with the currency suffix, not
            // ToolPrice 5.
            Assert.Equal("3星点币", tools[1].DisplayPrice);

            // Two SKUs give ranges from lowest to highest: DeductionPrice 2 - 5 as Price,
            // ResourcesPrice 4 - 9 as Originalprice, and DeductionAmount 8 as QLMoney; the
            // 30-character introduction is cut to 23.
            var resource = QLResource.Converter(new Api_Resource
            {
                Id = "r", Introduction = new string('i', 30), IsQLSuperMarket = true,
                SkuList = new List<QLResourceSkuList> { new QLResourceSkuList { DeductionPrice = 5, DeductionAmount = 8, ResourcesPrice = 9, BuyType = 1 }, new QLResourceSkuList { DeductionPrice = 2, DeductionAmount = 8, ResourcesPrice = 4, BuyType = 0 } }
            });
            Assert.Equal((Enums.ToolsType.QLSuperMarket, 23, "2 - 5", "8", "4 - 9", false), (resource.AppsType, resource.SubIntroduction.Length, resource.Price, resource.QLMoney, resource.Originalprice, resource.IsCustomerService));
            // Without an Introduction, SubIntroduction stays null rather than empty.
            Assert.Null(QLResource.Converter(new Api_Resource { Id = "n" }).SubIntroduction);
        }
    }
}
