/*
 * Carries the client's connection settings: the host address for each service, the request
 * timeout, client version, login token and polling interval. Every host except UpgradeApiHost is
 * assigned only in the constructor. GetApiHost lets callers pick a host by ApiType instead of
 * naming the property.
 */
using FENVEVEX.QL.Common;
using System;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 基本参数类
    /// </summary>
    public class BasicParam
    {
        /// <summary>
        /// 用户API服务器地址
        /// </summary>
        public string UserApiHost { get; private set; }
        /// <summary>
        /// 聊天室API服务器地址
        /// </summary>
        public string ChatRoomApiHost { get; private set; }
        /// <summary>
        /// IM服务URL地址
        /// </summary>
        public string ImApiHost { get; private set; }
        /// <summary>
        /// 通用API服务器地址
        /// </summary>
        public string CommonApiHost { get; private set; }
        /// <summary>
        /// 点播链接地址
        /// </summary>
        public string OnDemand { get; private set; }
        /// <summary>
        /// 云信接口链接地址
        /// </summary>
        public string NIMApiHost { get; private set; }
        /// <summary>
        /// 升级链接地址
        /// </summary>
        public string UpgradeApiHost { get; set; }

        /// <summary>
        /// 客户端代码
        /// </summary>
        public readonly string ClientCode = "QL2";

        /// <summary>
        /// 请求超时时间
        /// </summary>
        public TimeSpan ApiTimeOut { get; set; }
        /// <summary>
        /// 客户端版本号
        /// </summary>
        public Version ClientVersion { get; private set; }

        /// <summary>
        /// 用户认证的凭证 注销成功，该属性可以克隆
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 免代理
        /// </summary>
        public bool UseWinInet { get; set; }

        /// <summary>
        /// 咨询队列轮询时间(ms)
        /// </summary>
        public int ConsulationQueueRefresh { get; set; }

        /// <summary>
        /// apiTimeOut is in milliseconds, and consulationQueueRefresh is stored as given, so a zero
        /// refresh interval stays zero.
        /// </summary>
        public BasicParam(string userApiHost,string chatRoomApiHost,string imApiHost,string commonApiHost,
            string onDemandHost,string nimApiHost,string upgradeApiHost,int apiTimeOut,Version clientVersion,int consulationQueueRefresh)
        {
            // Zero means unset and becomes 20000, so the timeout defaults to 20 seconds; any other
            // value is kept.
            apiTimeOut = apiTimeOut == 0 ? 20000 : apiTimeOut;
            UserApiHost = userApiHost;
            ChatRoomApiHost = chatRoomApiHost;
            ImApiHost = imApiHost;
            CommonApiHost = commonApiHost;
            OnDemand = onDemandHost;
            // The value goes into the milliseconds slot, e.g. 1500 gives a TimeSpan of 1.5
            // seconds.
            ApiTimeOut = new TimeSpan(0,0,0,0, apiTimeOut);
            ClientVersion = clientVersion;
            NIMApiHost = nimApiHost;
            UpgradeApiHost = upgradeApiHost;
            ConsulationQueueRefresh = consulationQueueRefresh;
        }

        /// <summary>
        /// 获取Api主机地址
        /// </summary>
        /// <param name="apiType"></param>
        /// <returns></returns>
        public string GetApiHost(Enums.ApiType apiType)
        {
            // Each named ApiType returns its own host; CommonApiHost and any other value fall to
            // the default branch and return CommonApiHost.
            switch (apiType)
            {
                case Enums.ApiType.UserApiHost:
                    return UserApiHost;
                case Enums.ApiType.ChatRoomApiHost:
                    return ChatRoomApiHost;
                case Enums.ApiType.ImApiHost:
                    return ImApiHost;
                case Enums.ApiType.OnDemand:
                    return OnDemand;
                case Enums.ApiType.NIMApiHost:
                    return NIMApiHost;
                case Enums.ApiType.UpgradeApiHost:
                    // Because UpgradeApiHost has a public setter, this returns whatever was last
                    // assigned, not necessarily the constructor value.
                    return UpgradeApiHost;
                default:
                    return CommonApiHost;
            }
        }
    }
}
