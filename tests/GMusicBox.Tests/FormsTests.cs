using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BassStandIn;
using GMusicBox.Core;
using GMusicBox.Core.Setting;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>
    /// The windows the main window opens, run through frmMain under Xvfb (its chart loaders ask
    /// the music service stand-in).
    /// </summary>
    public class FormsTests : IClassFixture<MusicServiceFixture>, IDisposable
    {
        public FormsTests(MusicServiceFixture fx)
        {
            Dispose();
        }

        /// <summary>Each test starts without the setting files these tests write.</summary>
        public void Dispose()
        {
            TestEnv.Init();
            foreach (string f in new[] { StandardSetting.FileName, LyricShowSetting.FileName, FXSetting.FileName }) File.Delete(f);
            TestEnv.Init();
        }

        static void Pump(int ms, Func<bool> until = null)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (w.ElapsedMilliseconds < ms && (until == null || !until())) Application.DoEvents();
        }

        /// <summary>Runs one of the main window's private event handlers.</summary>
        static void Call(object o, string handler, object sender = null)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new[] { sender, EventArgs.Empty });
        }

        static void Raise(Control c, string on, EventArgs e)
        {
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static object Field(frmMain fm, string name)
        {
            return typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
        }

        /// <summary>Lets the chart loaders end and frees the hotkeys, the engine and the window.</summary>
        static void Quit(frmMain fm)
        {
            ((System.Threading.Thread)Field(fm, "initChart")).Join(5000);
            ((System.Threading.Thread)Field(fm, "initTopic")).Join(5000);
            HotKey hk = (HotKey)Field(fm, "hotkey");
            if (hk != null) hk.UnregisterHotkeys();
            fm.be.Free();
            fm.Dispose();
        }

        [Fact]
        public void ConfigOnTheDesktopLyricTabSavesAndAppliesOnOK()
        {
            frmMain fm = new frmMain();
            Call(fm, "mnuDesktopLyricConfig_Click");
            frmConfig fc = Application.OpenForms.OfType<frmConfig>().Single();
            Assert.Equal(1, fc.tabControl1.SelectedIndex);
            // What the colour dialog puts in.
            fc.btnDTextColor.BackColor = Color.FromArgb(10, 20, 30);
            // A modifier alone is no hotkey and leaves the slot as it was.
            Raise(fc.txtHotKeys[1], "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.ControlKey));
            Assert.Equal("Ctrl + Alt + F5", fc.txtHotKeys[1].Text);
            Raise(fc.txtHotKeys[1], "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.F9));
            Assert.Equal("Ctrl + Shift + F9", fc.txtHotKeys[1].Text);
            fc.btnOK.PerformClick();

            Assert.True(fc.IsDisposed);
            StandardSetting.Update();
            LyricShowSetting.Update();
            Assert.Equal("True,True,False,120", StandardSetting.HotKeys.Split('|')[1]);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), LyricShowSetting.DTextColor.ToArgb());
            // The main window has registered the new key, so it is taken.
            Assert.Equal(0u, HotKey.RegisterHotKey(IntPtr.Zero, 1, (uint)(HotKey.KeyFlags.MOD_CONTROL | HotKey.KeyFlags.MOD_SHIFT), (uint)Keys.F9));
            Quit(fm);
        }

        [Fact]
        public void ConfigCancelWritesAndChangesNothing()
        {
            frmMain fm = new frmMain();
            Call(fm, "btnConfig_Click", fm);
            frmConfig fc = Application.OpenForms.OfType<frmConfig>().Single();
            Assert.Equal(0, fc.tabControl1.SelectedIndex);
            string keys = StandardSetting.HotKeys;
            int color = LyricShowSetting.DTextColor.ToArgb();
            fc.chkTopMost.Checked = true;
            fc.btnDTextColor.BackColor = Color.FromArgb(10, 20, 30);
            Raise(fc.txtHotKeys[1], "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.F8));
            fc.btnCancel.PerformClick();

            Assert.True(fc.IsDisposed);
            Assert.False(File.Exists(StandardSetting.FileName) || File.Exists(LyricShowSetting.FileName));
            Assert.Equal(keys, StandardSetting.HotKeys);
            Assert.Equal(color, LyricShowSetting.DTextColor.ToArgb());
            Assert.False(StandardSetting.TopMost || fm.TopMost);
            Quit(fm);
        }

        /// <summary>Closes the main window and answers the question with the given buttons.</summary>
        static void CloseAndAnswer(frmMain fm, Action<frmCloseEvent> answer)
        {
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                frmCloseEvent fce = Application.OpenForms.OfType<frmCloseEvent>().FirstOrDefault();
                if (fce == null) return;
                t.Stop();
                answer(fce);
            };
            t.Start();
            fm.Close();
            t.Dispose();
        }

        [Fact]
        public void CloseQuestionReturnsTheChoice()
        {
            frmMain fm = new frmMain();
            fm.Show();
            Pump(300);
            CloseAndAnswer(fm, fce => { Assert.True(fce.rdoClose.Checked); fce.btnCancel.PerformClick(); });
            Assert.True(fm.Visible);
            Assert.Equal(0, StandardSetting.CloseEvent);

            CloseAndAnswer(fm, fce => { fce.rdoNotify.Checked = true; fce.chkNotAgain.Checked = true; fce.btnOK.PerformClick(); });
            Assert.False(fm.IsDisposed || fm.Visible);
            StandardSetting.Update();
            Assert.Equal(1, StandardSetting.CloseEvent);
            Quit(fm);
        }

        [Fact]
        public void PlayTipShowsTheSongPutsInTheCachedCoverAndClosesItself()
        {
            Song s = Song.Create("t1", "夜航", new Artists(new[] { new Artist("a1", "陈默") }), new Album("mt1", "城市"), 100, true, true, "");
            string cover = Helper.GetCachePath(Helper.CacheType.Thumbnail, "mt1.jpg");
            frmPlayTip pt = new frmPlayTip(s);
            Assert.Equal("夜航", pt.lblName.Text);
            pt.ImageOK();
            Assert.Null(pt.pictureBox1.Image);
            using (Bitmap b = new Bitmap(40, 30)) b.Save(cover, ImageFormat.Jpeg);
            pt.ImageOK();
            Assert.Equal(new Size(40, 30), pt.pictureBox1.Image.Size);
            File.Delete(cover);
            pt.Show();
            Pump(8000, () => pt.IsDisposed);
            Assert.True(pt.IsDisposed);
        }

        [Fact]
        public void EqualizerEffectAndBandReachTheEngineAndFXSetting()
        {
            frmMain fm = new frmMain();
            fm.Show();
            Pump(300);
            Call(fm, "btnEQ_Click");
            Assert.True(fm.feq.Visible);
            string file = BassEngineTests.Mp3(BassEngineTests.NewFile(), 10);
            fm.be.Load(file, "歌");
            fm.feq.chkEcho.Checked = true;
            // The 250 Hz slider dragged to its top.
            Raise(fm.feq.bands[3], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 0, 0));
            Raise(fm.feq.bands[3], "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 0, 0));

            var fx = Bass.GetChannelFX(fm.be.Handle);
            BASS_DX8_PARAMEQ band = (BASS_DX8_PARAMEQ)Bass.BASS_FXGetParameters(fx.Where(f => f.Value == BASSFXType.BASS_FX_DX8_PARAMEQ).ElementAt(3).Key);
            Assert.Equal(15f, band.fGain);
            FXSetting.Update();
            Assert.Equal(new[] { "Echo" }, FXSetting.EnabledDsp);
            Assert.Equal(15f, FXSetting.EQ[3]);
            fm.be.Load(file, "歌");
            Assert.Contains(Bass.GetChannelFX(fm.be.Handle), f => f.Value == BASSFXType.BASS_FX_DX8_ECHO);

            // Closing hides it, and the button shows the same window again.
            fm.feq.Close();
            Assert.False(fm.feq.IsDisposed || fm.feq.Visible);
            Call(fm, "btnEQ_Click");
            Assert.True(fm.feq.Visible);
            Quit(fm);
        }

        [Fact]
        public void MiniPlayerMirrorsTheVolumeAndClosingBringsBackTheMainWindow()
        {
            frmMain fm = new frmMain();
            fm.Show();
            Call(fm, "btnGotoMiniMode_Click");
            Pump(300);
            Assert.False(fm.Visible);
            foreach (double v in new[] { 0.3, 0.2 })
            {
                fm.fm.tVolume.Value = v;
                Assert.Equal(v, fm.be.Volume);
                Assert.Equal(v, fm.tVolume.Value);
                fm.tVolume.Value = v + 0.5;
                Assert.Equal(v + 0.5, fm.fm.tVolume.Value);
            }
            fm.fm.Close();
            Assert.False(fm.fm.IsDisposed || fm.fm.Visible);
            Assert.True(fm.Visible);
            Quit(fm);
        }
    }
}
