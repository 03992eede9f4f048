using System;
using System.Runtime.InteropServices;

namespace GMusicBox.Core
{
    /// <summary>
    /// ListView 所用的 Windows API（uxtheme、user32）
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// 为窗口设置视觉主题（如 "explorer"）
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

        /// <summary>
        /// 显示或隐藏滚动条（wBar 为 0 时是水平滚动条）
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, int bShow);
    }
}
