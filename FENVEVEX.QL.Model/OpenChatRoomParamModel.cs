namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 打开聊天室参数实体
    /// </summary>
    public class OpenChatRoomParamModel
    {
        /// <summary>
        /// 打开方式
        /// </summary>
        public Enums.OpenChatRoomType OpenType { get; set; }

        /// <summary>
        /// 打开的聊天室id
        /// </summary>
        public string ChatRoomId { get; set; }

        /// <summary>
        /// 已获取的聊天室实体信息
        /// </summary>
        public ChatRoom OpenChatRoom { get; set; }

        /// <summary>
        /// 课程预告id标记
        /// </summary>
        public string CourseTrailerId { get; set; }

    }
}
