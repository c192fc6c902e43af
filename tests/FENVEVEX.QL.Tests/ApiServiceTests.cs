using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using FENVEVEX.QL.APIService;
using FENVEVEX.QL.Common;
using FENVEVEX.QL.Model;
using Newtonsoft.Json;
using Xunit;
using static FENVEVEX.QL.Model.Enums;

namespace FENVEVEX.QL.Tests
{
    /// <summary>
    /// ApiService's branches, the signed NIM request, and the file transfers.
    /// </summary>
    public class ApiServiceTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture standIn;

        public ApiServiceTests(StandInFixture standIn)
        {
            this.standIn = standIn;
        }

        /// <summary>
        /// A server of the test's own that answers /status/N with HTTP status N.
        /// </summary>
        private static string StatusServer(CancellationToken stop)
        {
            string url = $"http://127.0.0.1:{StandInFixture.FreePort()}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            stop.Register(listener.Close);
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    context.Response.StatusCode = int.Parse(context.Request.Url.Segments.Last());
                    context.Response.Close();
                }
            });
            return url;
        }

        /// <summary>
        /// 502 and 504 get their own texts with code and reason, any other error status gets
        /// HttpError plus the reason and keeps the exception, and the generic GetResponse&lt;T&gt;
        /// fails the same way.
        /// </summary>
        [Fact]
        public void ErrorStatuses_BecomeFailedResponsesWithTheirMessages()
        {
            using (var stop = new CancellationTokenSource())
            {
                var api = standIn.Api(standIn.Param(StatusServer(stop.Token)));
                Assert.Equal("网络异常 Http502 BadGateway", api.GetResponse(ApiType.Api, "status/502", null, HttpMethod.Get).Msg);
                Assert.Equal("请求超时 Http504 GatewayTimeout", api.GetIntResponse(ApiType.Api, "status/504", null, HttpMethod.Post).Msg);
                var other = api.GetBoolResponse(ApiType.Api, "status/404", new { a = 1 }, HttpMethod.Post);
                Assert.Equal((false, "HttpError NotFound"), (other.Success, other.Msg));
                Assert.NotNull(other.Exception);
                Assert.False(api.GetResponse<object>(ApiType.Api, "status/500", null, HttpMethod.Get).Success);
            }

            // A free port with no listener makes the connection fail, and the exception kept is
            // the AggregateException itself, not the error inside it.
            var unreachable = standIn.Api(standIn.Param($"http://127.0.0.1:{StandInFixture.FreePort()}/")).GetResponse(ApiType.Api, "x", null, HttpMethod.Post);
            Assert.False(unreachable.Success);
            Assert.IsType<AggregateException>(unreachable.Exception);
        }

        [Fact]
        public void UnparsableReply_IsLoggedAndReturnedAsFailure()
        {
            var api = standIn.Api();
            // "<html>" is not JSON, so parsing fails; IsAssignableFrom also accepts subclasses of
            // JsonException, and the error log must name GetResponse<T> and hold the raw reply.
            var (result, _) = standIn.Call("Api/Broken", "<html>", () => api.GetResponse<object>(ApiType.Api, "Api/Broken", "?q=1", HttpMethod.Get));
            Assert.False(result.Success);
            Assert.IsAssignableFrom<JsonException>(result.Exception);
            Assert.Contains(standIn.Errors.Logs, l => l.Contains("GetResponse<T>") && l.Contains("Result <html>"));

            // An empty body on the non-generic GetResponse gives null, not a failed response; the
            // WinInet test below gets a failure for the same reply.
            var empty = standIn.Call("Api/Empty", "", () => api.GetResponse(ApiType.Api, "Api/Empty", null, HttpMethod.Get)).Result;
            Assert.Null(empty);
        }

        [Fact]
        public void WinInetPath_SendsHeadersAndBodyAndFailsOnEmptyReply()
        {
            var param = standIn.Param();
            // UseWinInet sends the request through WinInetClass, and the token is expected back as
            // a Bearer Authorization header.
            param.UseWinInet = true;
            param.Token = "tk";
            var api = standIn.Api(param);
            var (result, line) = standIn.Call("Api/WinInet", "{\"Success\":true,\"Data\":true}", () => api.GetBoolResponse(ApiType.Business, "Api/WinInet", "a=1", HttpMethod.Post, ApiService.ContentType_Form));
            Assert.True(result.Data);
            Assert.EndsWith("| Authorization: Bearer tk | Content-Type: application/x-www-form-urlencoded; charset=utf-8 | a=1", line);

            var get = standIn.Call("Api/WinInetGet", "{\"Success\":true,\"Data\":4}", () => api.GetIntResponse(ApiType.Business, "Api/WinInetGet", "?id=2", HttpMethod.Get));
            Assert.Equal(4, get.Result.Data);
            // The client adds a t parameter after the given query, so only the start of the line
            // is fixed.
            Assert.StartsWith("GET /Api/WinInetGet?id=2&t=", get.Line);

            // The WinInet wrapper gives an empty text for an empty reply, which ApiService turns
            // into a failed response with its own message.
            var empty = standIn.Call("Api/WinInetEmpty", "", () => api.GetResponse(ApiType.Business, "Api/WinInetEmpty", null, HttpMethod.Post)).Result;
            Assert.Equal((false, "winInet 请求异常"), (empty.Success, empty.Msg));
        }

        [Fact]
        public void NimHistoryService_SignsTheRequestAndGivesEmptyHistoryOnFailure()
        {
            var service = new NimHistoryService(standIn.Api());
            var (history, line) = standIn.Call("nimserver/history/querySessionMsg.action", "{\"code\":200,\"size\":1,\"msgs\":[{\"msgid\":1}]}",
                () => service.GetNimHistory("a", "b", "1", "2", 10, NIM.NIMMessageType.kNIMMessageTypeFile));
            Assert.StartsWith("POST /nimserver/history/querySessionMsg.action |", line);
            // The form fields come in this order with reverse=2, and kNIMMessageTypeFile becomes
            // type=6.
            Assert.EndsWith("| from=a&to=b&begintime=1&endtime=2&limit=10&reverse=2&type=6", line);
            // Reads one header's value from the logged line: the text after "| Name: " up to the
            // next space or bar.
            string Header(string name) => Regex.Match(line, $"\\| {name}: ([^ |]+)").Groups[1].Value;
            // Nonce must be 32 lowercase hex digits, CurTime Unix seconds from the last minute,
            // and CheckSum SHA-1 over the ASCII of the secret, the Nonce and the CurTime in that
            // order, as 40 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{32}$", Header("Nonce"));
            Assert.InRange(long.Parse(Header("CurTime")), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            string expected = Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes("YOUR_NIM_APP_SECRET" + Header("Nonce") + Header("CurTime")))).ToLower();
            Assert.Equal(expected, Header("CheckSum"));
            Assert.Equal((200, 1), (history.Code, history.Msgs.Count));

            // With a null type the team query asks for types 0, 1 and 6, the text, image and file
            // values of NIMMessageType.
            var team = standIn.Call("nimserver/history/queryTeamMsg.action", "{\"code\":200}", () => service.GetGroupChatNimHistory("g", "b", "1", "2", 5, null)).Line;
            Assert.EndsWith("| tid=g&accid=b&begintime=1&endtime=2&limit=5&reverse=2&type=0,1,6", team);

            // A connection failure yields a history with Code 0 and null Msgs rather than an
            // exception.
            var failed = new NimHistoryService(standIn.Api(standIn.Param($"http://127.0.0.1:{StandInFixture.FreePort()}/"))).GetNimHistory("a", "b", "1", "2", 1, null);
            Assert.Equal((0, null), (failed.Code, failed.Msgs));
        }

        [Fact]
        public void HttpDownloader_ReportsProgressThenCompletes()
        {
            byte[] bytes = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            string url = standIn.Url + "nos/dl/data.bin";
            new HttpClient().PutAsync(url, new ByteArrayContent(bytes)).Result.EnsureSuccessStatusCode();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            var downloader = new HttpDownloader();
            var progress = new System.Collections.Concurrent.ConcurrentQueue<(long, long)>();
            var done = new TaskCompletionSource<Exception>();
            downloader.OnDownloadProgressChanged += (s, e) => progress.Enqueue((e.CurrentSize, e.TotalSize));
            downloader.OnDownloadComplated += (s, e) => done.SetResult(e.Error);
            downloader.DownloadFile(url, folder, "copy.bin", 1);
            Assert.True(done.Task.Wait(10000));
            Assert.Null(done.Task.Result);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(folder, "copy.bin")));
            // The last report has the full size in both counts, and the sent counts never go down,
            // checked against their own sorted order.
            Assert.Equal((300000L, 300000L), progress.Last());
            Assert.True(progress.Select(p => p.Item1).SequenceEqual(progress.Select(p => p.Item1).OrderBy(p => p)));

            var missing = new TaskCompletionSource<Exception>();
            var second = new HttpDownloader();
            second.OnDownloadComplated += (s, e) => missing.SetResult(e.Error);
            // A path the store never received answers 404, and the completion event carries an
            // HttpRequestException as its Error.
            second.DownloadFile(standIn.Url + "nos/none/x", folder, "x", 0);
            Assert.True(missing.Task.Wait(10000));
            Assert.IsType<HttpRequestException>(missing.Task.Result);
        }

        [Fact]
        public void FileMessage_UploadsThroughNosAndDownloadsAgain()
        {
            Environment.SetEnvironmentVariable("NIM_NOS_URL", standIn.Url + "nos/");
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string source = Path.Combine(folder, "report 1.txt");
            File.WriteAllText(source, new string('q', 200000));

            var message = new QLFileMessage { LocalFilePath = source, FileName = "report 1.txt", FileLength = 200000 };
            var uploaded = new TaskCompletionSource<QLMessage>();
            message.UploadComplete = m => uploaded.SetResult(m);
            message.UploadFile();
            Assert.True(uploaded.Task.Wait(10000));
            Assert.Equal(TransmissionStatus.TransmissionSuccess, message.TransmissionStatus);
            Assert.StartsWith(standIn.Url + "nos/", message.FileUrl);
            Assert.EndsWith("/report%201.txt", message.FileUrl);
            Assert.Equal(100, message.CurrentProgress);

            var finished = new ManualResetEventSlim();
            message.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(QLFileMessage.IsExists) && message.IsExists) finished.Set(); };
            // Progress is reset to 0 so that the 100 checked after the download comes from the
            // download itself.
            message.CurrentProgress = 0;
            message.DownloadFile(folder, "copy.txt");
            Assert.True(finished.Wait(10000));
            Assert.Equal(TransmissionStatus.TransmissionSuccess, message.TransmissionStatus);
            Assert.Equal(Path.Combine(folder, "copy.txt"), message.LocalFilePath);
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(message.LocalFilePath));
            Assert.Equal(100, message.CurrentProgress);

            var failed = new TaskCompletionSource<bool>();
            var refused = new QLFileMessage { LocalFilePath = source };
            // The failure sets the status first and the message after it, so wait for the message.
            refused.PropertyChanged += (s, e) => { if (!string.IsNullOrEmpty(refused.ErrorMsg)) failed.TrySetResult(true); };
            // No listener at this port, so the upload fails with code -1, and the message text
            // carries that code in brackets.
            Environment.SetEnvironmentVariable("NIM_NOS_URL", $"http://127.0.0.1:{StandInFixture.FreePort()}/nos/");
            refused.UploadFile();
            Assert.True(failed.Task.Wait(10000));
            Assert.Equal("文件传输失败[-1]", refused.ErrorMsg);
        }
    }
}
