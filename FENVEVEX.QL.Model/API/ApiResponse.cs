/*
 * Response envelopes for service calls: a success flag, a message and a client-side exception. A
 * generic form adds typed Data, and IntApiResponse and BoolApiResponse close it over int and bool.
 */
using System;

namespace FENVEVEX.QL.Model.API
{
    /// <summary>
    /// 接口返回
    /// </summary>
    public class ApiResponse
    {
        public bool Success { get; set; }

        public string Msg { get; set; }

        /// <summary>
        /// 请求或解析时的异常, 不来自服务器
        /// </summary>
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// 带数据的接口返回
    /// </summary>
    public class ApiResponse<T> : ApiResponse
    {
        public T Data { get; set; }
    }

    public class IntApiResponse : ApiResponse<int>
    {
    }

    public class BoolApiResponse : ApiResponse<bool>
    {
    }
}
