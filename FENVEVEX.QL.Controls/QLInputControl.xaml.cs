/*
 * Hosts a rich text input box where text, emotion images, pictures and files can be entered, and
 * sends its content as a bubbling routed event. Content comes in through the emotion popup, the
 * image, file and screen capture buttons, drag and drop, and AddText, and every one of these adds
 * to the same rich text box rtb. Send can be started by the send button or by a plain Enter key.
 * It checks that the box is not empty and checks counts and length against the dependency
 * properties, then raises OnInputSend with the collected content and clears the box. EmotionList
 * is used by the code lookup set up when the control loads.
 */
using FENVEVEX.QL.Controls.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using FENVEVEX.QL.Common;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// QLInputControl.xaml 的交互逻辑
    /// </summary>
    public partial class QLInputControl : UserControl
    {
        public QLInputControl()
        {
            InitializeComponent();
            Loaded += QLInputControl_Loaded;
            PreviewKeyDown += QLInputControl_PreviewKeyDown;

            //增加拖拽事件
            this.rtb.AddHandler(DragOverEvent, new DragEventHandler(RichTextBox_DragOver), true);
            // Both drag handlers are registered with handledEventsToo set to true, so they still
            // run after the rich text box has marked the drag events handled.
            this.rtb.AddHandler(DropEvent, new DragEventHandler(RichTextBox_Drop), true);
        }

        /// <summary>
        /// 截屏功能
        /// </summary>
        [DllImport(@"dll\prscrn\PrScrn.dll", EntryPoint = "PrScrn")]
        public static extern int PrScrn();

        /// <summary>
        /// 是否显示图片按钮
        /// </summary>
        public static readonly DependencyProperty IsShowImageButtonProperty = DependencyProperty.Register("IsShowImageButton", typeof(bool), typeof(QLInputControl), new PropertyMetadata(true));
        /// <summary>
        /// 是否显示图片按钮
        /// </summary>
        public bool IsShowImageButton
        {
            // Defaults to true; when both this and IsShowFileButton are false, dragging files over
            // the box shows no drop effect.
            get { return (bool)GetValue(IsShowImageButtonProperty); }
            set { SetValue(IsShowImageButtonProperty, value); }
        }

        /// <summary>
        /// 是否显示文件按钮
        /// </summary>
        public static readonly DependencyProperty IsShowFileButtonProperty = DependencyProperty.Register("IsShowFileButton", typeof(bool), typeof(QLInputControl), new PropertyMetadata(true));
        /// <summary>
        /// 是否显示文件按钮
        /// </summary>
        public bool IsShowFileButton
        {
            // Defaults to true. It also decides whether dropped non-image files are added, and
            // whether images are added when the image button is hidden.
            get { return (bool)GetValue(IsShowFileButtonProperty); }
            set { SetValue(IsShowFileButtonProperty, value); }
        }

        /// <summary>
        /// 是否显示截图按钮
        /// </summary>
        public static readonly DependencyProperty IsShowCutButtonProperty = DependencyProperty.Register("IsShowCutButton", typeof(bool), typeof(QLInputControl), new PropertyMetadata(true));
        /// <summary>
        /// 是否显示截图按钮
        /// </summary>
        public bool IsShowCutButton
        {
            get { return (bool)GetValue(IsShowCutButtonProperty); }
            set { SetValue(IsShowCutButtonProperty, value); }
        }

        /// <summary>
        /// 文件和图片的最大选择数量
        /// </summary>
        public static readonly DependencyProperty MaxSelectCountProperty = DependencyProperty.Register("MaxSelectCount", typeof(int), typeof(QLInputControl), new PropertyMetadata(5));
        /// <summary>
        /// 文件和图片的最大选择数量
        /// </summary>
        public int MaxSelectCount
        {
            // Defaults to 5 and caps both the files picked in one dialog and the local images or
            // files in one sent message.
            get { return (int)GetValue(MaxSelectCountProperty); }
            set { SetValue(MaxSelectCountProperty, value); }
        }

        /// <summary>
        /// 颜表情列表
        /// </summary>
        public static readonly DependencyProperty EmotionListProperty = DependencyProperty.Register("EmotionList", typeof(IList<Emotion>), typeof(QLInputControl));

        /// <summary>
        /// 颜表情列表
        /// </summary>
        public IList<Emotion> EmotionList
        {
            // Has no default, so it is null until set; the code lookup built in Loaded treats null
            // or empty as no emotions.
            get { return GetValue(EmotionListProperty) as IList<Emotion>; }
            set { SetValue(EmotionListProperty, value); }
        }

        /// <summary>
        /// 最大输入字符
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(QLInputControl), new PropertyMetadata(500));
        /// <summary>
        /// 最大输入字符
        /// </summary>
        public int MaxLength
        {
            // Defaults to 500; Send compares it with the content length after subtracting an
            // allowance for each local image.
            get { return Convert.ToInt32(GetValue(MaxLengthProperty)); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// 是否支持文本和图片内嵌显示
        /// </summary>
        public static readonly DependencyProperty IsSupportTextImageInlineProperty = DependencyProperty.Register("IsSupportTextImageInline", typeof(bool), typeof(QLInputControl), new PropertyMetadata(false));

        /// <summary>
        /// 是否支持文本和图片内嵌显示
        /// </summary>
        public bool IsSupportTextImageInline
        {
            // Defaults to false and is passed straight to GetInputContent when Send collects the
            // content.
            get { return Convert.ToBoolean(GetValue(IsSupportTextImageInlineProperty)); }
            set { SetValue(IsSupportTextImageInlineProperty, value); }
        }

        private void QLInputControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Enter sends, and marking it handled keeps the box from inserting a line
            // break; Enter with Shift or any other modifier reaches the box unchanged.
            if (e.Key == Key.Return && e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                e.Handled = true;
                Send();
            }
        }

        private void QLInputControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Copies the control's AllowDrop to the inner box once, at load, so later changes to
            // AllowDrop are not passed on.
            rtb.AllowDrop = this.AllowDrop;

            // The callback lets rtb turn an emotion code into an image. It returns true only when
            // a matching emotion was found and its GIF inserted, and false for a null or empty
            // list or an unknown code.
            rtb.HandleIcoCodeAction = icoCode =>
            {
                if (EmotionList == null || EmotionList.Count == 0)
                {
                    return false;
                }

                // When several emotions share a code, the first one in the list wins.
                var emotion = EmotionList.FirstOrDefault(em => em.Code == icoCode);
                if (emotion != null)
                {
                    rtb.AddImage(emotion.GifPath, emotion.Code);
                    return true;
                }
                return false;
            };
        }

        /// <summary>
        /// 处理数据和消息发送事件
        /// </summary>
        public event InputSendHandler OnInputSend
        {
            // Handlers are stored through the routed event system, so ancestor elements and XAML
            // handlers also receive the bubbling event.
            add { AddHandler(OnInputSendEvent, value); }
            remove { RemoveHandler(OnInputSendEvent, value); }
        }

        /// <summary>
        /// 处理消息和图片发送相应事件
        /// </summary>
        public static readonly RoutedEvent OnInputSendEvent = EventManager.RegisterRoutedEvent("OnInputSend", RoutingStrategy.Bubble, typeof(InputSendHandler), typeof(QLInputControl));

        public delegate void InputSendHandler(object sender, InputControlEventArgs args);

        private void btn_send_Click(object sender, RoutedEventArgs e)
        {
            Send();            
        }

        private void btn_emotion_Click(object sender, RoutedEventArgs e)
        {
            // StaysOpen is held true for the first 500 ms, so outside clicks cannot close the
            // popup right after it opens. A background task then sets it back to false through the
            // dispatcher, because the popup may only be touched on the UI thread, and from then on
            // outside clicks close it.
            popup_emotion.StaysOpen = true;
            popup_emotion.IsOpen = true;
            Task.Factory.StartNew(() => {
                System.Threading.Thread.Sleep(500);
                popup_emotion.Dispatcher.BeginInvoke(new Action(()=>popup_emotion.StaysOpen = false));
            });
        }

        private void btn_img_Click(object sender, RoutedEventArgs e)
        {
            SelectFile();
        }

        private void btn_file_Click(object sender, RoutedEventArgs e)
        {
            SelectFile(false);
        }

        private void btn_cut_Click(object sender, RoutedEventArgs e)
        {
            // The clipboard is pasted into the box only when PrScrn returns 1; any other return
            // value inserts nothing.
            if (PrScrn()==1)
            {
                rtb.Paste();
            }
        }

        private void SelectFile(bool isImg = true)
        {
            // Image mode filters to jpg, png and gif; file mode accepts any extension.
            var filters= isImg? "image files|*.jpg;*.png;*.gif": "all files|*.*";
            var list = FileDialogHelper.SelectMultiFile(filters);
            if (list == null)
            {
                return;
            }
            // Too many picks are rejected as a whole rather than trimmed; for example, with
            // MaxSelectCount 5, picking 6 images adds none of them.
            if (list.Count> MaxSelectCount)
            {
                QLMessageBox.Show("提示", $"最多选择{MaxSelectCount}个{(isImg ? "图片" : "文件")}", 5000);
                return;
            }
            // Only the paths that IsLegalFiles returns are inserted, each as an image or as a file
            // depending on which button was used.
            var legalFiles = rtb.IsLegalFiles(list);
            foreach (var f in legalFiles)
            {
                if (isImg)
                {
                    rtb.AddImage(f, "");
                }
                else
                {
                    rtb.AddFile(f);
                }
            }
        }

        private void listBox_emotion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // UnselectAll below raises this handler again with no selection, and this check ends
            // that second call. Clearing the selection also lets the same emotion be chosen twice
            // in a row.
            if (listBox_emotion.SelectedItem==null)
            {
                return;
            }
            var emotion = listBox_emotion.SelectedItem as Emotion;
            rtb.AddImage(emotion.GifPath, emotion.Code);
            listBox_emotion.UnselectAll();
            popup_emotion.IsOpen = false;
        }

        private void Send()
        {
            if (rtb.IsEmpty())
            {
                QLMessageBox.Show("提示", "输入框不能为空", 5000);
                return;
            }

            var content = rtb.GetInputContent(out IList<string> localImgList, out IList<string> httpImgList, out IList<string> fileList,IsSupportTextImageInline);
            // These limits are checked against what GetInputContent reports for the whole box, not
            // against a single selection.
            if (localImgList != null && localImgList.Count > MaxSelectCount)
            {
                QLMessageBox.Show("提示", $"最多发送{MaxSelectCount}个图片", 5000);
                return;
            }
            if (fileList != null && fileList.Count > MaxSelectCount)
            {
                QLMessageBox.Show("提示", $"最多发送{MaxSelectCount}个文件", 5000);
                return;
            }

            // Each local image path, plus 6 more characters, is subtracted from the content length
            // before the comparison. For example, 600 characters of content holding two images
            // with 40 and 50 character paths counts as 600 - (46 + 56) = 498, which passes a
            // MaxLength of 500.
            if (content.Length - (localImgList == null ? 0 : localImgList.Sum(s => s.Length + 6)) > MaxLength)
            {
                QLMessageBox.Show("提示", $"不能超过{MaxLength}个字符", 5000);
                return;
            }


            InputControlEventArgs args = new InputControlEventArgs(OnInputSendEvent, this)
            {
                InputContent = content,
                LocalImageList = localImgList,
                HttpImageList = httpImgList,
                LocalFileList = fileList,
            };
            // RaiseEvent runs the handlers synchronously, so they see the content before the box
            // is cleared; the box is cleared whether or not any handler ran.
            RaiseEvent(args);
            //消息发送后，清空当前消息记录
            rtb.Document.Blocks.Clear();
            rtb.Focus();
        }

        public void AddText(string text)
        {
            rtb.AddText(text);
        }

        private void RichTextBox_DragOver(object sender, DragEventArgs e)
        {
            // With both the image and file buttons hidden, nothing can be dropped, whatever the
            // data.
            if (this.IsShowImageButton==false&&this.IsShowFileButton==false)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Scroll;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            // Handled stays false, so the drag event keeps routing after this handler has set the
            // effect.
            e.Handled = false;
        }

        private void RichTextBox_Drop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            string[] drops = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (drops == null || drops.Length == 0)
            {
                return;
            }
            // Paths that IsLegalFiles keeps are still skipped if File.Exists is false for them,
            // which also drops folders.
            IEnumerable<string> legalFiles = rtb.IsLegalFiles(drops);
            foreach (string filePath in legalFiles)
            {
                if (!File.Exists(filePath))
                {
                    continue;
                }
                FileInfo fileInfo = new FileInfo(filePath);
                string exName = fileInfo.Extension.ToLower();
                // The lowercased extension is matched by substring, so .JPG, .png and .gif files
                // are treated as images. An image dropped while IsShowImageButton is false falls
                // through and is added as a file if IsShowFileButton is true.
                if (exName.Contains("jpg") || exName.Contains("png")|| exName.Contains("gif"))
                {
                    if (IsShowImageButton)
                    {
                        rtb.AddImage(filePath, "");
                        continue;
                    }
                }
                if (IsShowFileButton)
                {
                    rtb.AddFile(filePath);
                }
            }
            Console.WriteLine( rtb.Focus());
        }
    }

    /// <summary>
    /// 输入框事件参数
    /// </summary>
    public class InputControlEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Send builds these args with OnInputSendEvent and the control as source; Send itself
        /// checks the lists for null, so handlers can receive null lists.
        /// </summary>
        public InputControlEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        /// <summary>
        /// 输入框内容
        /// </summary>
        public string InputContent { get; set; }

        /// <summary>
        /// 输入框里网络图片链接
        /// </summary>
        public IList<string> HttpImageList { get; set; }

        /// <summary>
        /// 输入框里本地图片路径
        /// </summary>
        public IList<string> LocalImageList { get; set; }

        /// <summary>
        /// 输入框里本地文件路径
        /// </summary>
        public IList<string> LocalFileList { get; set; }
    }


    /// <summary>
    /// Code is the value the emotion lookup matches against, and GifPath is the image inserted for
    /// it.
    /// </summary>
    public class Emotion
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }

        public string GifPath { get; set; }
    }
}
