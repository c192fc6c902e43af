// Stand-in for the client's backend: the sign-in, billing and classroom server behind every
// ApiType host of BasicParam, and the NOS file store that stubs/NIM uploads to. It is not a
// rebuild: it prints each request, answers from files of a data folder, refuses every purchase
// and exchange, and keeps uploaded files for as long as it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace ApiServer
{
    /// <summary>
    /// Loopback HTTP server; see the file header for what it answers.
    /// </summary>
    public class ApiServer : IDisposable
    {
        private const string DefaultAnswer = "{\"Success\":true,\"Msg\":\"\",\"Data\":null}";
        private const string UnpaidAnswer = "{\"Success\":false,\"Msg\":\"未购买\",\"Data\":null}";
        private static readonly HashSet<string> PurchasePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Api/UserCoupon/CheckToolBuyers",
            "Api/UserCoupon/ExchangeTool",
            "Api/UserCoupon/ExchangeCoupon",
            "Api/UserCoupon/ExchangeRenewalsCoupon",
            "Api/UserIntegral/UnifiedExchangeQlcoin"
        };
        private static readonly string[] PrintedHeaders = { "ClientVersion", "ClientCode", "Authorization", "Content-Type", "AppKey", "Nonce", "CurTime", "CheckSum" };

        private readonly HttpListener listener = new HttpListener();
        private readonly string dataFolder;
        private readonly string nosFolder = Path.Combine(Path.GetTempPath(), "nos-" + Guid.NewGuid().ToString("N"));
        private readonly TextWriter log;

        /// <param name="url">loopback URL to listen on, e.g. http://127.0.0.1:5080/</param>
        /// <param name="dataFolder">folder of answer files</param>
        /// <param name="log">where each request line goes</param>
        public ApiServer(string url, string dataFolder, TextWriter log)
        {
            this.dataFolder = dataFolder;
            this.log = log;
            listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            Directory.CreateDirectory(nosFolder);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    _ = Task.Run(() => Handle(context));
                }
            });
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            byte[] body;
            using (var input = new MemoryStream())
            {
                request.InputStream.CopyTo(input);
                body = input.ToArray();
            }
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/');
            var line = new StringBuilder($"{request.HttpMethod} {request.Url.PathAndQuery}");
            foreach (var name in PrintedHeaders)
            {
                if (request.Headers[name] != null)
                {
                    line.Append($" | {name}: {request.Headers[name]}");
                }
            }
            bool nos = path.StartsWith("nos/");
            line.Append(nos ? $" | {body.Length} bytes" : $" | {Encoding.UTF8.GetString(body)}");
            lock (log)
            {
                log.WriteLine(line);
                log.Flush();
            }

            if (nos)
            {
                string file = Path.Combine(nosFolder, Uri.EscapeDataString(path));
                if (request.HttpMethod == "PUT")
                {
                    File.WriteAllBytes(file, body);
                    body = new byte[0];
                }
                else if (File.Exists(file))
                {
                    body = File.ReadAllBytes(file);
                }
                else
                {
                    response.StatusCode = 404;
                    body = new byte[0];
                }
            }
            else
            {
                string file = Path.Combine(dataFolder, path + ".json");
                string answer = PurchasePaths.Contains(path) ? UnpaidAnswer : File.Exists(file) ? File.ReadAllText(file) : DefaultAnswer;
                body = Encoding.UTF8.GetBytes(answer);
                response.ContentType = "application/json; charset=utf-8";
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public void Dispose()
        {
            listener.Close();
            Directory.Delete(nosFolder, true);
        }

        /// <summary>
        /// dotnet run --project stubs/ApiServer -- &lt;url&gt; &lt;data folder&gt;
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: ApiServer <loopback url> <data folder>");
                return;
            }
            using (var server = new ApiServer(args[0], args[1], Console.Out))
            {
                server.Start();
                Console.WriteLine($"ApiServer listening on {args[0]}, answers from {Path.GetFullPath(args[1])}; NOS store at {args[0].TrimEnd('/')}/nos/");
                new System.Threading.ManualResetEvent(false).WaitOne();
            }
        }
    }
}
