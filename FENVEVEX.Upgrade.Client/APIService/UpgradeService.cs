/*
 * Asks a web API whether a newer version of a program exists. CheckVersion blocks the caller until
 * the reply arrives. It turns failures during the request or parsing into an ApiResponse with
 * Success false instead of throwing.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using Newtonsoft.Json;
using System;
using System.Net.Http;

namespace FENVEVEX.Upgrade.Client.APIService
{
    public class UpgradeService
    {
        private readonly IHttpClientFactory factory;
        public UpgradeService(IHttpClientFactory factory)
        {
            this.factory = factory;
        }

        public ApiResponse<HY_ProgramVersion_Detail> CheckVersion(string apiHost, string apiPath, string code, Version version)
        {
            using (var client = factory.CreateClient())
            {
                try
                {
                    // Set before the request is sent, because HttpClient refuses Timeout changes
                    // after its first request. A reply slower than 20 seconds ends in the outer
                    // catch.
                    client.Timeout = new TimeSpan(0, 0, 20);
                    // A slash is added only when apiHost lacks one, so "host" and "host/" both
                    // give "host/" plus apiPath. t is the current file time, so each call gets a
                    // distinct query string.
                    string url = $"{apiHost}{(apiHost.EndsWith("/") ? string.Empty : "/")}{apiPath}?code={code}&version={version}&t={DateTime.Now.ToFileTime()}";
                    var json = client.GetStringAsync(url).Result;
                    try
                    {
                        return JsonConvert.DeserializeObject<ApiResponse<HY_ProgramVersion_Detail>>(json);
                    }
                    catch (Exception)
                    {
                        // The raw body is appended to the message, so a reply that does not parse
                        // can still be inspected.
                        return new ApiResponse<HY_ProgramVersion_Detail>()
                        {
                            Success = false,
                            Msg = "反序列化失败 " + json
                        };
                    }
                }
                catch (Exception e)
                {
                    return new ApiResponse<HY_ProgramVersion_Detail>()
                    {
                        Success = false,
                        Msg = e.Message
                    };
                }
            }
        }
    }
}
