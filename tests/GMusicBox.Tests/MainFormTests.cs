using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;
using MusicServer;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>
    /// The main window's jobs through its own handlers, against the music service stand-in.
    /// </summary>
    public class MainFormTests : IClassFixture<MusicServiceFixture>
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public MainFormTests(MusicServiceFixture fx)
        {
        }

        /// <summary>
        /// A fresh settings folder unless kept, then the main window shown with its charts and
        /// topic lists loaded.
        /// </summary>
        static frmMain Start(bool keepSettings = false)
        {
            TestEnv.Init(!keepSettings);
            frmMain fm = new frmMain();
            fm.Show();
            TestEnv.Pump(() => fm.lvwCharts.Items.Count == 3 && fm.lvwTopiclistings.Items.Count == 3);
            return fm;
        }

        /// <summary>
        /// The tray menu's exit, which closes without asking, then the windows the main one made.
        /// </summary>
        static void Exit(frmMain fm)
        {
            // A song still loading would go on writing into the next test's settings folder.
            TestEnv.Pump(() => !Field<System.ComponentModel.BackgroundWorker>(fm, "backgroundWorker1").IsBusy);
            Call(fm, "mnuExit_Click");
            foreach (Form f in new Form[] { fm.fder, fm.feq, fm.fm, fm.lyricShow1.fdl, fm }) f.Dispose();
        }

        static object Call(object o, string handler, object sender = null)
        {
            return o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { sender, EventArgs.Empty });
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// Answers the next dialog of type T (a message box is a Form under Mono) once it shows.
        /// </summary>
        static void OnDialog<T>(Action<T> answer) where T : Form
        {
            Timer t = new Timer { Interval = 100 };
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
        /// Presses the button with the given text on the next message box.
        /// </summary>
        static void AnswerMessageBox(string button)
        {
            OnDialog<Form>(f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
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
            frmMain fm = Start();
            Assert.Equal(new[] { "默认列表" }, fm.lvwLists.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.Equal("新歌榜", fm.lvwCharts.Items[0].Text);
            Assert.Equal(10, fm.songs[1][0].Songs.Count);
            Assert.Equal("一分钟以内的短曲", fm.songs[2][2].Name);

            fm.tVolume.Value = 0.3;
            Assert.Equal(0.3, fm.be.Volume);
            Assert.Equal(0.3, fm.fm.tVolume.Value);
            Call(fm, "btnaFor_Click");
            Call(fm, "lnkAddList_Click");
            // The new name is left as it was (a cancelled edit); the list is saved anyway.
            fm.GetType().GetMethod("lvwLists_AfterLabelEdit", Any).Invoke(fm, new object[] { null, new LabelEditEventArgs(1) });
            Exit(fm);

            MainSetting.Update();
            fm = Start(true);
            Assert.Equal(0.3, fm.be.Volume, 6);
            Assert.Equal(2, Field<int>(fm, "loopMode"));
            // The new list was the last one selected.
            Assert.True(fm.lvwLists.Items[1].Selected);
            Exit(fm);
        }

        [Fact]
        public void PlaysASongFromTheCacheWithItsLyricAndGoesOnToTheNextAtTheEnd()
        {
            frmMain fm = Start();
            PlayTopicSong(fm, 2, 0);
            Assert.True(File.Exists(Helper.GetCachePath(Helper.CacheType.Music, "s24.mp3")));
            Assert.Equal("Morning Bell - 谷歌音乐盒 ", fm.Text);
            TestEnv.Pump(() => Field<Label>(fm, "label1").Text != "00:00");
            TestEnv.Pump(() => fm.lyricShow1.CurrentLyric.Texts.Contains("Ring, the morning bell"));
            Assert.True(Field<bool>(fm, "showedtip"));

            // The end of the stream starts the next song of the list.
            fm.be.Position = TimeSpan.FromSeconds(23.5);
            TestEnv.Pump(() => fm.playing[2] == 1 && fm.be.PlayState == BassPlayState.Playing);
            Assert.Equal("小夜曲 - 谷歌音乐盒 ", fm.Text);
            Exit(fm);
        }

        [Fact]
        public void ASongDownloadThatBreaksResetsThePlayer()
        {
            frmMain fm = Start();
            IWebProxy fast = WebRequest.DefaultWebProxy;
            MusicService slow = new MusicService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"));
            slow.Start(0, 20000);
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", slow.Port);
            try
            {
                fm.SetPlaying(1, 0, 0);
                TestEnv.Pump(() => Field<Downloader>(fm, "mder").DownloadedSize > 0);
                slow.Stop();
                TestEnv.Pump(() => Field<Label>(fm, "label4").Text == "歌曲连接失败");
                Assert.Equal(-1, fm.playing[2]);
                Assert.Equal("谷歌音乐盒", fm.Text);
            }
            finally
            {
                WebRequest.DefaultWebProxy = fast;
            }
            Exit(fm);
        }

        [Fact]
        public void PlayerControlsAndHotkeysActOnTheEngine()
        {
            frmMain fm = Start();
            PlayTopicSong(fm, 2, 1);
            Call(fm, "btnPlayPause_Click");
            Assert.Equal(BassPlayState.Paused, fm.be.PlayState);

            // A hotkey arrives as WM_HOTKEY with the id it was registered under.
            int[] hotkeys = Field<int[]>(fm, "hotkeys");
            object[] msg = { Message.Create(fm.Handle, 0x0312, (IntPtr)hotkeys[1], IntPtr.Zero) };
            typeof(frmMain).GetMethod("WndProc", Any).Invoke(fm, msg);
            Assert.Equal(BassPlayState.Playing, fm.be.PlayState);
            msg[0] = Message.Create(fm.Handle, 0x0312, (IntPtr)hotkeys[4], IntPtr.Zero);
            typeof(frmMain).GetMethod("WndProc", Any).Invoke(fm, msg);
            Assert.True(fm.be.Mute);
            Call(fm, "btnMute_Click");
            Assert.False(fm.be.Mute);

            Call(fm, "btnNext_Click");
            Assert.Equal(2, fm.playing[2]);
            Call(fm, "btnNext_Click");
            Assert.Equal(0, fm.playing[2]);
            Call(fm, "btnPrevious_Click");
            Assert.Equal(2, fm.playing[2]);
            Call(fm, "btnRandom_Click");
            Assert.Equal(0, Field<int>(fm, "loopMode"));
            Exit(fm);
        }

        [Fact]
        public void SearchesFromTheMainBoxAndAddsTheSongsToMyList()
        {
            frmMain fm = Start();
            string refused = null;
            OnDialog<Form>(f => { refused = f.Text; f.Close(); });
            Call(fm, "btnSearch_Click");
            Assert.Equal("无法进行搜索", refused);

            fm.txtSearch.Text = "love";
            int rows = 0, pages = 0;
            OnDialog<frmSearch>(fs =>
            {
                DataGridView grid = Field<DataGridView>(fs, "Musics");
                TestEnv.Pump(() => grid.Rows.Count > 0);
                rows = grid.Rows.Count;
                pages = Field<Panel>(fs, "panel1").Controls.Cast<Control>().Count(c => c.Tag != null);
                grid.Rows[0].Cells[0].Value = true;
                grid.Rows[3].Cells[0].Value = true;
                fs.GetType().GetMethod("btnTryListen_Click", Any).Invoke(fs, new object[] { null, EventArgs.Empty });
                fs.Close();
            });
            Call(fm, "btnSearch_Click");
            Assert.Equal(20, rows);
            Assert.Equal(2, pages);
            Assert.Equal(2, fm.songs[0][0].Songs.Count);
            Assert.Equal(2, Field<ListView>(fm, "lvwMusics").Items.Count);
            // The list is saved, and the first song added plays.
            Assert.Equal(2, Song.GetSongList(Settings.SettingSavePath + "\\Config\\PlayLists\\list0.xml").Length);
            Assert.Equal(new[] { 0, 0, 0 }, fm.playing);
            Exit(fm);
        }

        [Fact]
        public void ListsAreAddedRenamedMovedAndDeleted()
        {
            frmMain fm = Start();
            string lists = Settings.SettingSavePath + "\\Config\\PlayLists\\list";
            Call(fm, "lnkAddList_Click");
            Call(fm, "lnkAddList_Click");
            fm.GetType().GetMethod("lvwLists_AfterLabelEdit", Any).Invoke(fm, new object[] { null, new LabelEditEventArgs(2, "Rock") });
            Assert.Equal("Rock", Song.GetSongListName(lists + "2.xml"));

            fm.songs[0][0].Songs.Add(fm.songs[2][2][0]);
            fm.playing[0] = 0;
            fm.playing[1] = 0;
            fm.playing[2] = 0;
            Call(fm, "mnuLMoveToTop_Click");
            Assert.Equal(new[] { "Rock", "默认列表", "新列表" }, fm.songs[0].Select(l => l.Name).ToArray());
            Assert.Equal("Rock", Song.GetSongListName(lists + "0.xml"));
            Assert.Equal(1, fm.playing[1]);
            // Each row leads to its own list.
            fm.lvwLists.Items[2].Selected = true;
            Assert.Equal("新列表", Field<Label>(fm, "lblListName").Text);

            fm.lvwLists.Items[0].Selected = true;
            AnswerMessageBox("Yes");
            Call(fm, "mnuListDelete_Click");
            Assert.Equal(new[] { "默认列表", "新列表" }, fm.songs[0].Select(l => l.Name).ToArray());
            Assert.Equal(0, fm.playing[1]);
            Assert.False(File.Exists((lists + "2.xml").Replace('\\', '/')));
            fm.lvwLists.Items[1].Selected = true;
            Assert.Equal("新列表", Field<Label>(fm, "lblListName").Text);
            // Moving a list past the playing one moves the playing index the other way.
            Call(fm, "mnuLMoveUp_Click");
            Assert.Equal(1, fm.playing[1]);
            Assert.Equal("新列表", Song.GetSongListName(lists + "0.xml"));
            Exit(fm);
        }

        [Fact]
        public void ASongDownloadedFromTheListLandsInTheDownloadManagerAndOnDisk()
        {
            frmMain fm = Start();
            Field<Expander>(fm, "expTopiclistingdir").Expanded = true;
            fm.lvwTopiclistings.Items[2].Selected = true;
            Field<ListView>(fm, "lvwMusics").Items[1].Selected = true;
            string folder = null;
            OnDialog<frmHowToDownload>(d => { folder = d.textBox2.Text; d.btnOK.PerformClick(); });
            Call(fm, "mnuMusicDownload_Click");
            Assert.True(fm.fder.Visible);
            DownloadTask t = fm.fder.dt.Single();
            TestEnv.Pump(() => t.IsCompleted);
            Assert.Equal(folder + "小夜曲 - Blue Harbor、Lovebird Orchestra.mp3", t.FileName);
            Assert.Equal(31, new NLayer.MpegFile(t.FileName.Replace('\\', '/')).Duration.TotalSeconds, 1);
            Exit(fm);
        }

        [Fact]
        public void MiniPlayerEqualizerAndTheCloseQuestion()
        {
            frmMain fm = Start();
            Call(fm, "btnGotoMiniMode_Click");
            Assert.True(fm.fm.Visible);
            Assert.False(fm.Visible);
            fm.fm.Close();
            Assert.False(fm.fm.Visible);
            Assert.True(fm.Visible);

            Call(fm, "btnEQ_Click");
            Assert.True(fm.feq.Visible);
            Call(fm, "btnEQ_Click");
            Assert.False(fm.feq.Visible);
            Assert.False(fm.eqshw);

            // Closing asks; the tray choice hides the window and keeps the program.
            OnDialog<frmCloseEvent>(d => { d.rdoNotify.Checked = true; d.btnOK.PerformClick(); });
            fm.Close();
            Assert.False(fm.IsDisposed);
            Assert.False(fm.Visible);
            Assert.Equal(1, MainSetting.LastSelectedCloseEvent);
            Exit(fm);
        }
    }
}
