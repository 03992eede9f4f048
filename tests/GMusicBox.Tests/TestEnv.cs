using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GMusicBox.Core.Setting;
using Xunit;

// Settings, forms and the audio engine are process-wide state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GMusicBox.Tests
{
    /// <summary>
    /// Points the program's settings folder (ApplicationData\GMusicBox) at a temporary folder and
    /// loads every setting file from it, as Program.Main does; and what the window tests share.
    /// </summary>
    static class TestEnv
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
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

        /// <summary>
        /// Runs the message loop for a while.
        /// </summary>
        public static void Pump(int ms)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (w.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// Runs one of a window's private event handlers.
        /// </summary>
        public static object Call(object o, string handler, object sender = null, EventArgs e = null)
        {
            return o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { sender, e ?? EventArgs.Empty });
        }

        /// <summary>
        /// The checkout's top folder, above the test's build output.
        /// </summary>
        public static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "frmMain.cs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Puts the opener stand-in (stubs/desktop/xdg-open) first on PATH with a new empty log;
        /// returns the lines logged so far, once there are as many as expected.
        /// </summary>
        public static Func<int, string[]> Opener()
        {
            string desktop = Path.Combine(Root(), "stubs", "desktop");
            string log = Path.Combine(Path.GetTempPath(), "gmb-opened-" + Guid.NewGuid().ToString("N") + ".log");
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(desktop + ":")) Environment.SetEnvironmentVariable("PATH", desktop + ":" + path);
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            return n =>
            {
                Pump(() => File.Exists(log) && File.ReadAllLines(log).Length >= n, 5000);
                return File.ReadAllLines(log);
            };
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// Answers the next modal dialog of type T (a message box is a Form under Mono) once it shows.
        /// </summary>
        public static void OnDialog<T>(Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && x.Modal);
                if (f == null) return;
                t.Dispose();
                answer(f);
            };
            t.Start();
        }

        /// <summary>
        /// A fresh settings folder unless kept, then the main window shown with its charts and
        /// topic lists loaded from the music service stand-in.
        /// </summary>
        public static frmMain StartMain(bool keepSettings = false)
        {
            Init(!keepSettings);
            frmMain fm = new frmMain();
            fm.Show();
            Pump(() => fm.lvwCharts.Items.Count == 3 && fm.lvwTopiclistings.Items.Count == 3);
            return fm;
        }

        /// <summary>
        /// The tray menu's exit, which closes without asking, then the windows the main one made.
        /// </summary>
        public static void ExitMain(frmMain fm)
        {
            // A song still loading would go on writing into the next test's settings folder.
            Pump(() => !Field<System.ComponentModel.BackgroundWorker>(fm, "backgroundWorker1").IsBusy);
            Call(fm, "mnuExit_Click");
            foreach (Form f in new Form[] { fm.fder, fm.feq, fm.fm, fm.lyricShow1.fdl, fm }) f.Dispose();
        }
    }
}
