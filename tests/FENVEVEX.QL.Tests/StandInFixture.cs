/*
 * Starts an in-process ApiServer on a loopback URL with a new temporary data folder, and builds
 * ApiService clients pointed at it whose NLog output is collected in the Errors memory target.
 * Call writes a JSON answer under the data folder at the request path, clears the Log writer the
 * server prints to, runs the call, and returns its result with the server's log line for that
 * path. Dispose stops the server and deletes the folder with everything Call wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using FENVEVEX.QL.APIService;
using FENVEVEX.QL.Model;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using NLog.Targets;

namespace FENVEVEX.QL.Tests
{
    /// <summary>
    /// The stand-in backend on a free loopback port, with ApiService wired as the example wires it.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        public readonly string Url = $"http://127.0.0.1:{FreePort()}/";
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "ql-data-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Log = new StringWriter();
        public readonly MemoryTarget Errors = new MemoryTarget { Layout = "${message} ${exception}" };
        public readonly IHttpClientFactory Factory = new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
        private readonly ApiServer.ApiServer server;

        public StandInFixture()
        {
            Directory.CreateDirectory(DataFolder);
            server = new ApiServer.ApiServer(Url, DataFolder, Log);
            server.Start();
        }

        public static int FreePort()
        {
            // Port 0 makes the OS pick an unused port, which is read back after Start and then
            // released by Stop so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// All seven URL arguments get the same base, so every endpoint ApiService uses goes to
        /// this server unless another url is passed.
        /// </summary>
        public BasicParam Param(string url = null) => new BasicParam(url ?? Url, url ?? Url, url ?? Url, url ?? Url, url ?? Url, url ?? Url, url ?? Url, 5000, new Version(1, 2, 3, 4), 0);

        public ApiService Api(BasicParam param = null)
        {
            var logs = new LogFactory();
            logs.Setup().LoadConfiguration(c => c.ForLogger().WriteTo(Errors));
            return new ApiService(Factory, param ?? Param(), logs.GetLogger("tests"));
        }

        /// <summary>
        /// Makes the stand-in answer path with json, runs call and returns its result with the
        /// line the stand-in printed for that request.
        /// </summary>
        public (T Result, string Line) Call<T>(string path, string json, Func<T> call)
        {
            if (json != null)
            {
                // A path such as "a/b" becomes DataFolder/a/b.json, so the parent folder is
                // created first; with null json, any file already written stays in place.
                string file = Path.Combine(DataFolder, path + ".json");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, json);
            }
            // Cleared so the search below only sees lines printed during this call.
            lock (Log) { Log.GetStringBuilder().Clear(); }
            T result = call();
            lock (Log)
            {
                // Last throws InvalidOperationException when no printed line contains "/" plus the
                // path, failing the test.
                return (result, Log.ToString().Split('\n').Last(l => l.Contains("/" + path)));
            }
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }
}
