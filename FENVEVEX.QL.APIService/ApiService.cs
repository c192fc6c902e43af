/*
 * Sends HTTP requests to configured API hosts and turns the JSON replies into typed response
 * objects. GetResponse, GetResponse<T>, GetIntResponse and GetBoolResponse each pick Post or Get
 * by HTTP method. Those build the URL with CombineUrl, add client version, client code and bearer
 * token headers from the shared BasicParam, and send through either a factory-made HttpClient or a
 * lazily created WinInet helper, depending on UseWinInet. Transport failures come back as an out
 * exception beside an empty string, which callers wrap in a failed response whose Msg comes from
 * FormatErrorMessage. GetNIMResponse uses NoHeadPost/NoHeadGet instead, which send app key, nonce,
 * time and SHA1 checksum headers and never the client headers.
 */
using FENVEVEX.QL.Common;
using System;
using System.Net.Http;
using Newtonsoft.Json;
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using Newtonsoft.Json.Linq;
using System.Text;
using NLog;
using System.Net;
using WinInetHelper;

namespace FENVEVEX.QL.APIService
{
    /// <summary>
    /// api请求
    /// </summary>
    public class ApiService : IDenpendency
    {
        /// <summary>
        /// Post and NoHeadPost compare their contentType argument to this exact string. Only on a
        /// match is param serialized with Json.NET; any other value sends param.ToString() as the
        /// body.
        /// </summary>
        public const string ContentType_Json = "application/json";
        /// <summary>
        /// Form bodies are sent as param.ToString(), so for this type the param object must already
        /// render as the encoded key=value text.
        /// </summary>
        public const string ContentType_Form = "application/x-www-form-urlencoded";


        /// <summary>
        /// Sent as the AppKey header by NoHeadPost and nowhere else.
        /// </summary>
        const string NIMAPPKEY = "YOUR_NIM_APP_KEY";//im appkey
        /// <summary>
        /// Never sent itself; getCheckSum only mixes it into the SHA1 checksum header, so the
        /// receiver needs the same value to verify requests.
        /// </summary>
        const string APPSECRET = "YOUR_NIM_APP_SECRET";//im secret
        Random rd;
        /// <summary>
        /// dotnet core 的 HttpClient 需要通过 IHttpClientFactory Api注入
        /// 此处通过构造函数依赖注入
        /// </summary>
        private readonly IHttpClientFactory _factory;
        /// <summary>
        /// Read afresh on every request for the host of each ApiType, the timeout, version, client
        /// code, token and the UseWinInet switch. A token set here after construction therefore
        /// applies to the next call.
        /// </summary>
        private readonly BasicParam _baseParam;
        /// <summary>
        /// Created by the first WinInet request and then reused by every later Post and Get on this
        /// instance; each call adds its headers to this same object.
        /// </summary>
        private WinInetClass winInetClass;
        /// <summary>
        /// Used only for deserialization failures and for GetNIMResponse errors; transport errors
        /// in Post and Get are written to the console instead.
        /// </summary>
        private ILogger logger;
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="factory"></param>
        public ApiService(IHttpClientFactory factory, BasicParam basicParam, ILogger logger)
        {
            _factory = factory;

            _baseParam = basicParam;
            this.logger = logger;
            rd = new Random();
        }
        /// <summary>
        /// 拼接请求地址
        /// </summary>
        /// <param name="apiPath"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private string CombineUrl(string apiHost, string apiPath, string param = "", bool containStamp = true)
        {
            // Joins host and path with exactly one slash between them and prefixes the query with
            // "?" when it lacks one. For example, host "H/", path "/p" and param "a=1" give
            // "H/p?a=1"; host "H", path "p" and param "?a=1" give the same. Only one leading slash
            // is trimmed from the path, and an empty param adds nothing.
            string url = $"{apiHost}{(apiHost.EndsWith("/") ? string.Empty : "/")}{(apiPath.StartsWith("/") ? apiPath.Substring(1) : apiPath)}{(string.IsNullOrEmpty(param) ? "" : (param.StartsWith("?") ? param : "?" + param))}";
            // The stamp is joined with "&" when the URL already holds a "?", so "H/p?a=1" becomes
            // "H/p?a=1&t=" plus the stamp, and "H/p" becomes "H/p?t=" plus the stamp. NoHeadPost
            // passes false to leave it off.
            if (containStamp)
            {
                url = $"{url}{(url.Contains("?") ? "&" : "?")}t={DateTimeHelper.DateTimeToStamp(DateTime.Now)}";
            }
            return url;
        }
        /// <summary>
        /// Returns the raw reply body on a 2xx status. Otherwise it returns an empty string and
        /// sets exception, and any exception thrown inside the try is caught here instead of
        /// reaching the caller. Parsing is left to the GetResponse family.
        /// </summary>
        private string Post(ApiType apiType, string apiPath, object param, out Exception exception, string contentType = ContentType_Json)
        {
            // Cleared first because callers treat a null exception as the only sign of success.
            exception = null;
            // Declared outside the try so the catch block can print it; it stays empty if building
            // the URL itself threw.
            var url = string.Empty;
            try
            {
                url = CombineUrl(_baseParam.GetApiHost(apiType), apiPath);
                if (!_baseParam.UseWinInet)
                {
                    // A new client is taken from the factory for each request and disposed when
                    // the request ends.
                    using (var client = _factory.CreateClient())
                    {
                        // When this timeout expires, the blocking .Result below throws an
                        // AggregateException around the cancellation. FormatErrorMessage later
                        // turns its inner "task was canceled" text into the timeout message.
                        client.Timeout = _baseParam.ApiTimeOut;
                        using (var request = new HttpRequestMessage(HttpMethod.Post, url))
                        {
                            // Headers go on the request message, so they apply to this request
                            // only.
                            request.Headers.Add("ClientVersion", _baseParam.ClientVersion.ToString());
                            request.Headers.Add("ClientCode", _baseParam.ClientCode);
                            // The Authorization header is added only when a token is set;
                            // otherwise the request goes without one.
                            if (!string.IsNullOrEmpty(_baseParam.Token))
                            {
                                request.Headers.Add("Authorization", "Bearer " + _baseParam.Token);
                            }

                            // A null param sends a POST with no body and so no Content-Type.
                            if (param != null)
                            {
                                string paramStr = string.Empty;
                                if (contentType == ApiService.ContentType_Json)
                                {
                                    paramStr = JsonConvert.SerializeObject(param);
                                }
                                else
                                {
                                    paramStr = param.ToString();
                                }
                                request.Content = new StringContent(paramStr, Encoding.UTF8, contentType);
                            }

                            // Blocks on the async send, so any failure surfaces wrapped in an
                            // AggregateException and lands in the catch below.
                            using (var result = client.SendAsync(request).Result)
                            {
                                // 502 and 504 get their own messages before the general check. Any
                                // other non-2xx status gives "HttpError" plus the status name, for
                                // example "HttpError NotFound" for 404.
                                if (result.StatusCode == HttpStatusCode.BadGateway)
                                {
                                    exception = new Exception("网络异常 Http502 BadGateway");
                                    return string.Empty;
                                }
                                else if (result.StatusCode == HttpStatusCode.GatewayTimeout)
                                {
                                    exception = new Exception("请求超时 Http504 GatewayTimeout");
                                    return string.Empty;
                                }
                                if (!result.IsSuccessStatusCode)
                                {
                                    exception = new Exception($"HttpError {result.StatusCode}");
                                    return string.Empty;
                                }

                                // Returned unparsed; deserialization happens in the caller so each
                                // response type can be chosen there.
                                return result.Content.ReadAsStringAsync().Result;
                            }
                        }
                    }
                }
                else
                {
                    // The helper is built once and kept; the argument 20 is passed through as
                    // given.
                    if (winInetClass == null)
                    {
                        winInetClass = new WinInetClass(20);
                    }
                    // With no content object on this path, Content-Type is added as a plain header
                    // next to the client headers.
                    winInetClass.AddHead("ClientVersion", _baseParam.ClientVersion.ToString());
                    winInetClass.AddHead("ClientCode", _baseParam.ClientCode);
                    winInetClass.AddHead("Content-Type", contentType);
                    if (!string.IsNullOrEmpty(_baseParam.Token))
                    {
                        winInetClass.AddHead("Authorization", "Bearer " + _baseParam.Token);
                    }
                    var postdata = string.Empty;
                    if (param != null)
                    {
                        if (contentType == ApiService.ContentType_Json)
                        {
                            postdata = JsonConvert.SerializeObject(param);
                        }
                        else
                        {
                            postdata = param.ToString();
                        }
                    }

                    // Serialization follows the same rule as the HttpClient path, so both
                    // transports send identical bodies for the same param and contentType.
                    var result = winInetClass.PostHtml(url, postdata, false);
                    // A null result and an empty body are both reported as a failure, so a
                    // successful reply with an empty body also returns empty with exception set.
                    if (result == null || string.IsNullOrEmpty(result.Html))
                    {
                        exception = new Exception("winInet 请求异常");
                    }
                    else
                    {
                        return result.Html;
                    }
                }



            }
            catch (Exception ex)
            {
                // Stores the exception for the caller, prints the request details and the outer
                // and inner stack traces to the console in red, and then falls through to the
                // empty-string return.
                exception = ex;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("-------------------- 请求网络出错 --------------------");
                Console.WriteLine($"ApiType {apiType}");
                Console.WriteLine($"ApiPath {apiPath}");
                Console.WriteLine($"Url {url}");
                Console.WriteLine($"Content-Type {contentType}");
                Console.WriteLine($"Param {param}");
                Console.WriteLine($"StackTrace {ex.StackTrace}");
                Console.WriteLine($"ErrorMessage {ex.Message}");
                Console.WriteLine($"Inner StackTrace {(ex.InnerException == null ? string.Empty : ex.InnerException.StackTrace)}");
                Console.WriteLine($"Inner ErrorMessage {(ex.InnerException == null ? string.Empty : ex.InnerException.Message)}");
                Console.WriteLine($"Exception Type {ex.GetType()}");
                Console.ResetColor();
            }
            // Reached after a caught exception or a failed WinInet call; in both cases exception
            // is already set.
            return string.Empty;
        }
        /// <summary>
        /// Unlike Post, param never becomes a body: its ToString() is used as the query string, so
        /// a caller passes text such as "a=1&amp;b=2". The timestamp is appended after it.
        /// </summary>
        private string Get(ApiType apiType, string apiPath, object param, out Exception exception)
        {
            exception = null;
            var url = string.Empty;

            try
            {
                url = CombineUrl(_baseParam.GetApiHost(apiType), apiPath, param == null ? string.Empty : param.ToString());
                if (!_baseParam.UseWinInet)
                {
                    using (var client = _factory.CreateClient())
                    {
                        client.Timeout = _baseParam.ApiTimeOut;
                        // Here the headers are set on the fresh client's DefaultRequestHeaders
                        // instead of on a request message; the client is disposed after this
                        // single call.
                        client.DefaultRequestHeaders.Add("ClientVersion", _baseParam.ClientVersion.ToString());
                        client.DefaultRequestHeaders.Add("ClientCode", _baseParam.ClientCode);
                        if (!string.IsNullOrEmpty(_baseParam.Token))
                        {
                            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + _baseParam.Token);
                        }
                        using (var result = client.GetAsync(url).Result)
                        {
                            // Status handling matches Post: 502 and 504 get specific messages and
                            // any other non-2xx status gives "HttpError" plus the status name.
                            if (result.StatusCode == HttpStatusCode.BadGateway)
                            {
                                exception = new Exception("网络异常 Http502 BadGateway");
                                return string.Empty;
                            }
                            else if (result.StatusCode == HttpStatusCode.GatewayTimeout)
                            {
                                exception = new Exception("请求超时 Http504 GatewayTimeout");
                                return string.Empty;
                            }
                            if (!result.IsSuccessStatusCode)
                            {
                                exception = new Exception($"HttpError {result.StatusCode}");
                                return string.Empty;
                            }

                            return result.Content.ReadAsStringAsync().Result;
                        }
                    }
                }
                else
                {
                    if (winInetClass == null)
                    {
                        winInetClass = new WinInetClass(20);
                    }
                    winInetClass.AddHead("ClientVersion", _baseParam.ClientVersion.ToString());
                    winInetClass.AddHead("ClientCode", _baseParam.ClientCode);
                    if (!string.IsNullOrEmpty(_baseParam.Token))
                    {
                        winInetClass.AddHead("Authorization", "Bearer " + _baseParam.Token);
                    }
                    // Reuses the shared WinInet helper; no Content-Type is added because a GET
                    // carries no body.
                    var result = winInetClass.GetHtml(url, false);
                    // As in Post, an empty body counts as a failure even when the server answered.
                    if (result == null || string.IsNullOrEmpty(result.Html))
                    {
                        exception = new Exception("winInet 请求异常");
                    }
                    else
                    {
                        return result.Html;
                    }

                }
            }
            catch (Exception ex)
            {
                exception = ex;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("-------------------- 请求网络出错 --------------------");
                Console.WriteLine($"ApiType {apiType}");
                Console.WriteLine($"ApiPath {apiPath}");
                Console.WriteLine($"Url {url}");
                Console.WriteLine($"Param {param}");
                Console.WriteLine($"StackTrace {ex.StackTrace}");
                Console.WriteLine($"ErrorMessage {ex.Message}");
                Console.WriteLine($"Inner StackTrace {(ex.InnerException == null ? string.Empty : ex.InnerException.StackTrace)}");
                Console.WriteLine($"Inner ErrorMessage {(ex.InnerException == null ? string.Empty : ex.InnerException.Message)}");
                Console.WriteLine($"Exception Type {ex.GetType()}");
                Console.ResetColor();
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取普通返回数据
        /// </summary>
        /// <param name="apiPath">srv路径</param>
        /// <param name="param">参数</param>
        /// <param name="httpMethod">请求方式</param>
        /// <param name="contentType"></param>
        /// <returns></returns>
        public ApiResponse GetResponse(ApiType apiType, string apiPath, object param, HttpMethod httpMethod, string contentType = ContentType_Json)
        {
            // Any httpMethod other than Post or Get leaves result empty and exception null, so it
            // goes straight to deserializing an empty string.
            ApiResponse response;

            Exception exception = null;
            string result = string.Empty;
            // HttpMethod's == compares the method itself, so a separately constructed POST method
            // also takes this branch.
            if (httpMethod == HttpMethod.Post)
            {
                result = Post(apiType, apiPath, param, out exception, contentType);
            }
            else if (httpMethod == HttpMethod.Get)
            {
                result = Get(apiType, apiPath, param, out exception);
            }
            // Transport failures never reach the parser; they become a failed response holding the
            // exception and a user-facing message.
            if (exception != null)
            {
                response = new ApiResponse
                {
                    Success = false,
                    Exception = exception,
                    Msg = FormatErrorMessage(exception)
                };
            }
            else
            {
                try
                {
                    // On success, Success and the other fields come from the server's JSON;
                    // members the reply lacks keep their default values.
                    response = JsonConvert.DeserializeObject<ApiResponse>(result);
                }
                catch (Exception deEx)
                {
                    // A body that is not valid JSON for this type becomes a failed response as
                    // well. Unlike transport errors, it is logged together with the raw body so
                    // the bad reply can be inspected.
                    response = new ApiResponse
                    {
                        Success = false,
                        Exception = deEx,
                        Msg = FormatErrorMessage(deEx)
                    };
                    var sw = new StringBuilder();
                    sw.AppendLine("GetResponse");
                    sw.AppendLine($"ApiType {apiType}");
                    sw.AppendLine($"ApiPath {apiPath}");
                    sw.AppendLine($"HttpMethod {httpMethod}");
                    sw.AppendLine($"Content-Type {contentType}");
                    sw.AppendLine($"Param {param}");
                    sw.AppendLine($"Result {result}");
                    logger.Error(deEx, sw.ToString());
                }
            }
            return response;
        }

        public ApiResponse<T> GetResponse<T>(ApiType apiType, string apiPath, object param, HttpMethod httpMethod, string contentType = ContentType_Json) where T : class
        {
            // Same flow as GetResponse; only the deserialized type differs, carrying a payload of
            // type T.
            ApiResponse<T> response;

            Exception exception = null;
            string result = string.Empty;
            if (httpMethod == HttpMethod.Post)
            {
                result = Post(apiType, apiPath, param, out exception, contentType);
            }
            else if (httpMethod == HttpMethod.Get)
            {
                result = Get(apiType, apiPath, param, out exception);
            }
            if (exception != null)
            {
                response = new ApiResponse<T>
                {
                    Success = false,
                    Exception = exception,
                    Msg = FormatErrorMessage(exception)
                };
            }
            else
            {
                try
                {
                    // If the JSON payload does not fit T, the resulting exception is handled by
                    // the catch below like any other parse failure.
                    response = JsonConvert.DeserializeObject<ApiResponse<T>>(result);
                }
                catch (Exception deEx)
                {
                    response = new ApiResponse<T>
                    {
                        Success = false,
                        Exception = deEx,
                        Msg = FormatErrorMessage(deEx)
                    };
                    var sw = new StringBuilder();
                    sw.AppendLine("GetResponse<T>");
                    sw.AppendLine($"ApiType {apiType}");
                    sw.AppendLine($"ApiPath {apiPath}");
                    sw.AppendLine($"HttpMethod {httpMethod}");
                    sw.AppendLine($"Content-Type {contentType}");
                    sw.AppendLine($"Param {param}");
                    sw.AppendLine($"Result {result}");
                    logger.Error(deEx, sw.ToString());
                }
            }
            return response;
        }
        /// <summary>
        /// 获取普通返回数据
        /// </summary>
        /// <param name="apiPath">srv路径</param>
        /// <param name="param">参数</param>
        /// <param name="httpMethod">请求方式</param>
        /// <returns></returns>
        public IntApiResponse GetIntResponse(ApiType apiType, string apiPath, object param, HttpMethod httpMethod, string contentType = ContentType_Json)
        {
            // Same flow as GetResponse, deserializing into IntApiResponse.
            IntApiResponse response;

            Exception exception = null;
            string result = string.Empty;
            if (httpMethod == HttpMethod.Post)
            {
                result = Post(apiType, apiPath, param, out exception, contentType);
            }
            else if (httpMethod == HttpMethod.Get)
            {
                result = Get(apiType, apiPath, param, out exception);
            }
            if (exception != null)
            {
                response = new IntApiResponse
                {
                    Success = false,
                    Exception = exception,
                    Msg = FormatErrorMessage(exception)
                };
            }
            else
            {
                try
                {
                    response = JsonConvert.DeserializeObject<IntApiResponse>(result);
                }
                catch (Exception deEx)
                {
                    response = new IntApiResponse
                    {
                        Success = false,
                        Exception = deEx,
                        Msg = FormatErrorMessage(deEx)
                    };
                    var sw = new StringBuilder();
                    sw.AppendLine("GetIntResponse");
                    sw.AppendLine($"ApiType {apiType}");
                    sw.AppendLine($"ApiPath {apiPath}");
                    sw.AppendLine($"HttpMethod {httpMethod}");
                    sw.AppendLine($"Content-Type {contentType}");
                    sw.AppendLine($"Param {param}");
                    sw.AppendLine($"Result {result}");
                    logger.Error(deEx, sw.ToString());
                }
            }
            return response;
        }
        /// <summary>
        /// 获取bool类型返回
        /// </summary>
        /// <param name="apiPath">srv路径</param>
        /// <param name="param">参数</param>
        /// <param name="httpMethod">请求方式</param>
        /// <returns></returns>
        public BoolApiResponse GetBoolResponse(ApiType apiType, string apiPath, object param, HttpMethod httpMethod, string contentType = ContentType_Json)
        {
            // Same flow as GetResponse, deserializing into BoolApiResponse.
            BoolApiResponse response;

            Exception exception = null;

            string result = string.Empty;
            if (httpMethod == HttpMethod.Post)
            {
                result = Post(apiType, apiPath, param, out exception, contentType);
            }
            else if (httpMethod == HttpMethod.Get)
            {
                result = Get(apiType, apiPath, param, out exception);
            }
            if (exception != null)
            {
                response = new BoolApiResponse
                {
                    Success = false,
                    Exception = exception,
                    Msg = FormatErrorMessage(exception)
                };
            }
            else
            {
                try
                {
                    response = JsonConvert.DeserializeObject<BoolApiResponse>(result);
                }
                catch (Exception deEx)
                {
                    response = new BoolApiResponse
                    {
                        Success = false,
                        Exception = deEx,
                        Msg = FormatErrorMessage(deEx)
                    };
                    var sw = new StringBuilder();
                    sw.AppendLine("GetBoolResponse");
                    sw.AppendLine($"ApiType {apiType}");
                    sw.AppendLine($"ApiPath {apiPath}");
                    sw.AppendLine($"HttpMethod {httpMethod}");
                    sw.AppendLine($"Content-Type {contentType}");
                    sw.AppendLine($"Param {param}");
                    sw.AppendLine($"Result {result}");
                    logger.Error(deEx, sw.ToString());
                }
            }
            return response;
        }

        #region nim history
        private string NoHeadPost(ApiType apiType, string apiPath, object param, out Exception exception, string contentType = ContentType_Json)
        {
            // Sends the signed headers instead of the client version, code and token headers. It
            // never checks the status code, so any reply body, error pages included, is returned
            // for parsing.
            exception = null;
            try
            {
                // Thirty-two lowercase hex characters, a new value on every call; it also feeds
                // the checksum.
                string Nonce = Guid.NewGuid().ToString().Replace("-", "").ToLower();

                // Seconds since the Unix epoch, so one minute past 1970-01-01 UTC gives "60". The
                // signed service compares this against its own clock.
                string CurTime = ((DateTime.UtcNow.Ticks - DateTime.UnixEpoch.Ticks) / TimeSpan.TicksPerSecond).ToString();

                // The timestamp query is left off here.
                var url = CombineUrl(_baseParam.GetApiHost(apiType), apiPath, string.Empty, false);

                // Prints the target URL to the console in yellow before each request.
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine(url);
                Console.ResetColor();
                using (var client = _factory.CreateClient())
                {
                    client.Timeout = _baseParam.ApiTimeOut;
                    using (var request = new HttpRequestMessage(HttpMethod.Post, url))
                    {
                        request.Headers.Add("AppKey", NIMAPPKEY);
                        request.Headers.Add("Nonce", Nonce);
                        request.Headers.Add("CurTime", CurTime);
                        // The checksum covers the secret, this nonce and this time, so the three
                        // headers must be sent together and unchanged.
                        request.Headers.Add("CheckSum", getCheckSum(APPSECRET, Nonce, CurTime));
                        // This adds a header literally named ContentType. The body's actual
                        // Content-Type comes from the contentType argument given to StringContent
                        // below.
                        request.Headers.Add("ContentType", ApiService.ContentType_Form);
                        if (param != null)
                        {
                            string paramStr = string.Empty;
                            if (contentType == ApiService.ContentType_Json)
                            {
                                paramStr = JsonConvert.SerializeObject(param);
                            }
                            else
                            {
                                paramStr = param.ToString();
                            }
                            request.Content = new StringContent(paramStr, Encoding.UTF8, contentType);
                        }

                        // Returned whatever the status code is, unlike Post.
                        using (var result = client.SendAsync(request).Result)
                            return result.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (AggregateException ax)
            {
                // The check is made on the AggregateException's own message text. When the text
                // lacks the phrase, the aggregate is stored unchanged; all catch branches end at
                // the empty-string return.
                if (ax.Message.ToLower().Contains("task was canceled"))
                {
                    exception = new Exception("request was time out");
                }
                else
                {
                    exception = ax;
                }
            }
            catch (WebException ex)
            {
                exception = ex;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            return string.Empty;
        }
        //get请求没有头在写一遍 以便部分接口重写
        private string NoHeadGet(ApiType apiType, string apiPath, object param, out Exception exception)
        {
            // Sends no headers at all and does not check the status. param becomes the query
            // string, and a timestamp is appended because containStamp keeps its default.
            exception = null;

            try
            {
                var url = CombineUrl(_baseParam.GetApiHost(apiType), apiPath, param == null ? string.Empty : param.ToString());
                using (var client = _factory.CreateClient())
                {
                    client.Timeout = _baseParam.ApiTimeOut;

                    // Any reply body is returned for parsing, error statuses included.
                    using (var result = client.GetAsync(url).Result)
                        return result.Content.ReadAsStringAsync().Result;
                }
            }
            catch (AggregateException ax)
            {
                if (ax.Message.ToLower().Contains("task was canceled"))
                {
                    exception = new Exception("request was time out");
                }
                else
                {
                    exception = ax;
                }
            }
            catch (WebException ex)
            {
                exception = ex;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取普通返回数据
        /// </summary>
        /// <param name="apiPath">srv路径</param>
        /// <param name="param">参数</param>
        /// <param name="httpMethod">请求方式</param>
        /// <param name="contentType"></param>
        /// <returns></returns>
        public Api_NimHistory GetNIMResponse(ApiType apiType, string apiPath, object param, HttpMethod httpMethod, string contentType = ContentType_Json)
        {
            // Post goes through NoHeadPost and Get through NoHeadGet, so these calls carry the
            // signed headers or none at all, never the client headers.
            Api_NimHistory response;

            Exception exception = null;
            string result = string.Empty;
            if (httpMethod == HttpMethod.Post)
            {
                result = NoHeadPost(apiType, apiPath, param, out exception, contentType);
            }
            else if (httpMethod == HttpMethod.Get)
            {
                result = NoHeadGet(apiType, apiPath, param, out exception);
            }
            if (exception != null)
            {
                // Every failure, whether network or parse, is logged and yields an empty
                // Api_NimHistory whose Code stays 0.
                logger.Error(exception, $"GetNIMResponse {apiPath}");
                response = new Api_NimHistory();
            }
            else
            {
                try
                {
                    // A null or empty result can give a null response here instead of an empty
                    // object, so callers may need to check for null.
                    response = JsonConvert.DeserializeObject<Api_NimHistory>(result);
                }
                catch (Exception deEx)
                {
                    logger.Error(deEx, $"GetNIMResponse {apiPath} Result {result}");
                    response = new Api_NimHistory();
                }
            }
            return response;
        }
        #endregion

        #region private methods
        /// <summary>
        /// SHA1加密
        /// </summary>
        /// <param name="appSecret"></param>
        /// <param name="nonce"></param>
        /// <param name="curTime"></param>
        /// <returns></returns>
        private string getCheckSum(string appSecret, string nonce, string curTime)
        {
            // The secret, nonce and curTime are concatenated in that order before hashing;
            // changing the order or the encoding changes the checksum.
            byte[] bytes = Encoding.Default.GetBytes(appSecret + nonce + curTime);

            byte[] result;
            using (System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider())
                result = sha1.ComputeHash(bytes);

            // Each hash byte becomes two lowercase hex characters, so the 20-byte SHA1 result
            // gives a 40-character string.
            char[] lookup = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
            int i = result.Length;
            StringBuilder sb = new StringBuilder(i * 2);
            for (int index = 0; index < i; index++)
            {
                // The high nibble comes first: byte 0xA7 gives (0xA7 >> 4) & 0xf = 10, which is
                // 'a', and 0xA7 & 0xf = 7, which is '7', producing "a7".
                sb.Append(lookup[(result[index] >> 4) & 0xf]);
                sb.Append(lookup[result[index] & 0xf]);
            }
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// Looks one level down, at the inner exception when there is one, because blocking .Result
        /// wraps the real cause in an AggregateException. For example, an aggregate around "A task
        /// was canceled." is matched by its inner text and returns the timeout message.
        /// </summary>
        private string FormatErrorMessage(Exception exception)
        {
            var cause = exception.InnerException ?? exception;
            var errInfo = cause.Message;

            // Matches the localized system texts for an unreachable network, an unknown host and
            // an actively refused connection, and maps them to short messages for the user.
            if (errInfo.Contains("向一个无法连接的网络尝试了一个套接字操作"))
            {
                return "网络异常,请检查网络连接";
            }
            else if (errInfo.Contains("不知道这样的主机"))
            {
                return "DNS服务解析失败";
            }
            else if (errInfo.Contains("由于目标计算机积极拒绝"))
            {
                return "服务器异常";
            }
            else
            {
                // Lowercased only for the English checks, so differences in case still match; the
                // localized checks above use the original text.
                var err = errInfo.ToLower();
                if (err.Contains("an error occurred while sending the request"))
                {
                    return "网络异常,请检查网络连接";
                }
                else if (err.Contains("task was canceled"))
                {
                    return "请求超时";
                }
                else
                {
                    // Any other cause is shown with its message unchanged.
                    return errInfo;
                }
            }
        }
    }
}
