/*
 * Entry point that loads the four settings holders and then runs the main window, plus a helper
 * that forwards songs to that window.
 */
using System;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;

namespace GMusicBox
{
    static class Program
    {
        /// <summary>
        /// 音乐榜单的地址
        /// </summary>
        internal static string[] Charts = new string[]
        {
            "http://www.google.cn/music/chartlisting?q=newsongs&output=xml",
            "http://www.google.cn/music/chartlisting?q=hotsongs&output=xml",
            "http://www.google.cn/music/chartlisting?q=chinese&output=xml"
        };

        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The settings' Data is null until Update runs.
            LyricShowSetting.Update();
            MainSetting.Update();
            StandardSetting.Update();
            FXSetting.Update();
            // All four Update calls come first, so each holder's Data is loaded before any window
            // is created.
            Application.Run(new frmMain());
        }

        /// <summary>
        /// 把歌曲交给主窗口的下载列表
        /// </summary>
        internal static void AddTask(Song[] songs)
        {
            // Hands the songs to the first open frmMain only; if none is open, the songs are
            // dropped without notice.
            foreach (Form f in Application.OpenForms)
            {
                if (f is frmMain)
                {
                    ((frmMain)f).AddTask(songs);
                    return;
                }
            }
        }
    }
}
