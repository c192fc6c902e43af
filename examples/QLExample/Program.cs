/*
 * Runs the client libraries against one backend URL from the command line. One BasicParam and one
 * ApiService are built, and the login token is put on that BasicParam; the school, chat room,
 * friend, quick reply, statistics and tool services are then called and their answers printed.
 * After that it records a hang-up in the local cache, sends a file message to the NOS store and
 * back, checks for an upgrade and ends with a live session in the first chat room.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using FENVEVEX.QL.APIService;
using FENVEVEX.QL.Cache;
using FENVEVEX.QL.Model;
using FENVEVEX.Upgrade.Client.APIService;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace QLExample
{
    /// <summary>
    /// The libraries' example: wires the parts as the client does and runs a few of its jobs
    /// against the backend at the URL given (the stand-in of stubs/ApiServer).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: QLExample <backend url>");
                return 1;
            }
            string url = args[0].TrimEnd('/') + "/";
            // The NOS upload reads NIM_NOS_URL; a value already in the environment is kept,
            // otherwise the backend's nos/ path is used.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NIM_NOS_URL")))
            {
                Environment.SetEnvironmentVariable("NIM_NOS_URL", url + "nos/");
            }

            LogManager.Setup().LoadConfiguration(c => c.ForLogger().WriteToConsole());
            var factory = new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
            // All seven URL arguments get the same base, so each host the services address is this
            // one server.
            var basicParam = new BasicParam(url, url, url, url, url, url, url, 20000, new Version(1, 0, 0, 0), 5000);
            var api = new ApiService(factory, basicParam, LogManager.GetLogger("QLExample"));

            var login = new UserService(api).Login("teacher", "secret");
            Console.WriteLine($"login: {login.Success} {login.Msg} user {login.Data?.UserId}");
            // A failed login leaves Data null; the ?. then stores a null token and prints an empty
            // user id instead of throwing.
            basicParam.Token = login.Data?.Token;

            // Schools are loaded first because ConvertToLocal uses them to attach each room's
            // School, which the ?. below allows to be null.
            var schools = new SchoolService(api).GetAllList().Data;
            var rooms = new ChatRoomService(api).GetChatRoomList().Data;
            foreach (var room in rooms.Select(r => ChatRoom.ConvertToLocal(r, schools)))
            {
                Console.WriteLine($"chat room: {room.ChatRoomName} ({room.ChatRoomId}) school {room.School?.Id}");
            }

            var groups = new FriendService(api).GetFriendGroupList().Data;
            Console.WriteLine("friend groups: " + string.Join(", ", groups.Select(g => LinkerGroup.ConvertToLocal(g).GroupName)));
            var replies = new QuickReplyService(api).GetQuickReplyList().Data;
            Console.WriteLine("quick replies: " + string.Join(", ", replies.QuickReplyList.Select(r => QuickReply.ConvertToLocal(r).ReplyContent)));
            Console.WriteLine($"sessions today: {new ReplyStatisticsService(api).GetTodaySessionRecordCount().Data}");
            var buy = new WebPageService(api).CheckToolBuyers("tool-1");
            Console.WriteLine($"tool bought: {buy.Success} {buy.Msg}");

            var activeRecords = new ActiveRecordCache();
            if (activeRecords.CheckDB(out string dbError))
            {
                // rooms[0] needs at least one chat room; an empty list throws here and again at
                // the Zego call.
                activeRecords.AddActiveRecord(login.Data?.UserId, rooms[0].Id, rooms[0].SchoolId);
                Console.WriteLine($"hang-up records: {activeRecords.GetActiveRecordCount(login.Data?.UserId, rooms[0].Id, rooms[0].SchoolId)}");
            }
            else
            {
                Console.WriteLine("hang-up cache: " + dbError);
            }

            RunFileMessage();

            var version = new UpgradeService(factory).CheckVersion(url, "api/Version/CheckVersion", basicParam.ClientCode, basicParam.ClientVersion);
            Console.WriteLine($"upgrade: {version.Success} {version.Msg} version {version.Data?.VersionInfo?.Version}, {version.Data?.FileList?.Count} files");

            ZegoSession.Run(Console.Out, rooms[0].Id, "stream-" + login.Data?.UserId);
            return 0;
        }

        /// <summary>
        /// Uploads a file message to the NOS store and downloads it again.
        /// </summary>
        private static void RunFileMessage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "QLExample");
            Directory.CreateDirectory(folder);
            string source = Path.Combine(folder, "notes.txt");
            // The text is 25 ASCII characters repeated 4000 times, so the file is 100000 bytes.
            File.WriteAllText(source, string.Concat(Enumerable.Repeat("QL file message example. ", 4000)));

            var message = new QLFileMessage { LocalFilePath = source, FileName = "notes.txt", FileLength = new FileInfo(source).Length };
            message.UploadFile();
            // The message sets FileUrl or ErrorMsg last when the upload ends.
            SpinWait.SpinUntil(() => !string.IsNullOrEmpty(message.FileUrl) || !string.IsNullOrEmpty(message.ErrorMsg), TimeSpan.FromSeconds(30));
            // SpinUntil's result is not checked, so after 30 seconds with neither value set this
            // prints whatever status the message has.
            Console.WriteLine($"upload: {message.TransmissionStatus} {message.FileUrl}{message.ErrorMsg}");

            message.DownloadFile(folder, "notes-copy.txt");
            // IsExists is set last on success, the failed status last on failure.
            SpinWait.SpinUntil(() => message.IsExists || message.TransmissionStatus == Enums.TransmissionStatus.TransmissionFail, TimeSpan.FromSeconds(30));
            // The size is read only when IsExists is true, so a failed download prints no file
            // length.
            Console.WriteLine($"download: {message.TransmissionStatus} {message.ErrorMsg}{(message.IsExists ? new FileInfo(message.LocalFilePath).Length + " bytes in " + message.LocalFilePath : "")}");
        }
    }
}
