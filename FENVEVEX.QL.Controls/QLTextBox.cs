using System.Windows;
using System.Windows.Controls;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 水印文本的位置
    /// </summary>
    public enum WaterRemarkState
    {
        Normal,
        Top
    }

    /// <summary>
    /// 带水印的文本框; as a password box it shows mask characters and keeps the typed text in
    /// PasswordStr
    /// </summary>
    [StyleTypedProperty(Property = "Style", StyleTargetType = typeof(QLTextBox))]
    public class QLTextBox : TextBox
    {
        private const char PasswordChar = '●';
        private bool masking;

        /// <summary>
        /// 水印文本
        /// </summary>
        public static readonly DependencyProperty WaterRemarkProperty = DependencyProperty.Register("WaterRemark", typeof(string), typeof(QLTextBox), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 水印文本
        /// </summary>
        public string WaterRemark
        {
            get { return (string)GetValue(WaterRemarkProperty); }
            set { SetValue(WaterRemarkProperty, value); }
        }

        /// <summary>
        /// 是否是密码框
        /// </summary>
        public bool IsPasswordBox
        {
            get { return isPasswordBox; }
            set
            {
                // Text already in the box becomes the password and is masked like typed text.
                if (value && !isPasswordBox)
                {
                    PasswordStr = Text;
                    ShowMask();
                }
                isPasswordBox = value;
            }
        }
        private bool isPasswordBox;

        /// <summary>
        /// 密码框中输入的密码
        /// </summary>
        public string PasswordStr { get; private set; } = string.Empty;

        static QLTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QLTextBox), new FrameworkPropertyMetadata(typeof(QLTextBox)));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (IsPasswordBox && !masking)
            {
                // Each change is applied to the kept password at the same offset, then the shown
                // text is replaced by as many mask characters.
                foreach (var change in e.Changes)
                {
                    PasswordStr = PasswordStr.Remove(change.Offset, change.RemovedLength).Insert(change.Offset, Text.Substring(change.Offset, change.AddedLength));
                }
                int caret = CaretIndex;
                ShowMask();
                CaretIndex = caret;
            }
            base.OnTextChanged(e);
        }

        private void ShowMask()
        {
            masking = true;
            Text = new string(PasswordChar, PasswordStr.Length);
            masking = false;
        }
    }
}
