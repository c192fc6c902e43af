// Stand-in for the WinInet wrapper library that ApiService uses when BasicParam.UseWinInet is set.
// No registry serves it; this replacement sends the same requests through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace WinInetHelper
{
    /// <summary>
    /// 请求结果
    /// </summary>
    public class ResponseModel
    {
        /// <summary>
        /// 返回的文本, 请求失败时为空
        /// </summary>
        public string Html { get; set; }
    }

    /// <summary>
    /// Sends GET and POST requests with the headers added through AddHead.
    /// </summary>
    public class WinInetClass
    {
        private readonly TimeSpan timeout;
        private readonly Dictionary<string, string> heads = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <param name="timeout">超时(秒)</param>
        public WinInetClass(int timeout)
        {
            this.timeout = TimeSpan.FromSeconds(timeout);
        }

        /// <summary>
        /// 添加请求头, 同名的头替换旧值
        /// </summary>
        public void AddHead(string name, string value)
        {
            heads[name] = value;
        }

        public ResponseModel GetHtml(string url, bool autoRedirect)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, url), autoRedirect);
        }

        public ResponseModel PostHtml(string url, string postData, bool autoRedirect)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            heads.TryGetValue("Content-Type", out string contentType);
            request.Content = new StringContent(postData ?? string.Empty, Encoding.UTF8, string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType);
            return Send(request, autoRedirect);
        }

        private ResponseModel Send(HttpRequestMessage request, bool autoRedirect)
        {
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = autoRedirect }) { Timeout = timeout })
                using (request)
                {
                    foreach (var head in heads)
                    {
                        if (!head.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Headers.TryAddWithoutValidation(head.Key, head.Value);
                        }
                    }
                    using (var response = client.SendAsync(request).Result)
                    {
                        return new ResponseModel { Html = response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : string.Empty };
                    }
                }
            }
            catch (Exception)
            {
                return new ResponseModel { Html = string.Empty };
            }
        }
    }
}
