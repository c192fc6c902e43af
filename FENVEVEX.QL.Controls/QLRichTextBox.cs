using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 聊天输入框: text, emoticons, images and files; GetInputContent writes an image as
    /// [img=path] and an emoticon as [ico=code], the form QLChatMessageControl shows
    /// </summary>
    public class QLRichTextBox : RichTextBox
    {
        /// <summary>
        /// 处理表情码: given the code of an [ico=code] in added text, returns true when it inserted
        /// the emoticon itself
        /// </summary>
        public Func<string, bool> HandleIcoCodeAction { get; set; }

        /// <summary>
        /// 插入图片; a non-empty code marks an emoticon
        /// </summary>
        public void AddImage(string path, string code)
        {
            var image = new Image
            {
                Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute)),
                Tag = string.IsNullOrEmpty(code) ? $"[img={path}]" : $"[ico={code}]",
                Stretch = System.Windows.Media.Stretch.Uniform,
                MaxWidth = string.IsNullOrEmpty(code) ? 200 : 24
            };
            CaretPosition = new InlineUIContainer(image, InsertionPosition()).ElementEnd;
        }

        /// <summary>
        /// 插入文件
        /// </summary>
        public void AddFile(string path)
        {
            var file = new FileInfo(path);
            var viewer = new QLFileViewer { FilePath = path, FileName = file.Name, FileSize = file.Length, FileExtension = file.Extension };
            CaretPosition = new InlineUIContainer(viewer, InsertionPosition()).ElementEnd;
        }

        /// <summary>
        /// 插入文本; each [ico=code] goes to HandleIcoCodeAction and stays text when not handled
        /// </summary>
        public void AddText(string text)
        {
            foreach (var part in Regex.Split(text ?? string.Empty, @"(\[ico=[^\]]+\])"))
            {
                var code = Regex.Match(part, @"^\[ico=([^\]]+)\]$");
                if (part.Length == 0 || (code.Success && HandleIcoCodeAction != null && HandleIcoCodeAction(code.Groups[1].Value)))
                {
                    continue;
                }
                CaretPosition = new Run(part, InsertionPosition()).ElementEnd;
            }
        }

        /// <summary>
        /// 过滤出存在的文件
        /// </summary>
        public IEnumerable<string> IsLegalFiles(IEnumerable<string> files)
        {
            return files.Where(File.Exists).ToList();
        }

        /// <summary>
        /// 没有文字、图片和文件
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(new TextRange(Document.ContentStart, Document.ContentEnd).Text) && !Inlines().OfType<InlineUIContainer>().Any();
        }

        /// <summary>
        /// 获取输入内容: text with emoticons as [ico=code] and, when isSupportTextImageInline, images
        /// as [img=path]; images and files are also listed (a pasted picture is saved to a
        /// temporary PNG first).
        /// </summary>
        public string GetInputContent(out IList<string> localImgList, out IList<string> httpImgList, out IList<string> fileList, bool isSupportTextImageInline)
        {
            localImgList = new List<string>();
            httpImgList = new List<string>();
            fileList = new List<string>();
            var content = new StringBuilder();
            foreach (var block in Document.Blocks)
            {
                if (content.Length > 0)
                {
                    content.Append("\r\n");
                }
                foreach (var inline in (block as Paragraph)?.Inlines ?? Enumerable.Empty<Inline>())
                {
                    if (inline is Run run)
                    {
                        content.Append(run.Text);
                    }
                    else if (inline is LineBreak)
                    {
                        content.Append("\r\n");
                    }
                    else if (inline is InlineUIContainer container && container.Child is QLFileViewer file)
                    {
                        fileList.Add(file.FilePath);
                    }
                    else if (inline is InlineUIContainer picture && picture.Child is Image image)
                    {
                        string token = image.Tag as string ?? $"[img={SavePasted(image)}]";
                        if (token.StartsWith("[img="))
                        {
                            string path = token.Substring(5, token.Length - 6);
                            (path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? httpImgList : localImgList).Add(path);
                            if (!isSupportTextImageInline)
                            {
                                continue;
                            }
                        }
                        content.Append(token);
                    }
                }
            }
            return content.ToString();
        }

        private IEnumerable<Inline> Inlines()
        {
            return Document.Blocks.OfType<Paragraph>().SelectMany(p => p.Inlines);
        }

        private TextPointer InsertionPosition()
        {
            if (Document.Blocks.Count == 0)
            {
                Document.Blocks.Add(new Paragraph());
                CaretPosition = Document.ContentEnd;
            }
            return CaretPosition.GetInsertionPosition(LogicalDirection.Forward);
        }

        /// <summary>
        /// Saves a picture pasted from the clipboard (a screenshot) as a PNG and tags it.
        /// </summary>
        private static string SavePasted(Image image)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)image.Source));
            using (var stream = File.Create(path))
            {
                encoder.Save(stream);
            }
            image.Tag = $"[img={path}]";
            return path;
        }
    }
}
