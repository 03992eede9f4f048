using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using GMusicBox.Core;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>The first commit's Windows API callers, run through stubs/win32 under Xvfb.</summary>
    public class Win32Tests
    {

        [Fact]
        public void DetailsListViewPaintsOnAShownForm()
        {
            Exception error = null;
            ThreadExceptionEventHandler h = (s, e) => error = e.Exception;
            Application.ThreadException += h;
            try
            {
                using (Form f = new Form())
                {
                    GMusicBox.ListView lv = new GMusicBox.ListView { View = View.Details, Dock = DockStyle.Fill, NeverShowHScrollBar = true };
                    lv.Columns.Add("歌曲", 300);
                    lv.Columns.Add("歌手", 300);
                    lv.Items.Add(new ListViewItem(new[] { "第一首", "甲" }));
                    lv.Items.Add(new ListViewItem(new[] { "第二首", "乙" }));
                    f.Controls.Add(lv);
                    f.Show();
                    TestEnv.Pump(500);
                    lv.Refresh();
                    TestEnv.Pump(200);
                }
            }
            finally { Application.ThreadException -= h; }
            Assert.Null(error);
        }

        [Fact]
        public void PerPixelAlphaBlendFormTakesABitmap()
        {
            using (PerPixelAlphaBlendForm f = new PerPixelAlphaBlendForm())
            using (Bitmap b = new Bitmap(300, 60, PixelFormat.Format32bppArgb))
            {
                f.Show();
                TestEnv.Pump(200);
                using (Graphics g = Graphics.FromImage(b)) g.DrawString("歌词", SystemFonts.DefaultFont, Brushes.Yellow, 0, 0);
                f.SetBitmap(b);
                f.SetBitmap(b, 128);
                TestEnv.Pump(100);
            }
        }

        [Fact]
        public void HotKeyRaisesOnlyForItsIdAndFreesTheKey()
        {
            using (Form f = new Form())
            {
                HotKey hk = new HotKey(f.Handle);
                int got = 0;
                hk.OnHotKey += id => got = id;
                int key = hk.RegisterHotkey(Keys.F9, HotKey.KeyFlags.MOD_CONTROL | HotKey.KeyFlags.MOD_ALT);
                Assert.InRange(key, 0xC000, 0xFFFF);

                Message m = Message.Create(f.Handle, 0x0312, new IntPtr(key + 1), IntPtr.Zero);
                Assert.False(hk.PreFilterMessage(ref m));
                Assert.Equal(0, got);
                m.WParam = new IntPtr(key);
                Assert.True(hk.PreFilterMessage(ref m));
                Assert.Equal(key, got);

                // The key is taken until UnregisterHotkeys, which also deletes the atom.
                uint mods = (uint)(HotKey.KeyFlags.MOD_CONTROL | HotKey.KeyFlags.MOD_ALT);
                Assert.Equal(0u, HotKey.RegisterHotKey(f.Handle, 1, mods, (uint)Keys.F9));
                hk.UnregisterHotkeys();
                Assert.Equal((uint)key, HotKey.GlobalDeleteAtom((uint)key));
                Assert.Equal(1u, HotKey.RegisterHotKey(f.Handle, 1, mods, (uint)Keys.F9));
                Assert.Equal(1u, HotKey.UnregisterHotKey(f.Handle, 1));
            }
        }

        [Fact]
        public void TaskDialogOnlyOnWindows()
        {
            // The tests run under Mono on Linux, which reports the kernel's version (often 6 or more).
            Assert.False(VTaskDialog.CanUseTankDialog());
        }
    }
}
