namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// The file is GroupSimpleInfo.cs, but the type is GroupDtoModel. GroupChatModel.Convert maps
    /// it field by field.
    /// </summary>
    public class GroupDtoModel
    {
        /// <summary>
        /// 聊天室Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 群名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 群简介
        /// </summary>
        public string Introduce { get; set; }
        /// <summary>
        /// 群公告
        /// </summary>
        public string Notice { get; set; }
        /// <summary>
        /// IM群id
        /// </summary>
        public string NIMId { get; set; }
        /// <summary>
        /// 群号
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// 群成员数
        /// </summary>
        public int MemberCount { get; set; }
        /// <summary>
        /// 免打扰
        /// </summary>
        public bool NoDisturb { get; set; }
        /// <summary>
        /// 是否群内禁言
        /// </summary>
        public bool GroupForbidWords { get; set; }
    }
}
