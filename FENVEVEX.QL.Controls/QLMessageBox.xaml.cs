/*
 * Builds a reusable WPF popup that either shows a message with OK/Cancel buttons or collects a
 * line or block of typed text. Each static helper creates a fresh window, switches the read-only
 * text block or the input box on, and then shows it. Only Show is non-modal; every other helper
 * blocks in ShowDialog until the window closes. OK, Enter and Cancel all end in Close. Cancel and
 * any close without a true DialogResult clear the typed text, so the text helpers then read back
 * an empty Text.
 */
using System;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 消息提示框 / 输入框
    /// </summary>
    public partial class QLMessageBox : QLWindow
    {
      

        public QLMessageBox():base()
        {

            // The named parts used below (tbl_content, txt_content, btn_ok, btn_cancel) come from
            // the XAML and exist only after this call.
            this.InitializeComponent();
        }

        
        /// <summary>
        /// 显示 消息内容
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="content">消息内容</param>
        public static void Show(string title, string content,int? hideTime=5000)
        {
            // Each call gets its own window instance, so no state is shared between popups.
            QLMessageBox window = new QLMessageBox { Title = title };
            window.tbl_content.Text = content;
            // The Cancel button is hidden because a non-modal window has no dialog result for
            // Cancel to report.
            window.btn_cancel.Visibility = Visibility.Hidden;
            // Show returns at once and the caller gets no result; the window closes later through
            // OK or Enter.
            window.Show();
        }

        /// <summary>
        /// 显示 消息内容
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="noCancel"></param>
        /// <returns></returns>
        public static bool? ShowDialog(string title, string content, bool noCancel = false, int? hideTime=5000)
        {
            QLMessageBox window = new QLMessageBox { Title = title };
            window.tbl_content.Text = content;

            if (noCancel)
            {
                window.btn_cancel.Visibility = Visibility.Hidden;
            }

            // Returns true from OK or Enter, false from Cancel, and false when the window is
            // closed any other way, since WPF reports a closed modal window with no DialogResult
            // set as false.
            return window.ShowDialog();
        }


        /// <summary>
        /// 显示 消息内容
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="noCancel"></param>
        /// <returns></returns>
        public static bool? ShowDialog(string title, string content, string btnOK, string btnCancel = "取消", bool noCancel = false)
        {
            QLMessageBox window = new QLMessageBox { Title = title };

            window.tbl_content.Text = content;
            if (noCancel)
            {
                window.btn_cancel.Visibility = Visibility.Hidden;
            }

            // Button captions are replaced only here; the other helpers keep the captions set in
            // the XAML.
            window.btn_ok.Content = btnOK;
            window.btn_cancel.Content = btnCancel;

            return window.ShowDialog();

        }
        /// <summary>
        /// 显示编辑 并且获取消息内容
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="waterRemark">输入框的提示信息</param>
        /// <param name="isPwd">是否是密码 密码框</param>
        /// <returns>输入框的内容</returns>
        public static string ShowDialogText(string title, String waterRemark, bool isPwd = false, int maxLength = 15)
        {
            QLMessageBox window = new QLMessageBox { Title = title };


            // Hiding the message block and showing the input box turns the window into an input
            // prompt, which later lets OnClosing know to clear the input.
            window.tbl_content.Visibility = System.Windows.Visibility.Hidden;
            window.txt_content.Visibility = System.Windows.Visibility.Visible;
            window.txt_content.WaterRemark = waterRemark;
          
            window.txt_content.IsPasswordBox = isPwd;
            window.txt_content.MaxLength = maxLength;

            // The dialog result is dropped here, so a cancelled prompt can only be told apart by
            // its cleared text.
            window.ShowDialog();

            // Password mode reads PasswordStr instead of Text, and OnClosing and Cancel clear only
            // Text.
            if (window.txt_content.IsPasswordBox == false)
            {
                return window.txt_content.Text;
            }
            else
            {
                return window.txt_content.PasswordStr;
            }
        }

        /// <summary>
        /// 显示编辑 并且获取消息内容
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="waterRemark">输入框的提示信息</param>
        /// <param name="content">填充的内容</param>
        /// <param name="isPwd">是否是密码 密码框</param>
        /// <returns>输入框的内容</returns>
        public static string ShowDialogText(string title, string waterRemark,string content,out bool? dialogResult, bool isPwd = false, int maxLength = 15)
        {
            QLMessageBox window = new QLMessageBox { Title = title };


            window.tbl_content.Visibility = System.Windows.Visibility.Hidden;
            window.txt_content.Visibility = System.Windows.Visibility.Visible;
            window.txt_content.WaterRemark = waterRemark;
            window.txt_content.Text = content;
            window.txt_content.IsPasswordBox = isPwd;
            window.txt_content.MaxLength = maxLength;


            // The out value lets callers tell OK (true) from a cancel or close (false), even if OK
            // was pressed with an empty box.
            dialogResult= window.ShowDialog();

            if (window.txt_content.IsPasswordBox == false)
            {
                return window.txt_content.Text;
            }
            else
            {
                return window.txt_content.PasswordStr;
            }
        }
        /// <summary>
        /// 显示编辑 并且获取消息内容
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="waterRemark">输入框的提示信息</param>
        /// <param name="content">填充的内容</param>
        /// <returns>输入框的内容</returns>
        public static string ShowDialogAreaText(string title, String waterRemark, string content,  int maxLength = 300)
        {
            QLMessageBox window = new QLMessageBox { Title = title };

           
            window.tbl_content.Visibility = System.Windows.Visibility.Hidden;
            window.txt_content.Visibility = System.Windows.Visibility.Visible;
            window.txt_content.WaterRemark = waterRemark;
            window.txt_content.Text = content;
            // Password mode is forced off, so this helper returns Text.
            window.txt_content.IsPasswordBox = false;
            window.txt_content.MaxLength = maxLength;

            //设置多行
            window.txt_content.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            window.txt_content.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
            // NaN is WPF's Auto height, so the box can grow with the window instead of staying one
            // line high.
            window.txt_content.Height = double.NaN;
            window.txt_content.Padding = new Thickness(5);
            window.txt_content.TextWrapping = TextWrapping.Wrap;
           

            window.ShowDialog();

            if (window.txt_content.IsPasswordBox == false)
            {
                return window.txt_content.Text;
            }
            else
            {
                return window.txt_content.PasswordStr;
            }
        }


        private void btn_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DialogResult may be set only on a window opened with ShowDialog, and setting it
                // elsewhere throws; the check lets the same handler close windows opened by Show.
                if (this.IsModal())
                {
                    this.DialogResult = true;
                }
                this.Close();
            }
            catch
            { }
        }

        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {

            // Clearing before DialogResult is set makes the text helpers return an empty string
            // after Cancel.
            this.txt_content.Text = string.Empty;
            this.DialogResult = false;
            this.Close();

        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {   
            // This catches the title-bar close or any other close without OK. For example, a user
            // types "abc" and closes the window, so DialogResult is not true, Text becomes empty
            // and ShowDialogText returns "".
            if (txt_content.Visibility == Visibility.Visible && this.DialogResult != true)
            {

                this.txt_content.Text = string.Empty;
            }
            base.OnClosing(e);
            
        }
        /// <summary>
        /// 回车确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_content_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter works like the OK button, so a one-line entry can be confirmed from the
            // keyboard. It is checked on key-up, once the key is released.
            if (e.Key == Key.Enter)
            {
                try
                {
                    if (this.IsModal())
                    {
                        this.DialogResult = true;
                    }
                    this.Close();
                }
                catch
                { }
            }
          
        }
    }
}
