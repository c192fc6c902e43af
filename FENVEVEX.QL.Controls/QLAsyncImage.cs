/*
 * Shows an image loaded from a web address, a pack URI or a file path without blocking the UI
 * thread. Setting UrlSource queues Refresh on the dispatcher. Refresh reads the properties on the
 * UI thread and hands reading and decoding to a thread-pool task through Load. It then marshals
 * the frozen bitmap back to set the template's Image and raise the bubbling LoadComplete event.
 * The last result is kept in a field, so a template applied later still shows it.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 图片加载完成参数
    /// </summary>
    public class QLAsyncImageLoadCompleteEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Both the routed event and the source come from the raiser; Refresh passes
        /// LoadCompleteEvent and the control itself.
        /// </summary>
        public QLAsyncImageLoadCompleteEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        /// <summary>
        /// UrlSource加载成功; false when FailUrlSource is shown instead
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 显示图片(第一帧)的像素宽度, 0表示未知
        /// </summary>
        public double StaticImageActualPixelWidth { get; set; }

        /// <summary>
        /// 显示图片(第一帧)的像素高度
        /// </summary>
        public double StaticImageActualPixelHeight { get; set; }
    }

    public delegate void QLAsyncImageLoadCompleteEventHandler(object sender, QLAsyncImageLoadCompleteEventArgs e);

    /// <summary>
    /// 异步图片: loads UrlSource (web address, file path or pack URI) off the UI thread, shows
    /// FailUrlSource when that fails, then raises LoadComplete
    /// </summary>
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    public class QLAsyncImage : Control
    {
        /// <summary>
        /// Shared by every instance for the web-address branch of Load.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        private Image image;
        /// <summary>
        /// Holds the last loaded bitmap, or null; OnApplyTemplate copies it into a newly found
        /// PART_Image.
        /// </summary>
        private ImageSource loaded;

        /// <summary>
        /// Loading starts after the current dispatcher work, so FailUrlSource, DecodePixelWidth
        /// and handlers set in the same initializer apply.
        /// </summary>
        public static readonly DependencyProperty UrlSourceProperty = DependencyProperty.Register("UrlSource", typeof(string), typeof(QLAsyncImage), new PropertyMetadata(null, (d, e) => d.Dispatcher.BeginInvoke(new Action((d as QLAsyncImage).Refresh))));

        /// <summary>
        /// Changing it alone does not reload; it is only read at the next Refresh.
        /// </summary>
        public static readonly DependencyProperty FailUrlSourceProperty = DependencyProperty.Register("FailUrlSource", typeof(string), typeof(QLAsyncImage));

        /// <summary>
        /// 0 decodes at natural size. As with FailUrlSource, a change takes effect only at the next
        /// Refresh.
        /// </summary>
        public static readonly DependencyProperty DecodePixelWidthProperty = DependencyProperty.Register("DecodePixelWidth", typeof(int), typeof(QLAsyncImage), new PropertyMetadata(0));

        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", typeof(Stretch), typeof(QLAsyncImage), new PropertyMetadata(Stretch.Uniform));

        /// <summary>
        /// 加载完成事件; OnLoadComplete is the same event under the name the code uses
        /// </summary>
        public static readonly RoutedEvent LoadCompleteEvent = EventManager.RegisterRoutedEvent("LoadComplete", RoutingStrategy.Bubble, typeof(QLAsyncImageLoadCompleteEventHandler), typeof(QLAsyncImage));

        static QLAsyncImage()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QLAsyncImage), new FrameworkPropertyMetadata(typeof(QLAsyncImage)));
        }

        public string UrlSource
        {
            get { return (string)GetValue(UrlSourceProperty); }
            set { SetValue(UrlSourceProperty, value); }
        }

        public string FailUrlSource
        {
            get { return (string)GetValue(FailUrlSourceProperty); }
            set { SetValue(FailUrlSourceProperty, value); }
        }

        public int DecodePixelWidth
        {
            get { return (int)GetValue(DecodePixelWidthProperty); }
            set { SetValue(DecodePixelWidthProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        /// <summary>
        /// 是否正在加载
        /// </summary>
        public bool IsLoading { get; private set; }

        public event QLAsyncImageLoadCompleteEventHandler LoadComplete
        {
            add { AddHandler(LoadCompleteEvent, value); }
            remove { RemoveHandler(LoadCompleteEvent, value); }
        }

        /// <summary>
        /// Same routed event as LoadComplete, so a handler added through either name can be removed
        /// through either.
        /// </summary>
        public event QLAsyncImageLoadCompleteEventHandler OnLoadComplete
        {
            add { AddHandler(LoadCompleteEvent, value); }
            remove { RemoveHandler(LoadCompleteEvent, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            image = GetTemplateChild("PART_Image") as Image;
            if (image != null)
            {
                image.Source = loaded;
            }
        }

        /// <summary>
        /// 重新加载图片
        /// </summary>
        public void Refresh()
        {
            // Dependency properties can be read only on the owning thread, so these three values
            // are captured here before the task starts.
            string url = UrlSource;
            string failUrl = FailUrlSource;
            int decodeWidth = DecodePixelWidth;
            if (string.IsNullOrEmpty(url))
            {
                // A null or empty source leaves the current image in place and raises no event.
                return;
            }
            IsLoading = true;
            Task.Run(() =>
            {
                bool success = true;
                BitmapSource source = Load(url, decodeWidth);
                if (source == null)
                {
                    success = false;
                    // IsSuccess stays false even when the fallback decodes, so handlers can tell a
                    // fallback image from the requested one.
                    source = string.IsNullOrEmpty(failUrl) ? null : Load(failUrl, decodeWidth);
                }
                // When two loads overlap, whichever finishes last sets the image, and each load
                // raises its own event.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    loaded = source;
                    if (image != null)
                    {
                        image.Source = source;
                    }
                    IsLoading = false;
                    // Sizes come from the decoded bitmap. With DecodePixelWidth 100, a 400×300
                    // picture reports 100 by 75, because the height scales with the width. With no
                    // image, both sizes are 0.
                    RaiseEvent(new QLAsyncImageLoadCompleteEventArgs(LoadCompleteEvent, this)
                    {
                        IsSuccess = success,
                        StaticImageActualPixelWidth = source == null ? 0 : source.PixelWidth,
                        StaticImageActualPixelHeight = source == null ? 0 : source.PixelHeight
                    });
                }));
            });
        }

        /// <summary>
        /// Reads the bytes of a web address, a pack URI or a file and decodes the first frame;
        /// null when any step fails.
        /// </summary>
        private static BitmapSource Load(string url, int decodeWidth)
        {
            try
            {
                byte[] bytes;
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    bytes = client.GetByteArrayAsync(url).Result;
                }
                else if (url.StartsWith("pack://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var stream = Application.GetResourceStream(new Uri(url)).Stream)
                    using (var memory = new MemoryStream())
                    {
                        stream.CopyTo(memory);
                        bytes = memory.ToArray();
                    }
                }
                else
                {
                    // Anything else is read as a file path; a relative path resolves against the
                    // process's current directory.
                    bytes = File.ReadAllBytes(url);
                }
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad reads all the data during EndInit, so the MemoryStream is not needed
                // afterwards.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.DecodePixelWidth = decodeWidth;
                bitmap.StreamSource = new MemoryStream(bytes);
                bitmap.EndInit();
                // Freezing makes the bitmap usable on the UI thread even though it was built on a
                // worker thread.
                bitmap.Freeze();
                return bitmap;
            }
            catch (Exception)
            {
                // A missing resource, a failed request or undecodable bytes all end as null, which
                // Refresh treats as a failure.
                return null;
            }
        }
    }
}
