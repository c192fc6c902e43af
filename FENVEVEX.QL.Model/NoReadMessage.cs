/*
 * One unread message with content, an optional send time and a numeric type. ConvertToLocal copies
 * Msg, Date and MsgType from the API record, and ConsultationQueue shows type 1 as an image
 * placeholder.
 */
using System;

namespace FENVEVEX.QL.Model
{
    public class NoReadMessage
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 消息时间
        /// </summary>
        public DateTime? SendTime { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        public int MessageType { get; set; }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="apiModel"></param>
        /// <returns></returns>
        public static NoReadMessage ConvertToLocal(API.Api_NoReadMessage apiModel)
        {
            return new NoReadMessage
            {
                Content = apiModel.Msg,
                SendTime = apiModel.Date,
                MessageType = apiModel.MsgType
            };
        }
    }
}
