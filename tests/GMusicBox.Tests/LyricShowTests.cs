/*
 * Tests LyricShow, the lyric view frmMain holds, with its desktop overlay frmDesktopLyric and the
 * lyric files behind them. Shown builds the view on a visible form and gives it an Overlay. That
 * subclass keeps a copy of each bitmap handed to SetBitmap instead of drawing it. A test sets
 * Duration and CurrentProgress, then checks the line chosen, through the private nowline field, or
 * the pixels pushed. Write puts each lyric file in the settings folder as UTF-8. Duration is set
 * after the lyric, because the last line's end and a plain-text lyric's timing both come from it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;
using Xunit;

namespace GMusicBox.Tests
{
    public class LyricShowTests
    {
        /// <summary>The overlay with what it pushes to the layered window kept.</summary>
        class Overlay : frmDesktopLyric
        {
            /// <summary>
            /// A copy made here, independent of the bitmap the caller goes on using.
            /// </summary>
            public Bitmap Pushed;
            /// <summary>
            /// The byte passed with the bitmap, out of 255; it hides Form.Opacity.
            /// </summary>
            public byte Opacity;
            public override void SetBitmap(Bitmap bitmap, byte opacity)
            {
                Pushed = new Bitmap(bitmap);
                Opacity = opacity;
            }
            /// <summary>
            /// CreateParams is protected; this exposes the extended style the window is created
            /// with.
            /// </summary>
            public int ExStyle { get { return CreateParams.ExStyle; } }
            /// <summary>
            /// Press at (5, 5), move by dx, dy with the button held, release there: the same
            /// handler path a user's drag of the overlay takes.
            /// </summary>
            public void Drag(int dx, int dy)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 5 + dx, 5 + dy, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 5 + dx, 5 + dy, 0));
            }
        }

        class View : LyricShow
        {
            public void Drag(int y0, int y1)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 50, y0, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 50, y1, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 50, y1, 0));
            }
            /// <summary>
            /// nowline is private to LyricShow and read through reflection; it indexes the line
            /// being sung in CurrentLyric's Texts and Times.
            /// </summary>
            public int NowLine { get { return (int)typeof(LyricShow).GetField("nowline", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); } }
        }

        static string Write(string name, string text)
        {
            string path = Path.Combine(Settings.SettingSavePath, name);
            File.WriteAllText(path, text, Encoding.UTF8);
            return path;
        }

        /// <summary>A LyricShow on a shown form, as frmMain holds lyricShow1, with its overlay kept.</summary>
        static View Shown(out Overlay fdl)
        {
            TestEnv.Init();
            Form f = new Form { ClientSize = new Size(200, 220) };
            View ls = new View { Bounds = new Rectangle(6, 6, 157, 199), AutoRefresh = true };
            // The overlay is set before the form is shown; its width of 500 is what the preset
            // test expects to be kept.
            ls.fdl = fdl = new Overlay { Width = 500 };
            f.Controls.Add(ls);
            f.Show();
            ls.UpdateSkin();
            return ls;
        }


        [Fact]
        public void TheViewFollowsProgressAndADragSeeks()
        {
            Overlay fdl;
            View ls = Shown(out fdl);
            // Three stamped lines at 2, 6 and 10 s; with the opening entry at 0 they take
            // Times[1..3].
            ls.SetLyric(new Lyric(Write("v.lrc", "[00:02.00]一\n[00:06.00]二\n[00:10.00]三\n")));
            // With Duration set, the closing entry Times[4] is the song's end, 30; LyricTests
            // shows it is 10 + 5 = 15 without it.
            ls.Duration = 30;
            Assert.Equal(30, ls.CurrentLyric.Times[4]);
            ls.CurrentProgress = 3;
            Assert.Equal(1, ls.NowLine);
            ls.CurrentProgress = 7;
            Assert.Equal(2, ls.NowLine);
            ls.CurrentProgress = 20; // inside the last line only because its end was stretched
            Assert.Equal(3, ls.NowLine);

            // The drag starts from where the last paint left the content under the centre line.
            ls.CurrentProgress = 8;
            // The view's drag value is zero until a paint after the progress change has set it.
            TestEnv.Pump(() => ls.drag != 0);
            int raised = 0;
            ls.ProcessChangedFromDrag += (s, e) => raised++;
            ls.Drag(100, 120); // dragging down goes back in time
            Assert.InRange(ls.CurrentProgress, 2, 7.9);
            Assert.Equal(1, ls.NowLine);
            double back = ls.CurrentProgress;
            IntPtr hand = ls.Cursor.Handle;
            // 10 px back up moves forward again, at least 0.1 s past the previous position.
            ls.Drag(120, 110);
            Assert.InRange(ls.CurrentProgress, back + 0.1, 10);
            // The same hand cursor again, not one more icon handle.
            Assert.Equal(hand, ls.Cursor.Handle);
            // One ProcessChangedFromDrag per finished drag, and dragging is false once the button
            // is up.
            Assert.Equal(2, raised);
            Assert.False(ls.dragging);

            // With no lyric (SetLyric(null), the text-only view) a press starts no drag.
            ls.SetLyric(null);
            ls.Drag(100, 150);
            Assert.Equal(2, raised);
        }

        [Fact]
        public void ATxtLyricIsSpreadOverTheDuration()
        {
            Overlay fdl;
            View ls = Shown(out fdl);
            // A .txt lyric has no time stamps; the view puts a message line first and spreads the
            // lines once Duration is known.
            ls.LyricPath = Write("t.txt", "甲\n乙\n丙\n丁\n");
            ls.Duration = 200;
            Assert.Equal(new[] { "甲", "乙", "丙", "丁" }, ls.CurrentLyric.Texts.GetRange(1, 4).ToArray());
            Assert.StartsWith("抱歉，该歌词没有同步信息", ls.CurrentLyric.Texts[0]);
            // The times step by 200 / 4 = 50, from 0 to the duration.
            Assert.Equal(new double[] { 0, 50, 100, 150, 200 }, ls.CurrentLyric.Times.ToArray());
            ls.CurrentProgress = 120;
            // 120 lies in [100, 150), so index 2.
            Assert.Equal(2, ls.NowLine);
        }

        [Fact]
        public void TheOverlayDrawsTheSungPartInTheHighlightColours()
        {
            Overlay fdl;
            View ls = Shown(out fdl);
            // The normal colours are blue-based and the highlight colours red-based, so each pixel
            // can be sorted by its R and B channels.
            LyricShowSetting.DTextColor = Color.FromArgb(0, 0, 255);
            LyricShowSetting.DTextColor1 = Color.FromArgb(0, 90, 255);
            LyricShowSetting.DHTextColor = Color.FromArgb(255, 0, 0);
            LyricShowSetting.DHTextColor1 = Color.FromArgb(255, 90, 0);
            // 0.8 must reach SetBitmap as 0.8 × 255 = 204.
            LyricShowSetting.DOpacity = 0.8;
            LyricShowSetting.DKalaOK = true;
            ls.SetLyric(new Lyric(Write("o.lrc", "[00:10.00]歌词歌词歌词\n[00:20.00]下一行\n")));
            ls.Duration = 30;
            ls.CurrentProgress = 12.5; // a quarter of the line sung
            ls.RefreshDesktopLyric(); // as timer2_Tick does

            Bitmap b = fdl.Pushed;
            Assert.Equal(204, fdl.Opacity);
            // The pushed bitmap is exactly the overlay's size.
            Assert.Equal(fdl.Size, b.Size);
            // x0 and x1 bound the columns holding any pixel with alpha above 0, the span of the
            // drawn text.
            int x0 = b.Width, x1 = 0, high = 0, normal = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).A > 0) { x0 = Math.Min(x0, x); x1 = Math.Max(x1, x); }
            // The sung part ends at x0 + 0.25 × (x1 − x0): 12.5 s is (12.5 − 10) / (20 − 10) =
            // 0.25 of the line.
            double split = x0 + (x1 - x0) * 0.25;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                {
                    Color c = b.GetPixel(x, y);
                    // Only fully opaque pixels are sorted, which skips the anti-aliased edges
                    // where colours blend.
                    if (c.A < 255) continue;
                    // Red-dominant pixels must lie left of the split and blue-dominant ones right
                    // of it, each with 3 px of slack.
                    if (c.R > 200 && c.B < 60) { high++; Assert.InRange(x, x0, split + 3); }
                    if (c.B > 200 && c.R < 60) { normal++; Assert.InRange(x, split - 3, x1); }
                }
            // With a quarter sung, unsung pixels must be more than three times the sung ones; high
            // > 20 shows a highlight was drawn at all.
            Assert.True(high > 20 && normal > 3 * high, high + " / " + normal);
        }

        [Fact]
        public void PenetrateLocksTheOverlayAndMakesItClickThrough()
        {
            Overlay fdl;
            View ls = Shown(out fdl);
            fdl.Location = new Point(100, 100);
            // Unlocked, a drag moves the overlay by the full offset.
            fdl.Drag(20, 5);
            Assert.Equal(new Point(120, 105), fdl.Location);

            Assert.True(ls.Penetrate()); // mnuLockDesktopLyric_Click
            // Penetrate returns the new state; locked sets trans and the 0x20 extended style bit,
            // WS_EX_TRANSPARENT, which lets clicks pass through.
            Assert.True(fdl.trans);
            Assert.Equal(0x20, fdl.ExStyle & 0x20);
            // Locked, the same drag leaves the overlay where it was.
            fdl.Drag(20, 5);
            Assert.Equal(new Point(120, 105), fdl.Location);

            // A second call unlocks and clears the bit again.
            Assert.False(ls.Penetrate());
            Assert.Equal(0, fdl.ExStyle & 0x20);
        }

        [Fact]
        public void APresetAndTheSkinReachTheSettingsAndTheOverlay()
        {
            Overlay fdl;
            View ls = Shown(out fdl);
            // DFont is a comma-separated font name, size and third field; the size 30 must reach
            // the overlay's font.
            LyricShowSetting.DFont = "Arial,30,1";
            ls.ShowText("歌名 - 歌手");
            // Cleared, so the check after SetDefault shows the preset itself pushed a new bitmap.
            fdl.Pushed = null;
            ls.SetDefault(1); // 深秋物语
            Assert.NotNull(fdl.Pushed);
            Assert.Equal(30, fdl.Font.Size);
            // The overlay's height follows its font, and the width stays 500.
            Assert.Equal(fdl.Font.Height, fdl.Height);
            Assert.Equal(500, fdl.Width);

            // The colours survive a save and reload as mnuDefaultSkin_Popup compares them.
            LyricShowSetting.Save();
            LyricShowSetting.Update();
            // defaults[1] holds the preset's four colours in the order of the settings read below.
            Color[] want = ls.defaults[1];
            Color[] got = { LyricShowSetting.DTextColor, LyricShowSetting.DTextColor1, LyricShowSetting.DHTextColor, LyricShowSetting.DHTextColor1 };
            // Color's own Equals also compares whether a colour is named, so the values read back
            // are compared through Helper.EqualsColor.
            for (int i = 0; i < 4; i++) Assert.True(Helper.EqualsColor(want[i], got[i]), i.ToString());
            // The saved file is removed so that later tests, such as the cancel test in
            // FormsTests, start without it.
            File.Delete(LyricShowSetting.FileName);
        }

        [Fact]
        public void TheLyricWindowListsTheLines()
        {
            TestEnv.Init();
            // The [ti:x] tag is left out and the lines come out in time order, joined by CRLF,
            // whatever their order in the file.
            Lyric l = new Lyric(Write("w.lrc", "[ti:x]\n[00:06.00]二\n[00:02.00]一\n"));
            Assert.Equal("一\r\n二", new frmLyrics(l).txtLyrics.Text);
        }
    }
}
