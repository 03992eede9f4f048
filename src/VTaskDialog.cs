using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// Windows Vista 起提供的任务对话框（comctl32 的 TaskDialog）
    /// </summary>
    internal static class VTaskDialog
    {
        /// <summary>
        /// 任务对话框的按钮
        /// </summary>
        [Flags]
        public enum TaskDialogButton
        {
            OK = 0x01,
            Yes = 0x02,
            No = 0x04,
            Cancel = 0x08,
            Retry = 0x10,
            Close = 0x20
        }

        /// <summary>
        /// 任务对话框的图标
        /// </summary>
        public enum TaskDialogIcon
        {
            Warning = 0xFFFF,
            Error = 0xFFFE,
            Information = 0xFFFD,
            Shield = 0xFFFC
        }

        /// <summary>
        /// 任务对话框的结果（按下的按钮）
        /// </summary>
        public enum TaskDialogResult
        {
            OK = 1,
            Cancel = 2,
            Retry = 4,
            Yes = 6,
            No = 7,
            Close = 8
        }

        // PreserveSig = false: a failed HRESULT throws and the pressed button is the return value.
        [DllImport("comctl32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern int TaskDialog(IntPtr hwndOwner, IntPtr hInstance, string pszWindowTitle, string pszMainInstruction, string pszContent, int dwCommonButtons, IntPtr pszIcon);

        /// <summary>
        /// 当前系统是否提供任务对话框（Windows Vista 及以后的版本）
        /// </summary>
        public static bool CanUseTaskDialog()
        {
            // Under Mono on Linux the major version is the kernel's, so the platform is checked too.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// 在活动窗口之上显示任务对话框，返回按下的按钮
        /// </summary>
        public static TaskDialogResult ShowTaskDialog(string content, string windowTitle, string mainInstruction, TaskDialogButton buttons, TaskDialogIcon icon)
        {
            Form owner = Form.ActiveForm;
            return (TaskDialogResult)TaskDialog(owner == null ? IntPtr.Zero : owner.Handle, IntPtr.Zero, windowTitle, mainInstruction, content, (int)buttons, new IntPtr((int)icon));
        }
    }
}
