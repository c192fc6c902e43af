/*
 * Exposes the Win32 ShellExecute function from shell32 with Unicode strings, so callers can open a
 * file or link with its associated program.
 */
using System;
using System.Runtime.InteropServices;

namespace FENVEVEX.QL.Common
{
    /// <summary>
    /// 调用系统外壳打开文件或链接
    /// </summary>
    public static class ShellExecuteHelper
    {
        /// <summary>
        /// 窗口显示方式
        /// </summary>
        public enum ShowCommands : int
        {
            /// <summary>
            /// Value 1 shows the started window at its normal size and position.
            /// </summary>
            SW_NORMAL = 1
        }

        /// <summary>
        /// shell32 ShellExecute
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);
    }
}
