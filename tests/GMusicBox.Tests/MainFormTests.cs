using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;
using Microsoft.VisualBasic;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>
    /// The main window's jobs through its own handlers, against the music service stand-in.
    /// </summary>
    public class MainFormTests : IClassFixture<MusicServiceFixture>
    {
        public MainFormTests(MusicServiceFixture fx)
        {
        }

        static void PlayTopicSong(frmMain fm, int topic, int song)
        {
            fm.lvwTopiclistings.Items[topic].Selected = true;
            fm.SetPlaying(2, topic, song);
            TestEnv.Pump(() => fm.be.PlayState == BassPlayState.Playing);
        }

        [Fact]
        public void StartsWithTheDefaultListAndTheServiceListsAndExitKeepsTheState()
        {
            frmMain fm = TestEnv.StartMain();
            Assert.Equal(new[] { "默认列表" }, fm.lvwLists.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.Equal("新歌榜", fm.lvwCharts.Items[0].Text);
            Assert.Equal(10, fm.songs[1][0].Songs.Count);
            Assert.Equal("一分钟以内的短曲", fm.songs[2][2].Name);

            fm.tVolume.Value = 0.3;
            Assert.Equal(0.3, fm.be.Volume);
            Assert.Equal(0.3, fm.fm.tVolume.Value);
            TestEnv.Call(fm, "btnaFor_Click");
            TestEnv.Call(fm, "lnkAddList_Click");
            // The new name is left as it was (a cancelled edit); the list is saved anyway.
            TestEnv.Call(fm, "lvwLists_AfterLabelEdit", null, new LabelEditEventArgs(1));
            TestEnv.ExitMain(fm);

            MainSetting.Update();
            fm = TestEnv.StartMain(true);
            Assert.Equal(0.3, fm.be.Volume, 6);
            Assert.Equal(2, TestEnv.Field<int>(fm, "loopMode"));
            // The new list was the last one selected.
            Assert.True(fm.lvwLists.Items[1].Selected);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void PlaysASongFromTheCacheWithItsLyricAndGoesOnToTheNextAtTheEnd()
        {
            frmMain fm = TestEnv.StartMain();
            PlayTopicSong(fm, 2, 0);
            Assert.True(File.Exists(Helper.GetCachePath(Helper.CacheType.Music, "s24.mp3")));
            Assert.Equal("Morning Bell - 谷歌音乐盒 ", fm.Text);
            TestEnv.Pump(() => TestEnv.Field<Label>(fm, "label1").Text != "00:00");
            TestEnv.Pump(() => fm.lyricShow1.CurrentLyric.Texts.Contains("Ring, the morning bell"));
            Assert.True(TestEnv.Field<bool>(fm, "showedtip"));

            // The end of the stream starts the next song of the list.
            fm.be.Position = TimeSpan.FromSeconds(23.5);
            TestEnv.Pump(() => fm.playing[2] == 1 && fm.be.PlayState == BassPlayState.Playing);
            Assert.Equal("小夜曲 - 谷歌音乐盒 ", fm.Text);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void ASongDownloadThatBreaksResetsThePlayer()
        {
            frmMain fm = TestEnv.StartMain();
            MusicServiceFixture.Slowly(20000, slow =>
            {
                fm.SetPlaying(1, 0, 0);
                TestEnv.Pump(() => TestEnv.Field<Downloader>(fm, "mder").DownloadedSize > 0);
                slow.Stop();
                TestEnv.Pump(() => TestEnv.Field<Label>(fm, "label4").Text == "歌曲连接失败");
                Assert.Equal(-1, fm.playing[2]);
                Assert.Equal("谷歌音乐盒", fm.Text);
            });
            TestEnv.ExitMain(fm);
        }

        /// <summary>
        /// Once the whole file of the playing topic song is loaded, seeks to just before its end.
        /// </summary>
        static void NearTheEnd(frmMain fm)
        {
            TestEnv.Pump(() => fm.be.PlayState == BassPlayState.Playing && fm.be.Duration.TotalSeconds >= fm.songs[2][2][fm.playing[2]].Duration);
            fm.be.Position = fm.be.Duration - TimeSpan.FromSeconds(0.3);
        }

        [Fact]
        public void PlayerControlsAndHotkeysActOnTheEngine()
        {
            frmMain fm = TestEnv.StartMain();
            PlayTopicSong(fm, 2, 1);
            // A click halfway along the progress bar seeks to the middle of the 31 s song; the menu
            // moves 5 s on and back.
            TestEnv.Pump(() => TestEnv.Field<Downloader>(fm, "mder").IsDownloadCompleted);
            TestEnv.Call(fm, "panProgress_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, (TestEnv.Field<Control>(fm, "panProgress").Width - 2) / 2, 2, 0));
            Assert.InRange(fm.be.Position.TotalSeconds, 15, 16);
            TestEnv.Call(fm, "mnuFF5_Click");
            Assert.InRange(fm.be.Position.TotalSeconds, 20, 21);
            TestEnv.Call(fm, "mnuFR5_Click");
            Assert.InRange(fm.be.Position.TotalSeconds, 15, 16);

            TestEnv.Call(fm, "btnPlayPause_Click");
            Assert.Equal(BassPlayState.Paused, fm.be.PlayState);
            // A hotkey arrives as WM_HOTKEY with the id it was registered under.
            int[] hotkeys = TestEnv.Field<int[]>(fm, "hotkeys");
            object[] msg = { Message.Create(fm.Handle, 0x0312, (IntPtr)hotkeys[1], IntPtr.Zero) };
            typeof(frmMain).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fm, msg);
            Assert.Equal(BassPlayState.Playing, fm.be.PlayState);
            msg[0] = Message.Create(fm.Handle, 0x0312, (IntPtr)hotkeys[4], IntPtr.Zero);
            typeof(frmMain).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fm, msg);
            Assert.True(fm.be.Mute);
            TestEnv.Call(fm, "btnMute_Click");
            Assert.False(fm.be.Mute);

            // Each song is whole in the cache before the next is asked for: sooner, a stopped
            // download of the same file can write beside the new one, and the player stops on
            // 歌曲连接失败.
            Action loaded = () => TestEnv.Pump(() => fm.be.PlayState == BassPlayState.Playing && TestEnv.Field<Downloader>(fm, "mder").IsDownloadCompleted);
            TestEnv.Call(fm, "btnNext_Click");
            Assert.Equal(2, fm.playing[2]);
            loaded();
            TestEnv.Call(fm, "btnNext_Click");
            Assert.Equal(0, fm.playing[2]);
            loaded();
            TestEnv.Call(fm, "btnPrevious_Click");
            Assert.Equal(2, fm.playing[2]);
            loaded();

            // Single loop: at the end the same song starts again.
            TestEnv.Call(fm, "btnaFor_Click");
            NearTheEnd(fm);
            TestEnv.Pump(() => fm.be.Position.TotalSeconds < 5 && fm.be.PlayState == BassPlayState.Playing);
            Assert.Equal(2, fm.playing[2]);
            // Random: at the end the song VBMath.Rnd picks starts; with this seed song 1, which
            // neither list loop (song 0) nor single loop would play.
            TestEnv.Call(fm, "btnRandom_Click");
            VBMath.Rnd(-1);
            VBMath.Randomize(13);
            NearTheEnd(fm);
            TestEnv.Pump(() => fm.playing[2] == 1 && fm.be.PlayState == BassPlayState.Playing);
            TestEnv.ExitMain(fm);
        }

        /// <summary>
        /// Searches from the main box and runs the body on the search window once its rows are in.
        /// </summary>
        static void Search(frmMain fm, Action<frmSearch, DataGridView> body)
        {
            // What the body throws is thrown here, once the window is closed.
            Exception error = null;
            TestEnv.OnDialog<frmSearch>(fs =>
            {
                DataGridView grid = TestEnv.Field<DataGridView>(fs, "Musics");
                TestEnv.Pump(() => grid.Rows.Count > 0);
                try { body(fs, grid); } catch (Exception x) { error = x; }
                fs.Close();
            });
            TestEnv.Call(fm, "btnSearch_Click");
            if (error != null) throw error;
        }

        static string[] Ids(string listFile)
        {
            return Song.GetSongList(Settings.SettingSavePath + "\\Config\\PlayLists\\" + listFile).Select(s => s.Id).ToArray();
        }

        [Fact]
        public void SearchesFromTheMainBoxAndAddsTheSongsToMyList()
        {
            frmMain fm = TestEnv.StartMain();
            string refused = null;
            TestEnv.OnDialog<Form>(f => { refused = f.Text; f.Close(); });
            TestEnv.Call(fm, "btnSearch_Click");
            Assert.Equal("无法进行搜索", refused);

            // With a chart shown, the songs go into my first list.
            TestEnv.Field<Expander>(fm, "expChart").Expanded = true;
            fm.lvwCharts.Items[2].Selected = true;
            fm.txtSearch.Text = "love";
            int rows = 0, pages = 0;
            string[] found = null, page2 = null;
            bool locked = false;
            Search(fm, (fs, grid) =>
            {
                rows = grid.Rows.Count;
                pages = TestEnv.Field<Panel>(fs, "panel1").Controls.Cast<Control>().Count(c => c.Tag != null);
                found = grid.Rows.Cast<DataGridViewRow>().Select(r => ((Song)r.Tag).Id).ToArray();
                grid.Rows[0].Cells[0].Value = true;
                grid.Rows[3].Cells[0].Value = true;
                TestEnv.Call(fs, "btnTryListen_Click");
                // The add column, then the download column of other rows.
                TestEnv.Call(fs, "Musics_CellMouseDown", null, new DataGridViewCellMouseEventArgs(5, 1, 2, 2, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0)));
                TestEnv.OnDialog<frmHowToDownload>(d => d.btnOK.PerformClick());
                TestEnv.Call(fs, "Musics_CellMouseDown", null, new DataGridViewCellMouseEventArgs(6, 2, 2, 2, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0)));

                // A new search locks the pager until it is done; a page is then fetched for the
                // keyword searched, though the box was edited since.
                Panel pager = TestEnv.Field<Panel>(fs, "panel1");
                TestEnv.Call(fs, "btnSearch_Click");
                locked = !pager.Enabled;
                TestEnv.Pump(() => pager.Enabled);
                TestEnv.Field<TextBox>(fs, "txtKeyWord").Text = "夜";
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pager.Controls.Cast<Control>().First(c => 1.Equals(c.Tag)), new object[] { EventArgs.Empty });
                TestEnv.Pump(() => pager.Enabled);
                page2 = grid.Rows.Cast<DataGridViewRow>().Select(r => ((Song)r.Tag).Id).ToArray();
            });
            Assert.True(locked);
            Assert.Equal(new[] { "s28", "s29", "s30" }, page2);
            Assert.Equal(20, rows);
            Assert.Equal(2, pages);
            Assert.Equal(new[] { found[0], found[3], found[1] }, Ids("list0.xml"));
            Assert.Equal(new[] { 0, 0, 0 }, fm.playing);
            TestEnv.Pump(() => fm.be.PlayState == BassPlayState.Playing);
            Assert.Equal(found[2], fm.fder.dt.Single().Song.Id);

            // With my second list shown, they go into that list, and the first of them plays.
            TestEnv.Call(fm, "lnkAddList_Click");
            Search(fm, (fs, grid) =>
            {
                grid.Rows[5].Cells[0].Value = true;
                TestEnv.Call(fs, "btnTryListen_Click");
            });
            Assert.Equal(new[] { found[5] }, Ids("list1.xml"));
            Assert.Equal(3, Ids("list0.xml").Length);
            Assert.Single(TestEnv.Field<ListView>(fm, "lvwMusics").Items);
            Assert.Equal(new[] { 0, 1, 0 }, fm.playing);
            TestEnv.Pump(() => fm.be.PlayState == BassPlayState.Playing);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void ListsAreAddedRenamedMovedAndDeleted()
        {
            frmMain fm = TestEnv.StartMain();
            string lists = Settings.SettingSavePath + "\\Config\\PlayLists\\list";
            TestEnv.Call(fm, "lnkAddList_Click");
            TestEnv.Call(fm, "lnkAddList_Click");
            TestEnv.Call(fm, "lvwLists_AfterLabelEdit", null, new LabelEditEventArgs(2, "Rock"));
            Assert.Equal("Rock", Song.GetSongListName(lists + "2.xml"));

            fm.songs[0][0].Songs.Add(fm.songs[2][2][0]);
            fm.playing[0] = 0;
            fm.playing[1] = 0;
            fm.playing[2] = 0;
            TestEnv.Call(fm, "mnuLMoveToTop_Click");
            Assert.Equal(new[] { "Rock", "默认列表", "新列表" }, fm.songs[0].Select(l => l.Name).ToArray());
            Assert.Equal("Rock", Song.GetSongListName(lists + "0.xml"));
            Assert.Equal(1, fm.playing[1]);
            // Each row leads to its own list.
            fm.lvwLists.Items[2].Selected = true;
            Assert.Equal("新列表", TestEnv.Field<Label>(fm, "lblListName").Text);

            fm.lvwLists.Items[0].Selected = true;
            TestEnv.OnDialog<Form>(f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            TestEnv.Call(fm, "mnuListDelete_Click");
            Assert.Equal(new[] { "默认列表", "新列表" }, fm.songs[0].Select(l => l.Name).ToArray());
            Assert.Equal(0, fm.playing[1]);
            Assert.False(File.Exists((lists + "2.xml").Replace('\\', '/')));
            fm.lvwLists.Items[1].Selected = true;
            Assert.Equal("新列表", TestEnv.Field<Label>(fm, "lblListName").Text);
            // Moving a list past the playing one moves the playing index the other way.
            TestEnv.Call(fm, "mnuLMoveUp_Click");
            Assert.Equal(1, fm.playing[1]);
            Assert.Equal("新列表", Song.GetSongListName(lists + "0.xml"));
            // A playing list that the moved one does not pass stays where it is.
            TestEnv.Call(fm, "lnkAddList_Click");
            fm.playing[1] = 0;
            fm.lvwLists.Items[2].Selected = true;
            TestEnv.Call(fm, "mnuLMoveUp_Click");
            Assert.Equal(0, fm.playing[1]);
            fm.playing[1] = 2;
            fm.lvwLists.Items[1].Selected = true;
            TestEnv.Call(fm, "mnuLMoveToTop_Click");
            Assert.Equal(2, fm.playing[1]);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void ASongDownloadedFromTheListLandsInTheDownloadManagerAndOnDisk()
        {
            Func<int, string[]> opened = TestEnv.Opener();
            frmMain fm = TestEnv.StartMain();
            TestEnv.Field<Expander>(fm, "expTopiclistingdir").Expanded = true;
            fm.lvwTopiclistings.Items[2].Selected = true;
            TestEnv.Field<ListView>(fm, "lvwMusics").Items[1].Selected = true;
            string folder = null;
            TestEnv.OnDialog<frmHowToDownload>(d => { folder = d.textBox2.Text; d.btnOK.PerformClick(); });
            TestEnv.Call(fm, "mnuMusicDownload_Click");
            Assert.True(fm.fder.Visible);
            DownloadTask t = fm.fder.dt.Single();
            TestEnv.Pump(() => t.IsCompleted);
            Assert.Equal(folder + "小夜曲 - Blue Harbor、Lovebird Orchestra.mp3", t.FileName);
            Assert.Equal(31, new NLayer.MpegFile(t.FileName.Replace('\\', '/')).Duration.TotalSeconds, 1);
            // 打开 and 打开文件夹 hand the file and its folder to the desktop's opener.
            TestEnv.Field<DataGridView>(fm.fder, "dgw").Rows[0].Selected = true;
            TestEnv.Call(fm.fder, "mnuOpen_Click");
            Assert.Equal(t.FileName.Replace('\\', '/'), opened(1)[0]);
            TestEnv.Call(fm.fder, "mnuOpenFolder_Click");
            Assert.Equal(Path.GetDirectoryName(t.FileName.Replace('\\', '/')), opened(2)[1]);
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void MyListsAreExportedAndImportedAndTheirSongsEdited()
        {
            frmMain fm = TestEnv.StartMain();
            ListView musics = TestEnv.Field<ListView>(fm, "lvwMusics");
            fm.songs[0][0].Songs.AddRange(fm.songs[2][2].Songs);
            // The new list's name is left as it is when the song list gets the focus.
            TestEnv.Call(fm, "lnkAddList_Click");
            musics.Focus();
            fm.lvwLists.Items[0].Selected = true;
            // s24 s25 s26: the last moved up, the first deleted, then the first left added to list 1.
            musics.Items[2].Selected = true;
            TestEnv.Call(fm, "mnuMoveUp_Click");
            Assert.Equal(new[] { "s24", "s26", "s25" }, Ids("list0.xml"));
            musics.SelectedItems.Clear();
            musics.Items[0].Selected = true;
            TestEnv.Call(fm, "mnuMusicDelete_Click");
            Assert.Equal(new[] { "s26", "s25" }, Ids("list0.xml"));
            musics.Items[0].Selected = true;
            TestEnv.Call(fm, "mnuMusic_Popup");
            TestEnv.Field<MenuItem>(fm, "mnuMusicAddTo").MenuItems[1].PerformClick();
            Assert.Equal(new[] { "s26" }, Ids("list1.xml"));

            // The file dialogs answered as a user does: the file name typed, then Save or Open.
            string file = Path.Combine(Settings.SettingSavePath, "导出.xml");
            Action<string> answer = button => TestEnv.OnDialog<Form>(f =>
            {
                f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = file;
                f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
            answer("Save");
            TestEnv.Call(fm, "mnuListOutput_Click");
            Assert.Equal(new[] { "s26", "s25" }, Song.GetSongList(file).Select(s => s.Id));
            answer("Open");
            TestEnv.Call(fm, "mnuListInput_Click");
            Assert.Equal(new[] { "默认列表", "新列表", "默认列表" }, fm.lvwLists.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { "s26", "s25" }, Ids("list2.xml"));
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void AChartPlaysASongAndTheMenusOpenTheirAddressesAndTheAboutBox()
        {
            Func<int, string[]> opened = TestEnv.Opener();
            frmMain fm = TestEnv.StartMain();
            ListView musics = TestEnv.Field<ListView>(fm, "lvwMusics");
            TestEnv.Field<Expander>(fm, "expChart").Expanded = true;
            fm.lvwCharts.Items[2].Selected = true;
            Assert.Equal(fm.songs[1][2].Songs.Select(s => s.Name), musics.Items.Cast<ListViewItem>().Select(i => i.Text));
            musics.Items[7].Selected = true;
            TestEnv.Call(fm, "lvwMusics_DoubleClick");
            TestEnv.Pump(() => fm.be.PlayState == BassPlayState.Playing);
            Assert.Equal(new[] { 1, 2, 7 }, fm.playing);
            Assert.Equal("小夜曲 - 谷歌音乐盒 ", fm.Text);

            // 彩铃 of the first song, which has a ringtone, 帮助 and 意见反馈.
            musics.SelectedItems.Clear();
            musics.Items[0].Selected = true;
            TestEnv.Call(fm, "mnuMusicRing_Click");
            Assert.Equal("http://ringtone.example.cn/s01.mp3", opened(1)[0]);
            TestEnv.Call(fm, "mnuHelp_Click");
            Assert.Equal("http://musicplayer.example/features.html", opened(2)[1]);
            TestEnv.Call(fm, "mnuFeedback_Click");
            Assert.Equal("http://musicplayer.example/feedback.html", opened(3)[2]);

            TestEnv.Call(fm, "mnuAbout_Click");
            frmAbout fa = Application.OpenForms.OfType<frmAbout>().Single();
            Assert.Equal("版本 " + res.Version, fa.lblVersion.Text);
            fa.Dispose();
            TestEnv.ExitMain(fm);
        }

        [Fact]
        public void TheDesktopLyricIsHiddenLockedAndRecolouredFromTheMenus()
        {
            frmMain fm = TestEnv.StartMain();
            frmDesktopLyric fdl = fm.lyricShow1.fdl;
            Assert.True(fdl.Visible);
            TestEnv.Call(fm, "mnuShowOrHideDesktopLyric_Click");
            Assert.False(fdl.Visible);
            TestEnv.Call(fm, "mnuShowOrHideDesktopLyric_Click");
            Assert.True(fdl.Visible);

            // Locked, it lets the mouse through.
            TestEnv.Call(fm, "mnuLockDesktopLyric_Click");
            CreateParams cp = (CreateParams)typeof(Control).GetProperty("CreateParams", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fdl);
            Assert.Equal(0x20, cp.ExStyle & 0x20);

            // 深秋物语, then 80 % opacity.
            TestEnv.Call(fm, "mnuDefaultSkin2_Click");
            Assert.Equal(fm.lyricShow1.defaults[1].Take(2), new[] { LyricShowSetting.DTextColor, LyricShowSetting.DTextColor1 });
            TestEnv.Call(fm, "QuickSetDLTransparent", TestEnv.Field<MenuItem>(fm, "menuItem7"));
            Assert.Equal(0.8, LyricShowSetting.DOpacity);
            TestEnv.ExitMain(fm);
        }
    }
}
