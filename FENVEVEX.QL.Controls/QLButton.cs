using System.Windows.Controls;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class QLButton : Button
    {
    }
}
