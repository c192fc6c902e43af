/*
 * Shows one image in a square window that the user can pan by dragging, zoom between 1x and 4x
 * with the wheel or buttons, and close with Enter. The constructor trims the URL and sizes the
 * window. The Loaded handler hands the URL to the image control, then sends one synthetic left
 * click at the primary screen centre and puts the cursor back afterwards. The press handler and
 * the move handler share startPoint. A 500 ms delay on canMove stops drags from moving the image
 * right after load, and all zoom and pan handlers write the same two transforms, previewImg_sts
 * and previewImg_tts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FENVEVEX.QL.Common;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// PreviewImage.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewImage : QLWindow
    {
        /// <summary>
        /// Position inside grid_ImgPanel at the last left press; each later move event measures its
        /// offset from this point.
        /// </summary>
        private Point startPoint;
        private Point currentPoint;
        /// <summary>
        /// Stays false until 500 ms after load and is then set from a background task, so no
        /// panning happens in that time, including from the synthetic click below.
        /// </summary>
        private bool canMove = false;
        private string ImageUrl;

        public PreviewImage(string url)
        {
            ImageUrl = string.Empty;
            InitializeComponent();
            if (!string.IsNullOrEmpty(url))
            {
                // Everything from the last "thumbnail=" to the end is cut off, e.g.
                // "a.jpg?x=1&thumbnail=200" becomes "a.jpg?x=1&", keeping whatever separator came
                // before it.
                if (url.Contains("thumbnail="))
                {
                    int idx = url.LastIndexOf("thumbnail=");
                    url = url.Remove(idx);
                }
            }
            // The window is a square of 90% of the work area height, e.g. a height of 1040 gives
            // 936 by 936.
            double maxValue = SystemParameters.WorkArea.Height * 0.9;
            Height = maxValue;
            Width = maxValue;
            // A null or empty url is stored as given.
            ImageUrl = url;
            this.Loaded += PreviewImage_Loaded;
        }

        private void PreviewImage_Loaded(object sender, RoutedEventArgs e)
        {
            previewImg.UrlSource = ImageUrl;
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(500);
                canMove = true;
            });

            #region 模拟鼠标移动

            // The cursor position is saved before anything moves, so the finally block can restore
            // it even if a call in between throws; ShowCursor(false) is paired with
            // ShowCursor(true) in the same way.
            POINT point;
            GetCursorPos(out point);
            try
            {
                ShowCursor(false);
                // The click lands at the centre of the primary screen, computed from
                // SystemParameters, while the cursor is hidden.
                SetCursorPos(Convert.ToInt32(SystemParameters.PrimaryScreenWidth / 2.0), Convert.ToInt32(SystemParameters.PrimaryScreenHeight / 2.0));
                mouse_event(MOUSEEVENTF_LEFTDOWN, 0, 0, 1, 0);
                mouse_event(MOUSEEVENTF_LEFTUP, 0, 0, 1, 0);
            }
            finally
            {
                SetCursorPos(point.X, point.Y);
                ShowCursor(true);
            }

            #endregion
        }

        #region Move the Mouse DLL

        /// <summary>
        /// Matches the two-int layout that GetCursorPos fills.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32", EntryPoint = "SetCursorPos")]
        public static extern void SetCursorPos(int x, int y);

        [DllImport("user32", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(out POINT p);

        [DllImport("user32", EntryPoint = "ShowCursor")]
        public static extern int ShowCursor(bool bShow);

        [DllImport("user32", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        //移动鼠标
        private const int MOUSEEVENTF_MOVE = 0x0001;

        //模拟鼠标左键按下
        private const int MOUSEEVENTF_LEFTDOWN = 0x0002;

        //模拟鼠标左键抬起
        private const int MOUSEEVENTF_LEFTUP = 0x0004;

        //模拟鼠标右键按下
        private const int MOUSEEVENTF_RIGHTDOWN = 0x0008;

        //模拟鼠标右键抬起
        private const int MOUSEEVENTF_RIGHTUP = 0x0010;

        //模拟鼠标中键按下
        private const int MOUSEEVENTF_MIDDLEDOWN = 0x0020;

        //模拟鼠标中键抬起
        private const int MOUSEEVENTF_MIDDLEUP = 0x0040;

        //标示是否采用绝对坐标
        private const int MOUSEEVENTF_ABSOLUTE = 0x8000;

        #endregion

        #region 缩放图片

        private void grid_ImgPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(grid_ImgPanel);
        }

        private void grid_ImgPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && canMove)
            {
                Console.WriteLine("grid_ImgPanel_MouseMove Pressed");
                currentPoint = e.GetPosition(grid_ImgPanel);
                // Each move adds the whole offset from the press point to the translation, because
                // startPoint is not updated here. For example, move events at 1, 3 and 5 px from
                // the press shift the image by 9 px.
                previewImg_tts.X += currentPoint.X - startPoint.X;
                previewImg_tts.Y += currentPoint.Y - startPoint.Y;
            }
        }

        private void grid_ImgPanel_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scaling is centred on the panel, so zooming keeps its middle fixed.
            previewImg_sts.CenterX = grid_ImgPanel.ActualWidth / 2.0;
            previewImg_sts.CenterY = grid_ImgPanel.ActualHeight / 2.0;

            // A typical wheel notch gives Delta 120, so one notch changes the scale by 0.12;
            // scrolling toward the user gives a negative change.
            double zoom = e.Delta * 0.001;
            previewImg_sts.ScaleX += zoom;
            previewImg_sts.ScaleY += zoom;
            // Only ScaleX is tested; every handler here sets ScaleY to the same value.
            if (previewImg_sts.ScaleX > 4.0)
            {
                previewImg_sts.ScaleX = previewImg_sts.ScaleY = 4;
                return;
            }

            // Dropping below 1 snaps the scale back to 1 and also clears the pan, so the image
            // cannot stay offset at its normal size.
            if (previewImg_sts.ScaleX < 1.0)
            {
                previewImg_sts.ScaleX = previewImg_sts.ScaleY = 1;
                previewImg_tts.X = previewImg_tts.Y = 0;
                return;
            }
        }

        private void btn_11size_Click(object sender, RoutedEventArgs e)
        {
            InitTransform();
        }

        /// <summary>
        /// Restores scale 1 and zero offset; the scale centre stays where it was last set.
        /// </summary>
        void InitTransform()
        {
            previewImg_sts.ScaleX = previewImg_sts.ScaleY = 1;
            previewImg_tts.X = previewImg_tts.Y = 0;
        }

        private void btn_zoomIn_Click(object sender, RoutedEventArgs e)
        {
            previewImg_sts.CenterX = grid_ImgPanel.ActualWidth / 2.0;
            previewImg_sts.CenterY = grid_ImgPanel.ActualHeight / 2.0;

            // Steps by a whole factor: 1 goes to 2, and 3.5 goes to 4.5 and is then clamped to 4.
            previewImg_sts.ScaleX += 1;
            previewImg_sts.ScaleY += 1;
            if (previewImg_sts.ScaleX > 4.0)
            {
                previewImg_sts.ScaleX = previewImg_sts.ScaleY = 4;
                return;
            }
        }

        private void btn_zoomOut_Click(object sender, RoutedEventArgs e)
        {
            previewImg_sts.CenterX = grid_ImgPanel.ActualWidth / 2.0;
            previewImg_sts.CenterY = grid_ImgPanel.ActualHeight / 2.0;

            previewImg_sts.ScaleX -= 1;
            previewImg_sts.ScaleY -= 1;
            // Unlike the wheel, reaching the lower bound here keeps the current pan offset.
            if (previewImg_sts.ScaleX < 1.0)
            {
                previewImg_sts.ScaleX = previewImg_sts.ScaleY = 1;
                return;
            }
        }

        #endregion

        private void Grid_Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException when the left button is no longer
                // down, and that exception is swallowed here.
                DragMove();
            }
            catch
            {
                // ignored
            }
        }

        private void PreviewImg_OnLoadComplete(object sender, QLAsyncImageLoadCompleteEventArgs e)
        {
            //碎图长宽是否小于最大
            if (e.StaticImageActualPixelWidth == 0)
            {
                return;
            }

            // The largest of the set, actual and maximum width is used as the limit.
            List<double> list = new List<double>() {previewImg.Width, previewImg.ActualWidth, previewImg.MaxWidth};
            double maxWidth = list.Max();

            list = new List<double>() {previewImg.Height, previewImg.ActualHeight, previewImg.MaxHeight};
            double maxHeight = list.Max();

            // Both sides must be smaller. An image narrower than the limit but not shorter keeps
            // its stretch.
            if ((e.StaticImageActualPixelWidth < maxWidth) && (e.StaticImageActualPixelHeight < maxHeight))
            {
                //如果碎图长宽小于最大，强制拉伸方式为none
                previewImg.Stretch = Stretch.None;
            }
        }

        private void QWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter closes the window; other keys are ignored here.
            if (e.Key == Key.Enter)
            {
                SystemCommands.CloseWindow(this);
            }
        }
    }
}
