/*
 * Each test opens a window the way a user would, by calling frmMain's own handlers through
 * TestEnv.Call or by raising protected events through Raise. It then acts on the opened form's
 * public controls and checks the result in the form, in the settings and in the engine or its
 * channel. Values a window saved are read only after the setting's Update, and a cancel is checked
 * by the absence of the settings files. Every test that starts the main window ends with
 * TestEnv.ExitMain.
 */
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
    public class FormsTests : IClassFixture<MusicServiceFixture>
    {
        /// <summary>
        /// Taking the fixture ties the class to the one instance xunit builds before its tests;
        /// nothing else is needed from it.
        /// </summary>
        public FormsTests(MusicServiceFixture fx)
        {
        }

        static void Raise(Control c, string on, EventArgs e)
        {
            // The handler is looked up on Control, so on must name a protected instance method
            // Control declares; the virtual call still runs any override in the control's own
            // class.
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        [Fact]
        public void ConfigOnTheDesktopLyricTabSavesAndAppliesOnOK()
        {
            frmMain fm = TestEnv.StartMain();
            // The desktop-lyric menu item opens the settings window on its second tab, index 1.
            TestEnv.Call(fm, "mnuDesktopLyricConfig_Click");
            frmConfig fc = Application.OpenForms.OfType<frmConfig>().Single();
            Assert.Equal(1, fc.tabControl1.SelectedIndex);
            // What the colour dialog puts in.
            fc.btnDTextColor.BackColor = Color.FromArgb(10, 20, 30);
            // A modifier alone is no hotkey and leaves the slot as it was.
            Raise(fc.txtHotKeys[1], "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.ControlKey));
            Assert.Equal("Ctrl + Alt + F5", fc.txtHotKeys[1].Text);
            // A full chord with a key replaces the slot's text with its readable form.
            Raise(fc.txtHotKeys[1], "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.F9));
            Assert.Equal("Ctrl + Shift + F9", fc.txtHotKeys[1].Text);
            // OK saves and closes, so the form is disposed afterwards.
            fc.btnOK.PerformClick();

            Assert.True(fc.IsDisposed);
            // The values saved by OK are taken in through Update before they are compared.
            StandardSetting.Update();
            LyricShowSetting.Update();
            // Slot 1 of the |-separated list holds three flags and the key code; 120 is
            // (int)Keys.F9.
            Assert.Equal("True,True,False,120", StandardSetting.HotKeys.Split('|')[1]);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), LyricShowSetting.DTextColor.ToArgb());
            // The main window has registered the new key, so it is taken.
            Assert.Equal(0u, HotKey.RegisterHotKey(IntPtr.Zero, 1, (uint)(HotKey.KeyFlags.MOD_CONTROL | HotKey.KeyFlags.MOD_SHIFT), (uint)Keys.F9));
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void ConfigCancelWritesAndChangesNothing()
        {
            frmMain fm = TestEnv.StartMain();
            // Opened from the config button instead, the window starts on the first tab.
            TestEnv.Call(fm, "btnConfig_Click", fm);
            frmConfig fc = Application.OpenForms.OfType<frmConfig>().Single();
            Assert.Equal(0, fc.tabControl1.SelectedIndex);
            // The current values are kept so the test can show that Cancel leaves them as they
            // were.
            string keys = StandardSetting.HotKeys;
            int color = LyricShowSetting.DTextColor.ToArgb();
            fc.chkTopMost.Checked = true;
            fc.btnDTextColor.BackColor = Color.FromArgb(10, 20, 30);
            Raise(fc.txtHotKeys[1], "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.F8));
            fc.btnCancel.PerformClick();

            Assert.True(fc.IsDisposed);
            // Cancel must write neither settings file, though three controls were changed.
            Assert.False(File.Exists(StandardSetting.FileName) || File.Exists(LyricShowSetting.FileName));
            Assert.Equal(keys, StandardSetting.HotKeys);
            Assert.Equal(color, LyricShowSetting.DTextColor.ToArgb());
            // TopMost was ticked in the window, but neither the setting nor the main form took it.
            Assert.False(StandardSetting.TopMost || fm.TopMost);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void CloseQuestionReturnsTheChoice()
        {
            frmMain fm = TestEnv.StartMain();
            bool asked = false;
            // OnDialog handles the next frmCloseEvent shown: it notes whether the close choice was
            // preselected and cancels, so the window stays and CloseEvent stays 0.
            TestEnv.OnDialog<frmCloseEvent>(fce => { asked = fce.rdoClose.Checked; fce.btnCancel.PerformClick(); });
            fm.Close();
            Assert.True(asked);
            Assert.True(fm.Visible);
            Assert.Equal(0, StandardSetting.CloseEvent);

            // rdoNotify with chkNotAgain hides the main window without disposing it and saves
            // CloseEvent as 1.
            TestEnv.OnDialog<frmCloseEvent>(fce => { fce.rdoNotify.Checked = true; fce.chkNotAgain.Checked = true; fce.btnOK.PerformClick(); });
            fm.Close();
            Assert.False(fm.IsDisposed || fm.Visible);
            StandardSetting.Update();
            Assert.Equal(1, StandardSetting.CloseEvent);
            // The tray menu's 显示主窗口 brings it back.
            TestEnv.Field<MenuItem>(fm, "mnuMainVisible").PerformClick();
            Assert.True(fm.Visible);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void PlayTipShowsTheSongPutsInTheCachedCoverAndClosesItself()
        {
            // The album id mt1 is what names the cached cover, mt1.jpg in the thumbnail cache.
            Song s = Song.Create("t1", "夜航", new Artists(new[] { new Artist("a1", "陈默") }), new Album("mt1", "城市"), 100, true, true, "");
            string cover = Helper.GetCachePath(Helper.CacheType.Thumbnail, "mt1.jpg");
            frmPlayTip pt = new frmPlayTip(s);
            Assert.Equal("夜航", pt.lblName.Text);
            // With no cover cached yet, ImageOK leaves the picture empty.
            pt.ImageOK();
            Assert.Null(pt.pictureBox1.Image);
            using (Bitmap b = new Bitmap(40, 30)) b.Save(cover, ImageFormat.Jpeg);
            // Once the file exists, the same call loads it at its own 40 × 30 size.
            pt.ImageOK();
            Assert.Equal(new Size(40, 30), pt.pictureBox1.Image.Size);
            File.Delete(cover);
            pt.Show();
            // The tip has to dispose itself within 8000 ms of being shown.
            TestEnv.Pump(() => pt.IsDisposed, 8000);
        }

        [Fact]
        public void EqualizerEffectAndBandReachTheEngineAndFXSetting()
        {
            frmMain fm = TestEnv.StartMain();
            TestEnv.Call(fm, "btnEQ_Click");
            Assert.True(fm.feq.Visible);
            string file = BassEngineTests.Mp3(BassEngineTests.NewFile(), 10);
            fm.be.Load(file, "歌");
            fm.feq.chkEcho.Checked = true;
            // The 250 Hz slider dragged to its top.
            Raise(fm.feq.bands[3], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 0, 0));
            Raise(fm.feq.bands[3], "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 0, 0));

            var fx = Bass.GetChannelFX(fm.be.Handle);
            // Index 3 of the PARAMEQ run is the slider's band, as in BassEngineTests.
            BASS_DX8_PARAMEQ band = (BASS_DX8_PARAMEQ)Bass.BASS_FXGetParameters(fx.Where(f => f.Value == BASSFXType.BASS_FX_DX8_PARAMEQ).ElementAt(3).Key);
            Assert.Equal(15f, band.fGain);
            // FXSetting holds both the enabled effect names and the band gains; Update comes
            // before they are read.
            FXSetting.Update();
            Assert.Equal(new[] { "Echo" }, FXSetting.EnabledDsp);
            Assert.Equal(15f, FXSetting.EQ[3]);
            // A new Load must carry the echo ticked in the window onto the fresh stream.
            fm.be.Load(file, "歌");
            Assert.Contains(Bass.GetChannelFX(fm.be.Handle), f => f.Value == BASSFXType.BASS_FX_DX8_ECHO);

            // Closing hides it, and the button shows the same window again.
            fm.feq.Close();
            Assert.False(fm.feq.IsDisposed || fm.feq.Visible);
            TestEnv.Call(fm, "btnEQ_Click");
            Assert.True(fm.feq.Visible);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void MiniPlayerMirrorsTheVolumeAndClosingBringsBackTheMainWindow()
        {
            frmMain fm = TestEnv.StartMain();
            // Mini mode hides the main window; fm.fm is the mini player, whose volume bar must
            // mirror the main one both ways.
            TestEnv.Call(fm, "btnGotoMiniMode_Click");
            Assert.False(fm.Visible);
            foreach (double v in new[] { 0.3, 0.2 })
            {
                fm.fm.tVolume.Value = v;
                Assert.Equal(v, fm.be.Volume);
                Assert.Equal(v, fm.tVolume.Value);
                // The main bar set to v + 0.5, 0.8 and then 0.7, has to reach the mini bar too.
                fm.tVolume.Value = v + 0.5;
                Assert.Equal(v + 0.5, fm.fm.tVolume.Value);
            }
            // Closing the mini player hides it rather than disposing it, and shows the main window
            // again.
            fm.fm.Close();
            Assert.False(fm.fm.IsDisposed || fm.fm.Visible);
            Assert.True(fm.Visible);
            TestEnv.ExitMain(fm);
        }
    }
}
