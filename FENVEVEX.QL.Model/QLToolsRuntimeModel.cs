/*
 * A node of a file tree built at runtime: it has a name and a size, and IsDir marks folders whose
 * entries sit in SonFiles.
 */
using System.Collections.Generic;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 运行时构建树结构文件数据model
    /// </summary>
    public class QLToolsRuntimeModel
    {
        public string Name { get; set; }

        public long Size { get; set; }

        public bool IsDir { get; set; }

        public List<QLToolsRuntimeModel> SonFiles { get; set; }
    }
}
