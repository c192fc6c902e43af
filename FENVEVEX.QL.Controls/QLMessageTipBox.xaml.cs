/*
 * Shows a topmost tip window with a text, kept out of the taskbar, that closes itself after a
 * delay and can be dragged with the left mouse button.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 无操作菜单，并自动隐藏
    /// </summary>
    public partial class QLMessageTipBox : Window
    {
        public QLMessageTipBox()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += QLMessageTipBox_MouseLeftButtonDown;
        }

        private void QLMessageTipBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer pressed; the exception is
                // swallowed, so a quick click simply does nothing.
                this.DragMove();
            }
            catch (Exception)
            {
                
            }
        }

        public static void Show(string text, int hideTime = 3000)
        {
            QLMessageTipBox messageBox = new QLMessageTipBox()
            {
                ShowInTaskbar = false,
                Topmost = true
            };
            messageBox.txt_Content.Text = text;
            messageBox.Show();
            // A background task sleeps for hideTime milliseconds and then closes the window
            // through its dispatcher, because the window belongs to the UI thread; Show returns at
            // once without waiting.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(hideTime);
                messageBox.Dispatcher.Invoke(() =>
                {
                    messageBox.Close();
                });
            });

        }
    }
}
