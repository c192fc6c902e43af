namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// The single-letter names keep the serialized payload short. Renaming a property changes the
    /// JSON keys that the receivers read.
    /// </summary>
    public class GroupNoticeSendModel
    {
        /// <summary>
        /// 内容
        /// </summary>
        public string C { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string H { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public string T { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string N { get; set; }
    }
}
