/*
 * Two plain property bags with no behavior of their own: ToolBoxModel carries one tool of the
 * toolbox reply, with text fields, int codes and counts, and double prices and version, and
 * ToolsCats carries a category's id, code and name.
 */
namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 工具箱接口返回的工具
    /// </summary>
    public class ToolBoxModel
    {
        public string Id { get; set; }
        public string ToolName { get; set; }
        public string ToolUrl { get; set; }
        public string ToolHeadUrl { get; set; }
        public int ToolType { get; set; }
        public double ToolPrice { get; set; }
        public string ToolDesc { get; set; }
        public int ToolSource { get; set; }
        public int ToolPlatform { get; set; }
        public string ToolCat { get; set; }
        public double PreferentialPrice { get; set; }
        /// <summary>
        /// A double, so 1.10 and 1.1 are one value, and a version with two dots such as 1.2.3
        /// cannot be held.
        /// </summary>
        public double ToolVer { get; set; }
        public int ToolOpenCount { get; set; }
        public string ToolVideo { get; set; }
        public string ToolDetails { get; set; }
        public int ToolTop { get; set; }
        public int DownloadNumber { get; set; }
        public string ToolsCode { get; set; }
    }

    /// <summary>
    /// 工具/资源类型
    /// </summary>
    public class ToolsCats
    {
        public string Id { get; set; }
        public string CatCode { get; set; }
        public string CatName { get; set; }
    }
}
