using System.Reflection;
using System.Windows;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 窗口基类
    /// </summary>
    public class QLWindow : Window
    {
        private static readonly FieldInfo showingAsDialog = typeof(Window).GetField("_showingAsDialog", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// 是否以ShowDialog模态显示; only then may DialogResult be set
        /// </summary>
        public bool IsModal()
        {
            return (bool)showingAsDialog.GetValue(this);
        }
    }
}
