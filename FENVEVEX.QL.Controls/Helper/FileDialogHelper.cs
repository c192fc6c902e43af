/*
 * Wraps the standard open-file and folder-browser dialogs so callers get plain paths back. The
 * file pickers use the WPF-side OpenFileDialog, whose ShowDialog returns a nullable bool that is
 * compared with true. Folder selection uses the Windows Forms FolderBrowserDialog and compares its
 * result with DialogResult.OK. A cancelled dialog is reported differently per method: an empty
 * string for a single file or a folder, and null for multiple files.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace FENVEVEX.QL.Controls.Helper
{
    /// <summary>
    /// 本地文件系统对话框帮助类
    /// </summary>
    public class FileDialogHelper
    {

        /// <summary>
        /// Shell32 entry points: ILCreateFromPathW builds an item ID list from a path,
        /// SHOpenFolderAndSelectItems opens Explorer with items selected, and ILFree releases a
        /// list made by ILCreateFromPathW.
        /// </summary>
        [DllImport("shell32.dll", ExactSpelling = true)]
        private static extern void ILFree(System.IntPtr pidlList);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern System.IntPtr ILCreateFromPathW(string pszPath);

        [DllImport("shell32.dll", ExactSpelling = true)]
        private static extern int SHOpenFolderAndSelectItems(System.IntPtr pidlList, uint cild, System.IntPtr children, uint dwFlags);

        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="filter">格式：文件描述|文件格式,例：视频文件(*.mp4;*.flv)|*.mp4;*.flv</param>
        /// <returns>文件路径</returns>
        public static string SelectFile(string filter)
        {
            string path = string.Empty;
            OpenFileDialog fileDialog = new OpenFileDialog();
            // A null or empty filter leaves Filter unset, so the dialog offers no file-type list.
            if (!string.IsNullOrEmpty(filter))
            {
                fileDialog.Filter = filter;
            }

            if (fileDialog.ShowDialog() == true)//显示对话框
            {
                path = fileDialog.FileName;//获取文件路径
            }

            return path;
        }

        public static IList<string> SelectMultiFile(string filter)
        {
            IList<string> fileList = null;
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                Multiselect = true
            };
            if (!string.IsNullOrEmpty(filter))
            {
                fileDialog.Filter = filter;
            }

            if (fileDialog.ShowDialog() == true)//显示对话框
            {
                // FileNames holds every selected path; on cancel fileList stays null rather than
                // an empty list.
                fileList = fileDialog.FileNames;//获取文件路径
            }

            return fileList;
        }

        /// <summary>
        /// 选择文件夹
        /// </summary>
        /// <returns>文件路径</returns>
        public static string SelectFolder()
        {
            // The using block disposes the Windows Forms dialog on both the OK and the cancel
            // path.
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;//获取文件夹路径
                }
            }

            return string.Empty;
        }
    }
}
