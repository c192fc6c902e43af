/*
 * Renders a chat message into a TextBlock from the template, either as a single picture or as a
 * mix of plain text, emoticon images, embedded pictures and clickable links. Changes to Text,
 * IsImage or Emotions, and the Loaded event, all lead to UpdateVisual. UpdateVisual clears the
 * TextBlock's inlines and rebuilds them from the current text, but does nothing until the control
 * is loaded and the template has supplied the TextBlock. A picture that fails to load is tagged so
 * that a click retries it, and a loaded picture opens a preview window on double-click. Link
 * clicks go on to a browser only if the text parses as an absolute URI with a web or media scheme.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using FENVEVEX.QL.Common;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 聊天信息-文字-图片 显示控件
    /// </summary>
    [StyleTypedProperty(Property = "Style", StyleTargetType = typeof(QLChatMessageControl))]
    public class QLChatMessageControl : Control
    {
        /// <summary>
        /// http链接匹配正则
        /// </summary>
        public const string HttpRegex = @"((https|http|ftp|rtsp|mms)?:\/\/)[^\s]+";

        /// <summary>
        /// 远程图片匹配正则
        /// </summary>
        public const string HttpImgRegex = @"^(\[img=)((https|http):\/\/[^*+@]+)\]$";

        /// <summary>
        /// 本地图片匹配正则
        /// </summary>
        public const string LocalImgRegex = @"^(\[img=)(([C-Z]|[c-z]):\\([^:&]+\\)*([^:&]+).(jpg|jpeg|png|gif))\]$";

        /// <summary>
        /// 应用程序资源图片匹配正则
        /// </summary>
        public const string ResourceImgRegex = @"^(\[img=)(pack:\/\/[^*+@]+)\]$";

        /// <summary>
        /// 图标码匹配正则
        /// </summary>
        public const string IcoCodeRegex = @"^\[ico=([a-z]+)\]$";

        /// <summary>
        /// 图文混排控件
        /// </summary>
        private TextBlock _textBlock;

        #region 【依赖属性】
        /// <summary>
        /// 文本内容(图文混排) 格式：XXX[ico=XXXCode]XXXXXXX 其中ico=XXXCode和[imgXXX]为混合部分(图片和图标)
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
          "Text",
          typeof(string),
          typeof(QLChatMessageControl),
          new PropertyMetadata("", OnTextChanged));

        /// <summary>
        /// 表情集合 Key=code Value=Emotion
        /// </summary>
        public static readonly DependencyProperty EmotionsProperty = DependencyProperty.Register(
          "Emotions",
          typeof(IDictionary<string, Emotion>),
          typeof(QLChatMessageControl),
          new PropertyMetadata(null, OnEmotionsChanged));

        /// <summary>
        /// 最大图片宽度
        /// </summary>
        public static readonly DependencyProperty MaxImageWidthProperty = DependencyProperty.Register(
          "MaxImageWidth",
          typeof(double),
          typeof(QLChatMessageControl),
          new PropertyMetadata(200d));

        /// <summary>
        /// 聊天信息中的文字，还是图片，如果是图片，不进行图文混排
        /// </summary>
        public static readonly DependencyProperty IsImageProperty = DependencyProperty.Register(
          "IsImage",
          typeof(bool),
          typeof(QLChatMessageControl),
          new PropertyMetadata(false, OnTextChanged));
        #endregion

        #region 【属性定义】
        /// <summary>
        /// 文本内容
        /// </summary>
        public string Text
        {
            // A null value, for example from a binding, reads as an empty string, so callers can
            // use string methods on Text without a null check.
            get { var result = GetValue(TextProperty); return (result == null) ? string.Empty : result.ToString(); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// 表情集 key=动画名称code 如ico=qcsl
        /// </summary>
        public IDictionary<string, Emotion> Emotions
        {
            // The as-cast gives null when nothing or a non-dictionary value is set, and
            // UpdateVisual treats that like an empty collection.
            get { return GetValue(EmotionsProperty) as IDictionary<string, Emotion>; }
            set { SetValue(EmotionsProperty, value); }
        }

        /// <summary>
        /// 最大图片宽度
        /// </summary>
        public double MaxImageWidth
        {
            // This property has no change callback, so a new width only takes effect at the next
            // rebuild caused by Text, IsImage, Emotions or Loaded.
            get { return (double)GetValue(MaxImageWidthProperty); }
            set { SetValue(MaxImageWidthProperty, value); }
        }

        /// <summary>
        /// 聊天信息中的文字，还是图片，如果是图片，不进行图文混排
        /// </summary>
        public bool IsImage
        {
            get { return (bool)GetValue(IsImageProperty); }
            set { SetValue(IsImageProperty, value); }
        }
        #endregion

        static QLChatMessageControl()
        {
            // Points the default style key at this type so that the theme style, which must supply
            // the txtContent part, is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QLChatMessageControl), new FrameworkPropertyMetadata(typeof(QLChatMessageControl)));
        }

        public QLChatMessageControl()
        {
            // Rebuilding on Loaded covers property values set before the control was loaded, which
            // UpdateVisual ignores.
            Loaded += QLChatMessageControl_Loaded;
        }

        void QLChatMessageControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateVisual();
        }

        public override void OnApplyTemplate()
        {
            // The template part must be named txtContent and be a TextBlock, or _textBlock stays
            // null and nothing is ever rendered. No rebuild happens here, so content appears on
            // the next Loaded or property change.
            _textBlock = this.GetTemplateChild("txtContent") as TextBlock;
        }

        private static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as QLChatMessageControl;
            // IsImage also uses this callback, so switching between picture mode and mixed mode
            // rebuilds the content.
            control.UpdateVisual();
        }

        private static void OnEmotionsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as QLChatMessageControl;
            control.UpdateVisual();
        }

        private void UpdateVisual()
        {
            // Property callbacks can fire before loading or before the template is applied, so
            // both guards return early and the Loaded handler makes up for the skipped call.
            if (!IsLoaded)
            {
                return;
            }
            if (_textBlock == null)
            {
                return;
            }

            //清除所有
            _textBlock.Inlines.Clear();
            // The inlines are cleared before this check, so setting Text to empty removes the old
            // content.
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }

            //如果是图片 则不进行图文混排
            if (IsImage)
            {
                var sourceText = this.Text;
                // Only the http(s) and local-drive forms are unwrapped here. Any other text,
                // including an [img=...] that matches neither pattern, is passed on as the source
                // unchanged, brackets and all.
                if (sourceText.StartsWith("[img="))
                {
                    //远程图片
                    var result = Regex.Match(sourceText, HttpImgRegex);
                    //本地图片
                    if (!result.Success)
                    {
                        result = Regex.Match(sourceText, LocalImgRegex);
                    }

                    if (result.Success)
                    {
                        sourceText = result.Groups[2].Value;
                    }
                }

                var image = new QLAsyncImage
                {
                    UrlSource = sourceText,
                    FailUrlSource = "pack://application:,,,/QL;component/Resources/Images/loadfail.jpg",
                    MaxWidth = MaxImageWidth,
                    Background = new SolidColorBrush(Colors.Transparent),
                    Cursor = Cursors.Hand
                };
                //预览
                image.MouseLeftButtonDown += Element_MouseLeftButtonDown;
                //失败刷新
                image.OnLoadComplete += Element_OnLoadComplete;
                _textBlock.Inlines.Add(image);

                // The early return keeps picture mode from also running the mixed parser below.
                return;
            }

            var texts = Regex.Split(this.Text, @"(\[[^\]]+\]|(?:https|http|ftp|rtsp|mms)?:\/\/[^\s]+)");
            foreach (var text in texts)
            {
                // A token that fails any check below falls through to the link test and then to
                // plain text, so an unknown emoticon code or an unrecognised picture is shown
                // literally.
                if (text.StartsWith("[ico=") || text.StartsWith("[img="))
                {
                    if (text.EndsWith("]"))
                    {
                        #region 表情替换
                        // With no Emotions set, or an empty set, emoticon codes render as their
                        // literal text.
                        if (text.StartsWith("[ico=") && this.Emotions != null && this.Emotions.Keys.Count > 0)
                        {
                            // Codes must be lowercase letters only: [ico=qcsl] gives qcsl, while
                            // [ico=Qcsl] or [ico=q1] does not match.
                            var match = Regex.Match(text, IcoCodeRegex);
                            if (match.Success)
                            {
                                var code = match.Groups[1].Value; //Code
                                if (this.Emotions.ContainsKey(code))
                                {
                                    var emotion = this.Emotions[code];
                                    // Emoticons are fixed at 25 pixels and get no click handlers.
                                    // Their Tag can therefore carry the code without being read as
                                    // the failure marker that the picture handlers use.
                                    var image = new QLAsyncImage
                                    {
                                        UrlSource = emotion.GifPath,
                                        DecodePixelWidth = 25,
                                        Width = 25,
                                        Background = new SolidColorBrush(Colors.Transparent),
                                        Tag = emotion.Code //用于表情传输
                                    };

                                    _textBlock.Inlines.Add(image);
                                    continue;
                                }
                            }
                        }

                        #endregion

                        #region 显示图片
                        // The patterns are tried in this order: http(s), then a local drive path
                        // ending in jpg, jpeg, png or gif, then a pack resource. The first match
                        // wins.
                        if (text.StartsWith("[img="))
                        {
                            var sourceText = string.Empty;
                            //网络图片
                            var result = Regex.Match(text, HttpImgRegex);
                            //本地图片
                            if (!result.Success)
                            {
                                result = Regex.Match(text, LocalImgRegex);
                            }
                            //应用程序资源中的图片
                            if (!result.Success)
                            {
                                result = Regex.Match(text, ResourceImgRegex);
                            }
                            if (result.Success)
                            {
                                sourceText = result.Groups[2].Value;
                            }

                            // An empty source means no pattern matched, so the token falls through
                            // and is shown as a link or as text.
                            if (!string.IsNullOrEmpty(sourceText))
                            {
                                var image = new QLAsyncImage
                                {
                                    UrlSource = sourceText,
                                    FailUrlSource = "pack://application:,,,/QL;Component/Resources/Images/loadfail.jpg",
                                    MaxWidth = this.MaxImageWidth,
                                    Background = new SolidColorBrush(Colors.Transparent),
                                    Cursor = Cursors.Hand
                                };

                                //预览
                                image.MouseLeftButtonDown += Element_MouseLeftButtonDown;
                                //失败刷新
                                image.OnLoadComplete += Element_OnLoadComplete;
                                _textBlock.Inlines.Add(image);
                                continue;
                            }
                        }
                        #endregion
                    }
                }

                #region 显示链接
                // This match is not anchored and the scheme is optional. The split above already
                // cuts every such address, ftp, rtsp and mms included, out of the words around it,
                // so only the address itself becomes a link.
                if (Regex.IsMatch(text, HttpRegex))
                {
                    // The raw piece is kept in Tag so that Link_Click can validate and open it.
                    var link = new Hyperlink { Tag = text };
                    link.Inlines.Add(text);
                    link.Click += Link_Click;
                    _textBlock.Inlines.Add(link);
                    continue;
                }
                #endregion

                //显示文本
                _textBlock.Inlines.Add(text);
            }
        }

        /// <summary>
        /// 读取完成
        /// </summary>
        /// <param name="e">当前状态</param>
        private void Element_OnLoadComplete(object sender, QLAsyncImageLoadCompleteEventArgs e)
        {
            var element = sender as QLAsyncImage;
            // Tag doubles as state for the click handler: it is null after a successful load and
            // "-1" after a failure, which turns a click into a retry.
            element.Tag = e.IsSuccess ? null : "-1";

            //修正失败的图片默认宽度
            var largeWidth = new List<double> { element.Width, element.ActualWidth, element.MaxWidth }.Max();
            // A pixel width of 0 is skipped. For example, if the largest of Width, ActualWidth and
            // MaxWidth is 200 and the picture is 120 pixels wide, Stretch becomes None and the
            // picture is drawn at its natural 120 pixels.
            if (e.StaticImageActualPixelWidth != 0 && e.StaticImageActualPixelWidth < largeWidth)
            {
                element.Stretch = Stretch.None;
            }
        }

        /// <summary>
        /// 预览大图
        /// </summary>
        private void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Source is checked rather than sender, and a click whose source is not a QLAsyncImage
            // is ignored.
            if (!(e.Source is QLAsyncImage element))
            {
                return;
            }

            // Clicks during a load are ignored, so a retry cannot start while a load is in
            // progress.
            if (element.IsLoading)
            {
                return;
            }

            // A failed picture retries on any click, single or double, because this check comes
            // before the double-click check.
            if (element.Tag != null)
            {
                //重新刷新图片
                element.Refresh();
                return;
            }

            // A loaded picture opens the preview only on a double-click, and the window gets the
            // same source string that the picture loaded.
            if (e.ClickCount != 2)
            {
                return;
            }

            var win = new PreviewImage(element.UrlSource)
            {
                Topmost = true,
                ShowActivated = true
            };
            win.Show();
        }

        /// <summary>
        /// 链接点击
        /// </summary>
        private void Link_Click(object sender, RoutedEventArgs e)
        {
            //单击Link
            var uri = (sender as Hyperlink).Tag.ToString();
            // The address goes further only if it is an absolute URI whose scheme is http, https,
            // ftp, rtsp or mms, in any letter case. Anything else, such as a scheme-less ://host
            // piece from the split, is ignored.
            if (!Uri.TryCreate(uri, UriKind.Absolute, out var target)
                || !Regex.IsMatch(target.Scheme, @"^(https|http|ftp|rtsp|mms)$", RegexOptions.IgnoreCase))
            {
                return;
            }
            // AbsoluteUri is the parsed, escaped form, so the launched process receives a
            // normalised address rather than the raw text.
            uri = target.AbsoluteUri;
            try
            {
                //Edge兼容性差 使用Chrome打开
                string chromeExe = "C:\\Users\\" + Environment.UserName + "\\AppData\\Local\\Google\\Chrome\\Application\\chrome.exe";/*设置Chrome安装路径*/
                // The browser executable is looked up only under the current user's local
                // application data folder. If it is not there, the address is opened through the
                // shell.
                if (File.Exists(chromeExe))
                {
                    System.Diagnostics.Process.Start(chromeExe, uri);
                }
                else//使用默认浏览器运行
                {
                    ShellExecuteHelper.ShellExecute(IntPtr.Zero, "open", uri, string.Empty, string.Empty, ShellExecuteHelper.ShowCommands.SW_NORMAL);
                }
            }
            catch (Exception ex)
            {
                // Launch errors are shown to the user instead of propagating out of the click
                // event.
                QLMessageBox.Show("提示", ex.Message, 5000);
            }
        }
    }
}
