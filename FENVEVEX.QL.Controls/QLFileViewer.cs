using System;
using System.Windows;
using System.Windows.Controls;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 文件预览
    /// </summary>
    [StyleTypedProperty(Property = "Style", StyleTargetType = typeof(QLFileViewer))]
    public class QLFileViewer : Control
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register(
          "FileName",
          typeof(string),
          typeof(QLFileViewer),
          new PropertyMetadata(""));

        /// <summary>
        /// 文件大小
        /// </summary>
        public static readonly DependencyProperty FileSizeProperty = DependencyProperty.Register(
          "FileSize",
          typeof(long),
          typeof(QLFileViewer));

        /// <summary>
        /// 文件扩展名
        /// </summary>
        public static readonly DependencyProperty FileExtensionProperty = DependencyProperty.Register(
          "FileExtension",
          typeof(string),
          typeof(QLFileViewer),
          new PropertyMetadata(""));

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            // The default is "", so an unset name reads as an empty string; a null name reads as null.
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize
        {
            // The property is registered without metadata, so an unset size reads as 0.
            get { return Convert.ToInt64(GetValue(FileSizeProperty)); }
            set { SetValue(FileSizeProperty, value); }
        }

        /// <summary>
        /// 文件扩展名
        /// </summary>
        public string FileExtension
        {
            get { return (string)GetValue(FileExtensionProperty); }
            set { SetValue(FileExtensionProperty, value); }
        }

        /// <summary>
        /// The look comes from the default style keyed by this type. Without such a style the
        /// control renders nothing.
        /// </summary>
        static QLFileViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QLFileViewer), new FrameworkPropertyMetadata(typeof(QLFileViewer)));
        }
    }
}
