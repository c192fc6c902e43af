/*
 * Shows a notification card with a title, content text and an optional deadline, and lets the host
 * remove it through the Close event. The full constructor cuts the title, fills the text blocks
 * and, when a deadline string is given, starts a timer that raises Close when it fires. Clicking
 * the content runs the confirm callback on a thread-pool task and then closes the card; the close
 * button only closes it. Every path invokes Close without a null check, so the host must subscribe
 * before any of them can run.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FENVEVEX.QL.Controls.NotifyControl
{
    /// <summary>
    /// CoursePreviewNotify.xaml 的交互逻辑
    /// </summary>
    public partial class CoursePreviewNotify : Border
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public Action OnConfirmResult { get; set; }

        public event CloseEvent Close;

        public string CutOffTime { get; set; }

        private bool AutoClose;

        /// <summary>
        /// The auto-close timer, released when the notification is closed by hand.
        /// </summary>
        private System.Timers.Timer time;

        public CoursePreviewNotify()
        {
            InitializeComponent();
        }

        public CoursePreviewNotify(string title, string content,string cutOffTime, Action confirmResult)
        {
            InitializeComponent();
            this.Title = title;
            this.Content = content;
            this.OnConfirmResult = confirmResult;
            this.CutOffTime = cutOffTime;

            if (string.IsNullOrEmpty(cutOffTime))
            {
                AutoClose = false;
            }
            else
            {
                AutoClose = true;
            }
            // Titles over 11 characters keep their first 11 plus "...", so a 15-character title
            // shows 14 characters.
            if (title.Length > 11)
            {
                this.txt_NotifyTitle.Text = title.Substring(0, 11) + "...";
            }
            else
            {
                this.txt_NotifyTitle.Text = title;
            }
            this.txt_NotifyContent.Text = content;
            this.initTime();
        }

        private void initTime()
        {
            if (!AutoClose) return;
            // DateTime.Parse throws on a string it cannot read; the gap to now is truncated to
            // whole seconds.
            var newDateTime = DateTime.Parse(this.CutOffTime);
            var nowDateTime = DateTime.Now;
            var timeSpan = newDateTime.Subtract(nowDateTime);
            var secs = (int)timeSpan.TotalSeconds;
            time = new System.Timers.Timer();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Close handlers run
            // off the UI thread.
            time.Elapsed += (s, e) => {
                this.Close.Invoke();
                time.Stop();
                time.Dispose();
            };
            Console.WriteLine(secs);
            // A deadline at or before now gives secs of 0 or less; secs then becomes 300000, and
            // the interval becomes 300,000,000 ms.
            if (secs <= 0)
            {
                secs = 300000;
            }

            // A timer waits at most int.MaxValue ms (about 24.8 days), so a later deadline closes
            // the notification after that wait.
            time.Interval = Math.Min(1000d * secs, int.MaxValue);
            time.Enabled = true;
            time.Start();
        }

        private void txt_NotifyContent_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Without a callback, a click on the content does nothing and the card stays open.
            if (OnConfirmResult == null) return;
            Task.Factory.StartNew(() => {
                this.OnConfirmResult();
            });

            // The null-conditional call covers cards built without a deadline, where no timer was
            // created.
            time?.Dispose();
            Close();
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            time?.Dispose();
            Close();
        }

        public delegate void CloseEvent();
    }

}
