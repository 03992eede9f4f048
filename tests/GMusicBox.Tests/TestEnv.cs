using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GMusicBox.Core.Setting;
using Xunit;

// Settings, forms and the audio engine are process-wide state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GMusicBox.Tests
{
    /// <summary>
    /// Points the program's settings folder (ApplicationData\GMusicBox) at a fresh temporary folder
    /// and loads every setting file from it, as Program.Main does.
    /// </summary>
    static class TestEnv
    {
        static string root;

        /// <param name="fresh">whether to start over in a new empty folder</param>
        public static string Init(bool fresh = false)
        {
            if (root == null || fresh)
            {
                root = Path.Combine(Path.GetTempPath(), "gmb-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(root);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            }
            LyricShowSetting.Update();
            MainSetting.Update();
            StandardSetting.Update();
            FXSetting.Update();
            Directory.CreateDirectory(Settings.SettingSavePath);
            return Settings.SettingSavePath;
        }

        /// <summary>
        /// Runs the message loop (timers, events marshalled to the UI) until the condition holds;
        /// fails after the timeout.
        /// </summary>
        public static void Pump(Func<bool> until, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end) throw new TimeoutException("the condition did not come true in " + timeoutMs + " ms");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
