/*
 * Runs the main window of a music player. It keeps three tiers of song lists in songs: personal
 * playlists read from and written to list<n>.xml files, plus charts and topic lists fetched on two
 * startup threads. The index triples selected and playing point into those lists. Playing a song
 * goes from SetPlaying to backgroundWorker1, which gets stream data, cover and lyrics and starts
 * mder downloading into the song's cache file; be_Tick loads that file into be once a tenth has
 * arrived, and reloads it when playback outruns the download. be_PlayStateChanged starts the
 * timers and moves to the next song by loop mode, while the mini window, the tray menu and the
 * global hotkeys reuse the main buttons' handlers. The constructor's Initialize runs before
 * frmMain_Load, which registers hotkeys, attaches effects, resumes the last song and creates the
 * download window; closing either hides the form to the tray or saves settings and shuts playback
 * down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;
using Microsoft.VisualBasic;

namespace GMusicBox
{
	/// <summary>
	/// Public fields such as songs, playing, be, fm and feq are exposed to other forms, and frmMini
	/// receives this form in its constructor, so those forms can read and change the same playback
	/// state.
	/// </summary>
	public class frmMain : Form
	{
		/// <summary>
		/// Designer container: InitializeComponent puts the timers, image lists, tray icon and
		/// tooltip into it, so Dispose releases them; the engine, hotkeys and downloader are shut
		/// down in frmMain_FormClosing instead.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// 下载进度窗口
		/// </summary>
		public frmDownloader fder = null;

		/// <summary>
		/// 小窗口是否隐藏
		/// </summary>
		public bool mhid = true;

		/// <summary>
		/// 小窗口是否显示
		/// </summary>
		public bool mshw = false;

		/// <summary>
		/// 主窗口是否关闭
		/// </summary>
		public bool closed = false;

		/// <summary>
		/// 均衡器窗口是否显示
		/// </summary>
		public bool eqshw = false;

		#region Globals
		/// <summary>
		/// 所有歌曲列表
		/// </summary>
		/// <remarks>
		/// 歌曲列表分为三种类型：我的列表（第0层），音乐榜单（第1层）和专题列表（第2层）。
		/// playing[0]和selected[0]记录当前播放或选中的列表属于哪种类型，playing[1]和selected[1]指明是该类型列表中的哪一个。
		/// 歌曲列表songs[playing[0]][playing[1]][playing[2]]即为当前播放的歌曲。
		/// 注意歌曲列表游览器中显示的是selected[1]指向的songs[selected[0]][selected[1]]。
		/// 全部列表初始化请参考InitializeSongList，InitializeTopiclistings，InitializeCharts()。
		/// </remarks>
		public List<MusicList>[] songs = new List<MusicList>[3];

		/// <summary>
		/// 当前选中歌曲列表，selected[0]指示类型，selected[1]指示序号。
		/// </summary>
		public int[] selected = new int[2];

		/// <summary>
		/// 当前播放歌曲列表，参考`songs`。
		/// </summary>
		public int[] playing = new int[3] { -1, -1, -1 };

		/// <summary>
		/// 是否已经显示播放提示
		/// </summary>
		private bool showedtip = false;

		#endregion

		/// <summary>
		/// 主窗口是否隐藏
		/// </summary>
		private bool hid = false;

		/// <summary>
		/// 菜单是否请求关闭
		/// </summary>
		private bool closefmenu = false;

		/// <summary>
		/// 自动恢复上次播放的位置
		/// </summary>
		private double lastplay = 0;

		/// <summary>
		/// 缓存往前一次已下载的大小
		/// </summary>
		private int lastDownload = 0;

		/// <summary>
		/// 播放循环模式：0为随机，1为列表循环，2为单曲循环
		/// </summary>
		private int loopMode = 1;

		/// <summary>
		/// 记录歌曲列表里最后点击的位置
		/// </summary>
		private int lvwMusicClick = 0;

		/// <summary>
		/// 主界面上的提示
		/// </summary>
		private string msg = "";

		/// <summary>
		/// 歌曲开始播放提示窗口
		/// </summary>
		private frmPlayTip fpt = null;

		/// <summary>
		/// 当前正在播放的歌曲的下载器
		/// </summary>
		private Downloader mder = new Downloader();

		/// <summary>
		/// 快捷键
		/// </summary>
		/// <remarks>
		/// 0：主界面显示隐藏，1：播放/暂停，2：上一首，3：下一首，4：静音，5：增大音量，6：减小音量，
		/// 7：多媒体键盘播放/暂停，8：多媒体键盘上一首，9：多媒体键盘下一首
		/// </remarks>
		private int[] hotkeys = new int[10];

		/// <summary>
		/// 播放引擎
		/// </summary>
		public BassEngine be;

		/// <summary>
		/// 快捷键管理
		/// </summary>
		private HotKey hotkey;

		/// <summary>
		/// 加载音乐榜单的线程
		/// </summary>
		private Thread initChart;

		/// <summary>
		/// 加载专题列表的线程
		/// </summary>
		private Thread initTopic;

		/// <summary>
		/// 迷你模式窗口
		/// </summary>
		public frmMini fm;

		/// <summary>
		/// 均衡器窗口
		/// </summary>
		public frmEQ feq;

		/// <summary>
		/// 初始化窗口
		/// </summary>
		public frmMain()
		{
			// InitializeComponent has to run first so every control exists; reading Handle for
			// BassEngine then forces the native window to be created at this point.
			InitializeComponent();
			be = new BassEngine(Handle);
			// PlayStateChanged and Tick from the engine drive the UI timers, the end-of-song
			// advance and the delayed loading of a partly downloaded file (see be_PlayStateChanged
			// and be_Tick).
			be.PlayStateChanged += new EventHandler(be_PlayStateChanged);
			be.Tick += new EventHandler(be_Tick);
			// mder fills the playing song's cache file; a failed connection clears the playing
			// state through ConnectionFailed, and a successful one hides the status tip.
			mder.Connected += new EventHandler(mder_Connected);
			mder.ConnectFailed += new EventHandler(mder_ConnectionFailed);
			// Initialize comes after the event wiring, because it reads the saved profile into be
			// and creates fm, which later handlers use.
			Initialize();
		}

		/// <summary>
		/// 清理所有正在使用的资源
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 初始化界面
		/// </summary>
		private void Initialize()
		{
			// -1 in every slot is the "nothing playing" marker that makes PlayingSong return null.
			playing[0] = -1;
			playing[1] = -1;
			playing[2] = -1;
			// Order matters here: fm must exist before InitializeProfile sets fm.tVolume and
			// before InitializeUI calls RefreshMuteState, which changes fm.btnMute's images.
			InitializeMiniMode();
			// The chart and topic threads run alongside the rest of startup; they fill songs[1]
			// and songs[2] and add rows to lvwCharts and lvwTopiclistings from those threads.
			InitializeFromThreads();
			InitializeSongList();
			InitializeProfile();
			InitializeUI();
		}

		/// <summary>
		/// 初始化音乐榜单
		/// </summary>
		private void InitializeCharts()
		{
			// Runs on the initChart thread. Each name in Program.Charts becomes a MusicList whose
			// data GetChartData fetches; any exception ends the loop quietly, so only the charts
			// loaded before it stay.
			try
			{
				songs[1] = new List<MusicList>();
				foreach (string s in Program.Charts)
				{
					MusicList ml = new MusicList(s, "");
					ml.GetChartData();
					songs[1].Add(ml);
					var node = lvwCharts.Items.Add(ml.Name);
					// Count - 1 is the index just added, so the third chart gets Tag {1, 2};
					// ToggleList reads this Tag to find songs[1][2].
					node.Tag = new int[] { 1, songs[1].Count - 1 };
				}
			}
			catch
			{
            }
		}

		/// <summary>
		/// 初始化界面时开启的线程
		/// </summary>
		private void InitializeFromThreads()
		{
			// SetApartmentState must be called before Start. The Thread objects are kept so
			// frmMain_FormClosing can abort threads that are still running.
			initChart = new Thread(new ThreadStart(InitializeCharts));
			initChart.SetApartmentState(ApartmentState.STA);
			initChart.Start();
			initTopic = new Thread(new ThreadStart(InitializeTopiclistings));
			initTopic.SetApartmentState(ApartmentState.STA);
			initTopic.Start();
		}

		/// <summary>
		/// 初始化FX
		/// </summary>
		private void InitializeFX()
		{
			// A single frmEQ is built here; btnEQ_Click shows this same instance, and
			// feq_FormClosing only clears eqshw.
			feq = new frmEQ(be);
			feq.FormClosing += new FormClosingEventHandler(feq_FormClosing);
			string[] sds = FXSetting.EnabledDsp;
			// Each DSP name saved in FXSetting.EnabledDsp is attached to the engine again, in the
			// saved order.
			for (int i = 0; i < sds.Length; i++) be.AddDSP(sds[i]);
		}

		/// <summary>
		/// 初始化快捷键
		/// </summary>
		public void InitializeHotkeys()
		{
			// Registrations held by an earlier HotKey object are released first, so calling this
			// again replaces the key set instead of adding to it.
			if (hotkey != null)
				hotkey.UnregisterHotkeys();
			hotkey = new HotKey(Handle);
			// Each '|'-separated entry reads 'ctrl,shift,alt,keycode', three booleans and then an
			// integer Keys value; entry i fills hotkeys[i]. For example 'True,False,True,80'
			// registers key code 80 with Ctrl and Alt.
			string[] ss = StandardSetting.HotKeys.Split('|');
			for (int i = 0; i < ss.Length; i++)
			{
				// With the HotKey option off, each slot becomes -1, which hotkey_OnHotKey skips.
				if (StandardSetting.HotKey)
				{
					string[] fields = ss[i].Split(',');
					HotKey.KeyFlags flags = HotKey.KeyFlags.MOD_NONE;
					if (Convert.ToBoolean(fields[0])) flags |= HotKey.KeyFlags.MOD_CONTROL;
					if (Convert.ToBoolean(fields[1])) flags |= HotKey.KeyFlags.MOD_SHIFT;
					if (Convert.ToBoolean(fields[2])) flags |= HotKey.KeyFlags.MOD_ALT;
					hotkeys[i] = hotkey.RegisterHotkey((Keys)int.Parse(fields[3]), flags);
				}
				else hotkeys[i] = -1;
			}
			// Slots 7 to 9 are set here whatever the loop above wrote, so the media keys depend
			// only on the MultimediaKeyboard option.
			if (StandardSetting.MultimediaKeyboard)
			{
				hotkeys[7] = hotkey.RegisterHotkey(Keys.MediaPlayPause, HotKey.KeyFlags.MOD_NONE);
				hotkeys[8] = hotkey.RegisterHotkey(Keys.MediaPreviousTrack, HotKey.KeyFlags.MOD_NONE);
				hotkeys[9] = hotkey.RegisterHotkey(Keys.MediaNextTrack, HotKey.KeyFlags.MOD_NONE);
			}
			else
			{
				hotkeys[7] = -1;
				hotkeys[8] = -1;
				hotkeys[9] = -1;
			}
			// WndProc passes each message to hotkey.PreFilterMessage once hotkey exists; matched
			// keys arrive in hotkey_OnHotKey with their registration id.
			hotkey.OnHotKey += new HotKey.HotkeyEventHandler(hotkey_OnHotKey);
		}

		/// <summary>
		/// 初始化迷你模式
		/// </summary>
		private void InitializeMiniMode()
		{
			// The mini window's buttons share the main window's handlers, so both windows act on
			// one playback state.
			fm = new frmMini(this);
			fm.btnPrevious.Click += new EventHandler(btnPrevious_Click);
			fm.btnPlayPause.Click += new EventHandler(btnPlayPause_Click);
			fm.btnNext.Click += new EventHandler(btnNext_Click);
			fm.btnDesktopLyric.Click += new EventHandler(mnuShowOrHideDesktopLyric_Click);
			fm.btnMute.Click += new EventHandler(btnMute_Click);
			fm.FormClosing += new FormClosingEventHandler(fm_FormClosing);
		}

		/// <summary>
		/// 初始化个性选项信息
		/// </summary>
		private void InitializeProfile()
		{
			// Restores the lyric skin, the volume on both sliders, mute and loop mode from the
			// saved settings.
			lyricShow1.UpdateSkin();
			tVolume.Value = MainSetting.Volume;
			fm.tVolume.Value = MainSetting.Volume;
			be.Mute = MainSetting.Mute;
			loopMode = MainSetting.LoopMode;
			// With ShowAd on, the web browser strip loads a fixed page address.
			bool showad = StandardSetting.ShowAd;
			if (showad)
				webBrowser1.Navigate("http://pagead2.googlesyndication.com/pagead/ads?client=ca-pub-0000000000000000&output=html&h=90&slotname=0000000000&w=728&ea=0&flash=10.1.82&hints=%E6%B3%A8%E5%86%8C%20%E4%B8%AD%E6%96%87%20%E8%A7%86%E9%A2%91%20%E6%8A%80%E6%9C%AF%20%E5%A4%A7%E5%AD%A6%20%E8%AE%BA%E5%9D%9B%20%E6%97%85%E6%B8%B8%20%E8%82%A1%E7%A5%A8%20%E7%95%99%E5%AD%A6%20%E5%87%BA%E5%9B%BD%20%E7%A7%BB%E6%B0%91%20nba%20bt%20cctv%203g%20mac%20ie%20windows%20microsoft%20download&url=top100.cn&dt=1282102196127&shv=r20100804&correlator=1282102196132&dblk=1&frm=1&adk=342823052&ga_vid=1441465170.1282102196&ga_sid=1282102196&ga_hid=1240411935&ga_fc=0&u_tz=480&u_his=2&u_java=1&u_h=800&u_w=1280&u_ah=760&u_aw=1280&u_cd=32&u_nplug=19&u_nmime=70&biw=-12245933&bih=-12245933&ifk=1151587861&loc=http://www.google.cn/music/top100/player_page&fu=0&ifi=1&dtd=35");
			// The client height decides whether the browser strip at y 473 shows: 570 pixels
			// include it and 468 cut it off.
			this.ClientSize = new Size(740, showad ? 570 : 468);
		}

		/// <summary>
		/// 初始化个人歌曲列表
		/// </summary>
		private void InitializeSongList()
		{
			songs[0] = new List<MusicList>();
			// Playlists are the list*.xml files in the playlists folder. With no folder or no
			// files, a single default list is created so there is always at least one list; it is
			// saved at once, so that the lists added later stay in the files of their indices.
			DirectoryInfo di = new DirectoryInfo(Settings.SettingSavePath + @"\Config\PlayLists");
			if (di.Exists)
			{
				FileInfo[] fi = di.GetFiles("list*.xml");
				// File n holds list n: the files are taken in that order (shorter names first, so
				// list10 follows list9), whatever order the file system lists them in.
				Array.Sort(fi, (a, b) => a.Name.Length != b.Name.Length ? a.Name.Length - b.Name.Length : string.CompareOrdinal(a.Name, b.Name));
				// An existing folder with no list files gets the same saved default list as a
				// missing folder.
				if (fi.Length == 0)
				{
					songs[0].Add(new MusicList("", "默认列表"));
					SaveList(0);
				}
				else
				{
					for (int i = 0; i < fi.Length; i++)
					{

						MusicList ml = new MusicList();
						// The i-th sorted file becomes songs[0][i], the same index SaveList later
						// writes it back under.
						ml.Load(fi[i].FullName);
						songs[0].Add(ml);
					}
				}
			}
			else
			{
				songs[0].Add(new MusicList("", "默认列表"));
				SaveList(0);
			}
			// The Tag {0, i} is how ToggleList maps a selected row back to songs[0][i].
			for (int i = 0; i < songs[0].Count; i++)
			{
				ListViewItem li = new ListViewItem(songs[0][i].Name);
				li.Tag = new int[2] { 0, i };
				lvwLists.Items.Add(li);
			}
			// The last session's selection is restored only when it was a personal list; otherwise
			// the first list is selected. Selection changes on lvwLists are wired to ToggleList.
			if (MainSetting.LastSelected[0] == 0) lvwLists.Items[MainSetting.LastSelected[1]].Selected = true;
			else lvwLists.Items[0].Selected = true;
		}

		/// <summary>
		/// 初始化专题列表
		/// </summary>
		private void InitializeTopiclistings()
		{
			// Runs on the initTopic thread. A null result shows a failure tip through ShowMsg,
			// which marshals itself to the UI thread; otherwise each topic list gets a row tagged
			// {2, i}.
			try
			{
				songs[2] = new List<MusicList>();
				MusicList[] ss = MusicList.GetTopiclistings();
				if (ss == null)
				{
					ShowMsg("专题列表加载失败");
					return;
				}
				songs[2].AddRange(ss);
				for (int i = 0; i < songs[2].Count; i++)
				{
					ListViewItem li = new ListViewItem(songs[2][i].Name);
					li.Tag = new int[2] { 2, i };
					lvwTopiclistings.Items.Add(li);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// 设置界面外观
		/// </summary>
		private void InitializeUI()
		{
			// Only the saved mode's button gets its checked image: 0 is random, 1 is list loop,
			// and any other value is single repeat.
			if (loopMode == 0) btnRandom.NormalImage = res.random_checked;
			else if (loopMode == 1) btnforAll.NormalImage = res.forall_checked;
			else btnaFor.NormalImage = res.afor_checked;
			btnAddTo.Text = "添加到";
			btnDelete.Text = "删除";
			btnConfig.Text = "选项";
			btnDownloads.Text = "下载管理器";
			// RefreshMuteState relies on fm, which InitializeMiniMode created earlier.
			RefreshMuteState();
			lvwMusics.ContextMenu = mnuMusic;
			lvwLists.ContextMenu = mnuList;
			mder.DownloadCompleted += new EventHandler(mder_DownloadComplete);
			// The search box swaps its grey placeholder text in and out as it gains and loses
			// focus.
			txtSearch.GotFocus += new EventHandler(txtSearch_GotFocus);
			txtSearch.LostFocus += new EventHandler(txtSearch_LostFocus);
			lyricShow1.DContextMenu = mnuNotify;
			// StartPosition is Manual, so the form is centred by hand with the size
			// InitializeProfile set; for example a 1280-wide screen and a 750-wide window give
			// Left = 640 - 375 = 265.
			Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - this.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - this.Height / 2);
			TopMost = StandardSetting.TopMost;
			// Below Windows major version 6, the four list views take their small icons from
			// imageList2, which has the same two keys as imageList1.
			if (Environment.OSVersion.Version.Major < 6)
			{
				lvwMusics.SmallImageList = imageList2;
				lvwCharts.SmallImageList = imageList2;
				lvwLists.SmallImageList = imageList2;
				lvwTopiclistings.SmallImageList = imageList2;
			}
		}
		#region Properties
		/// <summary>
		/// 当前正在播放的歌曲
		/// </summary>
		private Song PlayingSong
		{
			get
			{
				// Any -1 in the triple gives null; otherwise the song is songs[type][list][index]
				// through the MusicList indexer.
				if (playing[0] == -1 || playing[1] == -1 || playing[2] == -1) return null;
				else return songs[playing[0]][playing[1]][playing[2]];
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// 添加一个项目到当前正在管理_的列表
		/// </summary>
		public void AddItemToMusic(Song item)
		{
			// The four values follow lvwMusics' four columns; rows are added in list order, so a
			// row's index equals the song's index in the shown list, which every row-to-song
			// lookup here relies on.
			string[] sa = { item.Name, item.Artist.ToString(), item.Album.Name, double2Time(item.Duration) };
			lvwMusics.Items.Add(new ListViewItem(sa));
		}
		/// <summary>
		/// 添加歌曲到下载列表
		/// </summary>
		public void AddTask(Song[] tasks)
		{
			// dld becomes true once the user ticks checkBox2 in the dialog; after that, the
			// remaining songs are queued without asking, using the path, name rule and lyric
			// choice from the last accepted dialog.
			bool dld = false;
			bool dlyrics = MainSetting.LastDownloadLyric;
			string rule = MainSetting.LastDownloadNameRules;
			string pth = MainSetting.LastDownloadSavePath;
			bool added = false;
			for (int i = 0; i < tasks.Length; i++)
			{
				if (!dld)
				{
					// The dialog starts from the saved path (or the Downloads folder under the
					// settings path when none is saved) and the file name that the saved rule
					// builds for this song.
					frmHowToDownload fhtd = new frmHowToDownload(tasks[i].Id, pth == "" ? Settings.SettingSavePath + @"\Downloads\" : pth, Helper.ReplaceDownloadStrings(rule, tasks[i]));
					fhtd.checkBox1.Checked = dlyrics;
					if (fhtd.ShowDialog() == DialogResult.OK)
					{
						// A trailing backslash lets the path and the file name be joined by plain
						// concatenation below.
						if (!fhtd.textBox2.Text.EndsWith(@"\")) fhtd.textBox2.Text += @"\";
						dlyrics = fhtd.checkBox1.Checked;
						dld = fhtd.checkBox2.Checked;
						pth = fhtd.textBox2.Text;
						// The typed file name is turned back into a rule by putting placeholders
						// in place of this song's name, artist and album and dropping '.mp3'; for
						// example 'Song - Artist.mp3' becomes '${name} - ${artist}'.
						rule = fhtd.textBox3.Text.Replace(tasks[i].Name, "${name}").Replace(tasks[i].Artist.ToString(), "${artist}").Replace(tasks[i].Album.Name, "${album}").Replace(".mp3", "");
						DownloadTask dt1 = new DownloadTask(tasks[i]);
						dt1.FileName = fhtd.textBox2.Text + fhtd.textBox3.Text;
						fder.dt.Add(dt1);
						// A lyric task is queued next to the song task, with the same base name, a
						// .lrc extension and IsLyrics set.
						if (dlyrics)
						{
							DownloadTask dt2 = new DownloadTask(tasks[i]);
							dt2.FileName = fhtd.textBox2.Text + Path.GetFileNameWithoutExtension(fhtd.textBox3.Text) + ".lrc";
							dt2.IsLyrics = true;
							fder.dt.Add(dt2);
						}
						// The choices are saved after each accepted dialog, so the next AddTask
						// starts from them.
						MainSetting.LastDownloadLyric = dlyrics;
						MainSetting.LastDownloadNameRules = rule;
						MainSetting.LastDownloadSavePath = pth;
						MainSetting.Save();
						added = true;
					}
				}
				else
				{
					// Songs after a "don't ask again" dialog are named by applying the remembered
					// rule to each song.
					DownloadTask dt1 = new DownloadTask(tasks[i]);
					dt1.FileName = pth + Helper.ReplaceDownloadStrings(rule, tasks[i]);
					fder.dt.Add(dt1);
					if (dlyrics)
					{
						DownloadTask dt2 = new DownloadTask(tasks[i]);
						// The lyric file goes in the song file's folder, with the extension
						// changed to .lrc.
						dt2.FileName = Path.GetDirectoryName(dt1.FileName) + @"\" + Path.GetFileNameWithoutExtension(dt1.FileName) + ".lrc";
						dt2.IsLyrics = true;
						fder.dt.Add(dt2);
					}
					added = true;
				}
			}
			// The download window's rows are refreshed even when every dialog was cancelled, but
			// the window is shown and restored only if a task was added.
			fder.AddRow();
			fder.RefreshTask();
			if (added)
			{
				fder.Show();
				fder.WindowState = FormWindowState.Normal;
			}
		}
		/// <summary>
		/// 秒数转化为时间
		/// </summary>
		/// <param name="d">时间，单位：秒</param>
		/// <returns>输出时间的字符串</returns>
		private string double2Time(double d)
		{
			// Otherwise the seconds become ticks counted from DateTime's zero date, and only
			// minutes and seconds are printed; for example 125.7 s gives '02:05'.
			if (d < 0) return "00:00";
			else return new DateTime(TimeSpan.FromSeconds(d).Ticks).ToString("mm:ss");
		}
		/// <summary>
		/// 清空显示的文字
		/// </summary>
		private void EraserInfos()
		{
			// Puts the labels, tray text, lyric area and cover back to their idle state and clears
			// playing, so PlayingSong is null afterwards.
			lblMusicName.Text = "欢迎使用谷歌音乐盒！";
			lnkMusicArtist.Text = "";
			label2.Text = "/ 00:00";
			label1.Text = "00:00";
			this.Text = "谷歌音乐盒";
			nfyMain.Text = "谷歌音乐盒";
			lyricShow1.CurrentProgress = 0;
			lyricShow1.SetLyric(null);
			ShowTextOnLyricShow("欢迎使用谷歌音乐盒");
			pictureBox4.Image = null;
			// The next and previous handlers test playing[0] and playing[1] against -1, so
			// clearing the triple is what makes them do nothing after this.
			playing[0] = -1;
			playing[1] = -1;
			playing[2] = -1;
		}
		private string GetCachePath(Song song)
		{
			// A song's music cache file is its Id plus '.mp3'. mder downloads into this path and
			// be loads it, and comparing it with be.FileName or mder.FileName tells whether the
			// song is already loaded or downloading.
			return Helper.GetCachePath(Helper.CacheType.Music, song.Id + ".mp3");
		}
		/// <summary>
		/// 加载专辑封面
		/// </summary>
		private delegate void LoadPictureCallBack(Song song, SongStreaming ss);
		/// <summary>
		/// 加载专辑封面
		/// </summary>
		private void LoadPicture(Song song, SongStreaming ss)
		{
			// Called from backgroundWorker1's thread, so it runs itself again through Invoke on
			// the UI thread; exceptions from Invoke are swallowed.
			if (this.InvokeRequired)
			{
				try
				{
					LoadPictureCallBack lpcb = new LoadPictureCallBack(this.LoadPicture);
					this.Invoke(lpcb, new object[] { song, ss });
				}
				catch
				{
				}
			}
			else
			{
				// A cached cover under the album Id is used first. A SongStreaming with a null
				// thumbnail link gets a blank 1x1 image. Otherwise the cover loads asynchronously,
				// with the cache path kept in Tag so pictureBox4_LoadCompleted can save the image
				// there.
				string path = Helper.GetCachePath(Helper.CacheType.Thumbnail, song.Album.Id + ".jpg");
				if (File.Exists(path))
				{
					pictureBox4.Image = new Bitmap(path);
					fpt.ImageOK();
				}
				else if ((ss != null) && (ss.AlbumThumbnailLink == null))
				{
					pictureBox4.Image = new Bitmap(1, 1);
				}
				else if (ss.AlbumThumbnailLink != "")
				{
					pictureBox4.Tag = path;
					pictureBox4.LoadAsync(ss.AlbumThumbnailLink);
				}
			}
		}
		/// <summary>
		/// 刷新和歌曲有关的信息
		/// </summary>
		private void RefreshInfos()
		{
			// The fixed title suffix is seven characters, so a name longer than 53 characters
			// pushes the string past 60 and is cut to its first 47 characters plus '...'.
			string str = PlayingSong.Name + " - 谷歌音乐盒";
			if (str.Length > 60) str = PlayingSong.Name.Substring(0, 47) + "... - 谷歌音乐盒";
			nfyMain.Text = str;
			lblMusicName.Text = str.Replace("谷歌音乐盒", "");
			this.Text = PlayingSong.Name + " - 谷歌音乐盒 ";
			lnkMusicArtist.Text = PlayingSong.Artist.ToString();
			DateTime dts;
			// The length label is filled only when be.Handle is nonzero; otherwise it shows zero
			// length.
			if (be.Handle != 0)
			{
				dts = new DateTime();
				dts = dts.AddSeconds(PlayingSong.Duration);
				label2.Text = "/ " + dts.ToString("mm:ss");
			}
			else label2.Text = "/ 00:00";
			// The artist link is placed right after the auto-sized title label, overlapping it by
			// 6 pixels.
			lnkMusicArtist.Left = lblMusicName.Left + lblMusicName.Width - 6;
			// With no artist, an unknown-composer text is appended to the title label instead.
			if (lnkMusicArtist.Text.Trim() == "") lblMusicName.Text += "未知作曲者";
		}
		/// <summary>
		/// 刷新静音状态
		/// </summary>
		public void RefreshMuteState()
		{
			// Both the main and the mini mute buttons take the images that match be.Mute, so every
			// mute change calls this to keep the two windows in step.
			if (be.Mute)
			{
				btnMute.NormalImage = res.muted;
				btnMute.EnterImage = res.muted_enter;
				btnMute.DowningImage = res.muted_down;
				fm.btnMute.NormalImage = res.muted;
				fm.btnMute.EnterImage = res.muted_enter;
				fm.btnMute.DowningImage = res.muted_down;
			}
			else
			{
				btnMute.NormalImage = res.mute;
				btnMute.EnterImage = res.mute_enter;
				btnMute.DowningImage = res.mute_down;
				fm.btnMute.NormalImage = res.mute;
				fm.btnMute.EnterImage = res.mute_enter;
				fm.btnMute.DowningImage = res.mute_down;
			}
		}
		/// <summary>
		/// 保存列表
		/// </summary>
		private void SaveAllLists()
		{
			// Every list*.xml file is deleted and each list is written again, so file numbers
			// match positions in songs[0] after a removal or a move. The folder must exist,
			// because DirectoryInfo.GetFiles throws on a missing folder.
			DirectoryInfo di = new DirectoryInfo(Settings.SettingSavePath + @"\Config\PlayLists");
			FileInfo[] fi = di.GetFiles("list*.xml");
			foreach (FileInfo fil in fi) fil.Delete();
			for (int i = 0; i < songs[0].Count; i++) SaveList(i);
		}
		/// <summary>
		/// 保存列表
		/// </summary>
		private void SaveList()
		{
			// selected[1] is used on songs[0] whatever selected[0] is, so callers need a personal
			// list to be selected.
			SaveList(selected[1]);
		}
		/// <summary>
		/// 保存列表
		/// </summary>
		/// <param name="index">列表序号</param>
		public void SaveList(int index)
		{
			Helper.CreateDirectory(Settings.SettingSavePath + @"\Config\PlayLists\list");
			// List n goes to list<n>.xml; for example index 3 writes list3.xml, the order in which
			// InitializeSongList reads the files back.
			songs[0][index].Save(Settings.SettingSavePath + @"\Config\PlayLists\list" + index.ToString() + ".xml");
		}
		/// <summary>
		/// 开始播放指定序号的歌曲
		/// </summary>
		/// <param name="index">要播放的歌曲序号</param>
		private void SetPlaying(int index)
		{
			// Keeps the playing type and list and changes only the index; next, previous and the
			// end-of-song advance use it.
			SetPlaying(playing[1], index);
		}
		/// <summary>
		/// 开始播放指定序号的歌曲
		/// </summary>
		/// <param name="list">要播放的歌曲属于的那种列表</param>
		/// <param name="index">要播放的歌曲序号</param>
		private void SetPlaying(int list, int index)
		{
			// Keeps playing[0], so callers that switch the list type set playing[0] first, as
			// mnuMusicPlay_Click does.
			SetPlaying(playing[0], list, index);
		}
		/// <summary>
		/// 开始播放指定序号的歌曲
		/// </summary>
		/// <param name="type">要播放的歌曲属于的列表类型</param>
		/// <param name="list">要播放的歌曲属于的那种列表</param>
		/// <param name="index">要播放的歌曲序号</param>
		public void SetPlaying(int type, int list, int index)
		{
			// Each call restarts the cache-trimming worker; RunWorkerAsync throws while the worker
			// is still busy, and that is ignored.
			backgroundWorker2.CancelAsync();
			try
			{
				backgroundWorker2.RunWorkerAsync();
			}
			catch { }
			// When the chosen song has the same Id as the playing one and its cache file exists,
			// it is reloaded from the cache and played from 0, and the playing triple is left as
			// it is.
			if (playing[2] != -1 && songs[type][list][index].Id == PlayingSong.Id && File.Exists(GetCachePath(PlayingSong)))
			{
				be.Position = TimeSpan.FromSeconds(0);
				be.Load(GetCachePath(PlayingSong), PlayingSong.ToString());
				be.Play();
			}
			else
			{
				// The new triple is stored first, because PlayingSong, GetCachePath and
				// RefreshInfos below all read it.
				playing[0] = type;
				playing[2] = index;
				playing[1] = list;
				label1.Text = "00:00";
				be.Stop();
				be.Position = TimeSpan.FromSeconds(0);
				lyricShow1.CurrentProgress = 0;
				// The running download stops only when it is for another song's file, so choosing
				// the song that is still downloading keeps its download going.
				if (GetCachePath(PlayingSong) != mder.FileName) mder.Stop();
				ShowMsg("正在加载歌曲");
				RefreshInfos();
				ShowPlayingArrow(false);
				// If backgroundWorker1 is still busy, RunWorkerAsync throws, and the worker is
				// disposed and replaced by a new one with the same handlers and cancellation
				// support.
				backgroundWorker1.CancelAsync();
				try
				{
					backgroundWorker1.RunWorkerAsync();
				}
				catch
				{
					backgroundWorker1.Dispose();
					backgroundWorker1 = new BackgroundWorker();
					backgroundWorker1.WorkerSupportsCancellation = true;
					backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
					backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
					backgroundWorker1.RunWorkerAsync();
				}
				ShowTextOnLyricShow(PlayingSong.ToString());
				// Zeroing lastplay, lastDownload and the downloader counters puts be_Tick into its
				// first-load branch, which loads the cache file once a tenth of it has arrived.
				lastplay = 0;
				lastDownload = 0;
				mder.DownloadedSize = 0;
				mder.FileLength = 0;
				// be.IsTimerEnabled stays true until be_Tick has loaded the file; while it is
				// true, timer2_Tick only repaints the bar and leaves the lyric progress alone.
				timer2.Enabled = true;
				be.IsTimerEnabled = true;
			}
		}


		/// <summary>
		/// 显示歌曲开始播放提示
		/// </summary>
		private void ShowPlaying()
		{
			// showedtip tracks whether fpt is open: it is set here and cleared by the tip's
			// FormClosed handler, so an open tip is closed before the next one is created.
			if (StandardSetting.ShowNowPlaying)
			{
				if (showedtip) fpt.Close();
				showedtip = true;
				fpt = new frmPlayTip(PlayingSong);
				fpt.FormClosed += (sender, e) => { showedtip = false; };
				fpt.ImageOK();
				fpt.Show();
			}
		}

		/// <summary>
		/// 重新设置正在播放标记
		/// </summary>
		/// <param name="onlyPlaying">是否仅标记正在播放的条目</param>
		private void ShowPlayingArrow(bool onlyPlaying)
		{
			// Every row of the four list views is first reset to black with no icon. Then the
			// playing song's row (only when its list is the one shown) and the playing list's own
			// row are marked blue with icon 0.
			for (int i = 0; i < lvwMusics.Items.Count; i++)
			{
				lvwMusics.Items[i].ForeColor = Color.Black;
				lvwMusics.Items[i].ImageIndex = -1;
			}
			for (int i = 0; i < lvwCharts.Items.Count; i++)
			{
				lvwCharts.Items[i].ForeColor = Color.Black;
				lvwCharts.Items[i].ImageIndex = -1;
			}
			for (int i = 0; i < lvwLists.Items.Count; i++)
			{
				lvwLists.Items[i].ForeColor = Color.Black;
				lvwLists.Items[i].ImageIndex = -1;
			}
			for (int i = 0; i < lvwTopiclistings.Items.Count; i++)
			{
				lvwTopiclistings.Items[i].ForeColor = Color.Black;
				lvwTopiclistings.Items[i].ImageIndex = -1;
			}
			// The condition equals !onlyPlaying || playing[2] != -1.
			if ((onlyPlaying && playing[2] != -1) || !onlyPlaying)
			{
				// The Count check keeps playing[2] inside lvwMusics, whose rows mirror the
				// selected list.
				if ((playing[0] == selected[0]) && (playing[1] == selected[1]) && (lvwMusics.Items.Count > playing[2]))
				{
					lvwMusics.Items[playing[2]].ForeColor = Color.Blue;
					lvwMusics.Items[playing[2]].ImageIndex = 0;
				}
				if (playing[0] == 0)
				{
					lvwLists.Items[playing[1]].ForeColor = Color.Blue;
					lvwLists.Items[playing[1]].ImageIndex = 0;
				}
				else if (playing[0] == 1)
				{
					lvwCharts.Items[playing[1]].ForeColor = Color.Blue;
					lvwCharts.Items[playing[1]].ImageIndex = 0;
				}
				else if (playing[0] == 2)
				{
					lvwTopiclistings.Items[playing[1]].ForeColor = Color.Blue;
					lvwTopiclistings.Items[playing[1]].ImageIndex = 0;
				}
			}
		}

		/// <summary>
		/// 显示主界面上的提示
		/// </summary>
		/// <param name="s">要显示的字符串</param>
		private delegate void ShowMsgCallBack(string s);
		/// <summary>
		/// 显示主界面上的提示
		/// </summary>
		/// <param name="s">要显示的字符串</param>
		public void ShowMsg(string s)
		{
			// Callable from any thread: off the UI thread it calls itself again through Invoke. An
			// empty string hides the tip at once through timer5_Tick; any other text resizes the
			// yellow panel to the text width plus 8 pixels and centres it in panel1.
			if (this.InvokeRequired)
			{
				try
				{
					ShowMsgCallBack smcb = new ShowMsgCallBack(ShowMsg);
					this.Invoke(smcb, new object[] { s });
				}
				catch { }
			}
			else
			{
				if (s == "")
				{
					timer5_Tick(timer5, null);
				}
				else
				{
					panel3.Visible = true;
					panel3.Width = TextRenderer.MeasureText(s, label4.Font).Width + 8;
					panel3.Left = panel1.Width / 2 - panel3.Width / 2;
					label4.Text = s;
					msg = s;
					// The song-loading message returns before timer5 starts, so it stays until
					// be_Tick replaces it with ShowMsg("") once the file is loaded; other messages
					// hide after timer5's 5000 ms interval.
					if (msg == "正在加载歌曲") return;
					timer5.Enabled = true;
					timer5.Start();
				}
			}
		}
		/// <summary>
		/// 在歌词显示上显示文字
		/// </summary>
		private void ShowTextOnLyricShow(string text)
		{
			lyricShow1.ShowText(text);
		}
		/// <summary>
		/// 歌曲连接失败
		/// </summary>
		private void ConnectionFailed()
		{
			// Stops the three UI timers, pauses the engine and closes its file, clears the display
			// and the playing triple, then shows the failure tip.
			timer1.Enabled = false;
			timer2.Enabled = false;
			timer3.Enabled = false;
			be.Pause();
			be.CloseFile();
			EraserInfos();
			ShowMsg("歌曲连接失败");
		}
		#endregion
		#region EventsI
		protected override void WndProc(ref Message m)
		{
			// When MinimizeToTray is on, one system command (message 274 with WParam 61472) skips
			// default handling and toggles the window through the tray handler. Every other
			// message goes to the base form and then to the hotkey filter.
			if (StandardSetting.MinimizeToTray && m.Msg == 274 && m.WParam.ToInt32() == 61472)
			{
				nfyMain_DoubleClick(null, null);
				return;
			}
			else
			{
				base.WndProc(ref m);
				if (hotkey != null) hotkey.PreFilterMessage(ref m);
			}
		}
		#endregion
		#region Events
		/// <summary>
		/// 迷你窗口关闭事件
		/// </summary>
		private void fm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// The main form is shown again only if the mini window is no longer visible; the
				// flags then record that the mini window is hidden and not in use.
				if (fm.Visible) return;
				base.Show();
				mhid = true;
				mshw = false;
			}
			catch { }
		}
		/// <summary>
		/// 均衡器窗口关闭事件
		/// </summary>
		private void feq_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Keeps btnEQ_Click's show/close toggle in step when the EQ window is closed some
			// other way.
			eqshw = false;
		}
		/// <summary>
		/// 窗口关闭事件
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// cancel true means the form really closes and false means it hides to the tray. An
			// exit from the menu (closefmenu) always closes; otherwise CloseEvent 0 asks through
			// frmCloseEvent, 1 always hides, and any other value closes.
			bool cancel = true;
			if (!closefmenu)
			{
				if (StandardSetting.CloseEvent == 0)
				{
					frmCloseEvent fce = new frmCloseEvent();
					if (MainSetting.LastSelectedCloseEvent == 0)
						fce.rdoClose.Checked = true;
					else fce.rdoNotify.Checked = true;
					if (fce.ShowDialog() == DialogResult.OK)
					{
						if (fce.rdoNotify.Checked) cancel = false;
						// Ticking "don't ask again" stores the answer as CloseEvent 1 (hide) or 2
						// (close); the last choice is also kept to preselect the radio button next
						// time.
						if (fce.chkNotAgain.Checked) StandardSetting.CloseEvent = fce.rdoNotify.Checked ? 1 : 2;
						StandardSetting.Save();
						MainSetting.LastSelectedCloseEvent = fce.rdoNotify.Checked ? 1 : 0;
					}
					else
					{
						// Dismissing the dialog cancels closing completely.
						e.Cancel = true;
						return;
					}
				}
				else if (StandardSetting.CloseEvent == 1) cancel = false;
			}
			if (cancel)
			{
				closed = true;
				// Loader threads that are still running are aborted before shutdown.
				if (initChart != null && initChart.ThreadState != ThreadState.Stopped) initChart.Abort();
				if (initTopic != null && initTopic.ThreadState != ThreadState.Stopped) initTopic.Abort();
				// After the hotkeys, the download window's downloader and the engine are stopped,
				// the state is saved for the next start: volume, mute and loop mode for
				// InitializeProfile, the desktop-lyric window, LastPlay for frmMain_Load and
				// LastSelected for InitializeSongList.
				hotkey.UnregisterHotkeys();
				fder.dwr.Stop();
				be.Stop();
				be.Free();
				MainSetting.Volume = be.Volume;
				MainSetting.Mute = be.Mute;
				MainSetting.LoopMode = loopMode;
				// Stores the inverse of DHidden. frmMain_Load passes the inverse back to
				// ShowDesktopLyric, so the two lines must change together.
				MainSetting.LastDesktopLyricVisible = !lyricShow1.DHidden;
				MainSetting.LastDesktopLyricWidth = lyricShow1.fdl.Width;
				MainSetting.LastDesktopLyricLocation = lyricShow1.fdl.Location;
				MainSetting.LastDesktopLyricLock = lyricShow1.fdl.trans;
				MainSetting.LastPlay = playing;
				MainSetting.LastSelected = selected;
				MainSetting.Save();
				mder.Stop();
			}
			else
			{
				// Hiding to the tray: closing is cancelled and the tray toggle hides the form.
				e.Cancel = true;
				nfyMain_DoubleClick(null, null);
			}
		}
		/// <summary>
		/// 窗口加载事件
		/// </summary>
		private void frmMain_Load(object sender, EventArgs e)
		{
			// Hotkeys, effects and the download window are set up at load, after the constructor's
			// Initialize has filled the lists that autostart reads.
			InitializeHotkeys();
			InitializeFX();
			if (StandardSetting.AutoStart)
			{
				int[] li = MainSetting.LastPlay;
				// Autostart resumes only a song from a personal list; any other saved triple
				// becomes {0, 0, 0}, the first song of the first list. For example a saved chart
				// entry {1, 3, 5} is replaced by {0, 0, 0}.
				if (li[0] == -1 || li[1] == -1 || li[2] == -1 || li[0] != 0)
				{
					li[0] = 0;
					li[1] = 0;
					li[2] = 0;
				}
				// The index is checked against the list's size, so an empty or shortened list
				// starts nothing.
				if (songs[li[0]][li[1]].Songs.Count > li[2]) SetPlaying(li[0], li[1], li[2]);
			}
			lyricShow1.ShowDesktopLyric(!MainSetting.LastDesktopLyricVisible);
			lyricShow1.ShowText("欢迎使用谷歌音乐盒！");
			// EnabledShowText stays off after the welcome text; be_Tick turns it back on for songs
			// without full lyrics.
			lyricShow1.EnabledShowText = false;
			// A locked desktop lyric is restored through Penetrate, the same call that
			// mnuLockDesktopLyric_Click uses.
			if (MainSetting.LastDesktopLyricLock) lyricShow1.Penetrate();
			fder = new frmDownloader();
			// Autoupdater
			try
			{
				// Starts updater.exe from the program folder, passing the quoted executable path
				// and res.Version; any failure to start it is ignored.
				System.Diagnostics.Process.Start(Application.StartupPath + @"\updater.exe", "\"" + Application.ExecutablePath + "\" " + res.Version);
			}
			catch { }
		}
		/// <summary>
		/// 标题改变事件
		/// </summary>
		private void frmMain_TextChanged(object sender, EventArgs e)
		{
			// Keeps the mini window's caption equal to the main title, including while timer3
			// scrolls it.
			fm.Text = this.Text;
		}
		/// <summary>
		/// 播放器状态改变事件
		/// </summary>
		private void be_PlayStateChanged(object sender, EventArgs e)
		{
			// Runs on each engine state change and swallows every exception. It refreshes the
			// length label, starts the timers on Playing, and for other states either waits for
			// more data or, at the real end of a song, advances by loop mode; then both windows'
			// play/pause images are set.
			try
			{
				if (be.Handle != 0)
				{
					// A zero duration is not passed to the lyric view.
					if (PlayingSong.Duration != 0) lyricShow1.Duration = PlayingSong.Duration;
					DateTime dts = new DateTime();
					dts = dts.AddSeconds(PlayingSong.Duration);
					label2.Text = "/ " + dts.ToString("mm:ss");
				}
				if (be.PlayState == BassPlayState.Playing)
				{
					// timer1 also serves as the "timers running" flag, so the timers start
					// together only once; timer3, the title scroll, starts only when the Subtitle
					// option is on.
					if (!timer1.Enabled)
					{
						timer1.Enabled = true;
						timer2.Enabled = true;
						if (StandardSetting.Subtitle) timer3.Enabled = true;
					}
				}
				else
				{
					try
					{
						// Reaching MusicEnded before the song's full length means the end of the
						// partly downloaded file was reached. The downloaded size and position are
						// kept so be_Tick can reload the grown file and seek back; for example a
						// stop at 62 s sets lastplay to 62.
						if ((be.PlayState == BassPlayState.MusicEnded) && (be.Duration.TotalSeconds < PlayingSong.Duration))
						{
							lastDownload = mder.DownloadedSize;
							lastplay = be.Position.TotalSeconds;
							be.IsTimerEnabled = true;
							return;
						}
					}
					catch { }
					if (timer1.Enabled)
					{
						// With no engine handle, the timers keep running.
						if (be.Handle == 0) return;
						timer1.Enabled = false;
						timer2.Enabled = false;
						timer3.Enabled = false;
						if (be.PlayState == BassPlayState.Stopped) this.Text = "谷歌音乐盒";
						else this.Text = PlayingSong.Name + " - 谷歌音乐盒 ";
						// A real end is MusicEnded with the position at or past the song length,
						// or back at 0.
						if ((be.Handle != 0) && (be.PlayState == BassPlayState.MusicEnded) && (be.Position.TotalSeconds >= PlayingSong.Duration || be.Position.TotalSeconds == 0))
						{
							lyricShow1.EnabledShowText = false;
							lyricShow1.Invalidate();
							label1.Text = "00:00";
							if (loopMode != 2)
							{
								// VBMath.Rnd gives [0, 1), so mode 0 picks an index in [0, Count).
								// Mode 1 steps to the next index and wraps after the last one, so
								// index 9 in a list of 10 goes to 0.
								int rd = (int)(VBMath.Rnd() * songs[playing[0]][playing[1]].Songs.Count);
								if (loopMode == 0) rd = (int)(VBMath.Rnd() * songs[playing[0]][playing[1]].Songs.Count);
								else if (loopMode == 1)
								{
									rd = playing[2];
									if (playing[2] != songs[playing[0]][playing[1]].Songs.Count - 1) rd++;
									else rd = 0;
								}
								// The two-argument SetPlaying keeps playing[0], so the next song
								// comes from the same list.
								SetPlaying(playing[1], rd);
							}
							else
							{
								// Single repeat rewinds and plays without reloading, so no new
								// download or lyric fetch starts.
								be.Position = TimeSpan.FromSeconds(0);
								be.Play();
								ShowTextOnLyricShow(PlayingSong.ToString());
							}
						}
						if (label1.Text == "") label1.Text = "00:00";
					}
				}
				if (be.PlayState == BassPlayState.Playing)
				{
					// Both windows show the pause image while playing and the play image in every
					// other state.
					btnPlayPause.NormalImage = res.pause_normal;
					btnPlayPause.EnterImage = res.pause_enter;
					btnPlayPause.DowningImage = res.pause_normal;
					fm.btnPlayPause.NormalImage = res.m_pause;
					fm.btnPlayPause.EnterImage = res.m_pause_enter;
					fm.btnPlayPause.DowningImage = res.m_pause_down;
				}
				else
				{
					btnPlayPause.NormalImage = res.play_normal;
					btnPlayPause.EnterImage = res.play_enter;
					btnPlayPause.DowningImage = res.play_normal;
					fm.btnPlayPause.NormalImage = res.m_play;
					fm.btnPlayPause.EnterImage = res.m_play_enter;
					fm.btnPlayPause.DowningImage = res.m_play_down;
				}
			}
			catch{}
		}
		/// <summary>
		/// 绘制提示框事件
		/// </summary>
		private void panel3_Paint(object sender, PaintEventArgs e)
		{
			// Fills a rounded rectangle of radius 5 in pale yellow and clips panel3 to that shape
			// by setting Region on every paint.
			GraphicsPath gp = Helper.CreateRoundedRectangle(panel3.ClientRectangle, 5);
			SolidBrush sb = new SolidBrush(Color.FromArgb(255, 241, 167));
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.FillPath(sb, gp);
			panel3.Region = new Region(gp);
			gp.Dispose();
			sb.Dispose();
		}
		/// <summary>
		/// 绘制音乐长度条事件
		/// </summary>
		private void panProgress_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// The bar has two layers: a grey top band for how much of the file is downloaded,
				// and a blue band with a line for the play position. Nothing is drawn while the
				// main window is hidden.
				if (hid) return;
				// The downloaded width is (Width - 3) / FileLength * DownloadedSize; at the bar's
				// 319-pixel width, half downloaded gives 158 pixels, and a finished download fills
				// the whole width.
				using (SolidBrush b = new SolidBrush(Color.FromArgb(216, 216, 216)))
					if(mder.IsDownloadCompleted) e.Graphics.FillRectangle(b, new Rectangle(1, 1, panProgress.Width - 3, 3));
					else e.Graphics.FillRectangle(b, new Rectangle(1, 1, (int)((double)(panProgress.Width - 3) / mder.FileLength * mder.DownloadedSize), 3));
				if (PlayingSong == null) return;
				if (!(be.PlayState == BassPlayState.Stopped))
				{
					// By C# precedence, the length test applies only to MusicEnded. The position
					// width is (Width - 3) / Duration * Position; for example 50 s into a 200 s
					// song gives 79 of 316 pixels.
					if ((be.PlayState == BassPlayState.Playing) || (be.PlayState == BassPlayState.Paused) || (be.PlayState == BassPlayState.MusicEnded) && (be.Duration.TotalSeconds <= PlayingSong.Duration))
					{
						try
						{
							using (SolidBrush b = new SolidBrush(Color.FromArgb(180, 210, 241))) e.Graphics.FillRectangle(b, new Rectangle(1, 1, (int)((panProgress.Width - 3) / PlayingSong.Duration * be.Position.TotalSeconds), 2));
							using (Pen p = new Pen(Color.FromArgb(102, 148, 227))) e.Graphics.DrawLine(p, new Point(1, 3), new Point((int)((panProgress.Width - 3) / PlayingSong.Duration * be.Position.TotalSeconds), 3));
						}
						catch { }
					}
				}
			}
			catch { }
		}
		/// <summary>
		/// 播放歌曲的线程
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs off the UI thread. If be already holds this song's cache file, it only resumes
			// playback and refreshes the labels. Otherwise it fetches stream data when needed,
			// shows the cover, picks the lyric source, and either starts the download or marks the
			// cached file as complete.
			if (be.FileName != GetCachePath(PlayingSong))
			{
				string p1 = Helper.GetCachePath(Helper.CacheType.Thumbnail, PlayingSong.Album.Id + ".jpg");
				string p2 = Helper.GetCachePath(Helper.CacheType.Lyric, PlayingSong.Id + ".lrc");
				// Equivalently, stream data is fetched unless the cover is cached and either the
				// .lrc file is cached or the song has no full lyrics.
				SongStreaming ss = (File.Exists(p1) && ((PlayingSong.HasFullLyrics == File.Exists(p2)) || ((!PlayingSong.HasFullLyrics) && (File.Exists(p2))))) ? null : new SongStreaming(PlayingSong.Id);

				if (ss != null) ss.GetSongStreamingData();
				LoadPicture(PlayingSong, ss);
				if (ss == null)
				{
					// Result carries the lyric path for RunWorkerCompleted: the cached .lrc when
					// the song has full lyrics, or whatever DownloadLyrics returns.
					if (PlayingSong.HasFullLyrics) e.Result = p2;
				}
				else e.Result = ss.DownloadLyrics();
				// A '.cfg' file beside the cache file, or no cache file at all, sends the song to
				// mder; stream data is fetched here if it was skipped above, because its SongUrl
				// is needed.
				if (File.Exists(GetCachePath(PlayingSong) + ".cfg") || !File.Exists(GetCachePath(PlayingSong)))
				{
					if (ss == null)
					{
						ss = new SongStreaming(PlayingSong.Id);
						ss.GetSongStreamingData();
					}
					mder.Url = ss.SongUrl;
					mder.FileName = GetCachePath(PlayingSong);
					mder.Start();
				}
				else if (File.Exists(GetCachePath(PlayingSong)))
				{
					// A complete cached file sets the downloader counters to 1 of 1, so the ratio
					// checks in be_Tick and the progress bar treat it as fully downloaded.
					mder.IsDownloadCompleted = true;
					mder.DownloadedSize = 1;
					mder.FileLength = 1;
					ShowTextOnLyricShow(PlayingSong.ToString());
				}
				else
				{
					e.Result = "return";
					mder_ConnectionFailed(mder, null);
				}
			}
			else
			{
				// be.Play runs on the UI thread through Invoke, using the parameterless Action
				// delegate declared in this class.
				this.Invoke(new Action(be.Play));
				RefreshInfos();
			}
		}
		/// <summary>
		/// 下载歌曲失败事件
		/// </summary>
		private void mder_ConnectionFailed(object sender, EventArgs e)
		{
			// Download failures are ignored once the form has started closing.
			if (closed) return;
			ConnectionFailed();
		}
		/// <summary>
		/// 播放歌曲线程完成事件
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A 'return' result ends here. Any other non-null path except temp.lrc in the
			// application-data folder is parsed as UTF-8 and shown; that temp path or null clears
			// the lyric. Then the play tip and labels are refreshed.
			if (e.Result != null && e.Result.ToString() == "return") return;
			if (e.Result != null && e.Result.ToString() != Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\GMusicBox\temp.lrc")
			{
				Lyric l = new Lyric();
				l.GetLyric(e.Result.ToString(), Encoding.UTF8);
				lyricShow1.SetLyric(l);
				ShowTextOnLyricShow(PlayingSong.ToString());
			}
			else lyricShow1.SetLyric(null);
			ShowPlaying();
			RefreshInfos();
		}
		/// <summary>
		/// 清除缓存线程
		/// </summary>
		private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Trims the music cache to CacheMax megabytes; for example 200 gives 209,715,200
				// bytes. The exchange sort below orders files by last access time, oldest first,
				// and the oldest files are deleted until the total fits. Any error ends trimming
				// quietly.
				long max = StandardSetting.CacheMax * 1024 * 1024;
				List<FileInfo> fi = new List<FileInfo>();
				fi.AddRange(new DirectoryInfo(Helper.GetCachePath(Helper.CacheType.Music, "")).GetFiles());
				for (int i = 0; i < fi.Count; i++)
				{
					for (int j = i + 1; j < fi.Count; j++)
					{
						if (fi[i].LastAccessTime > fi[j].LastAccessTime)
						{
							FileInfo bak = fi[i];
							fi[i] = fi[j];
							fi[j] = bak;
						}
					}
				}
				// GetSize adds up the remaining files again on every pass.
				while (GetSize(fi.ToArray()) > max)
				{
					fi[0].Delete();
					fi.RemoveAt(0);
				}
			}
			catch { }
		}
		/// <summary>
		/// 计算文件占用大小
		/// </summary>
		private long GetSize(FileInfo[] fi)
		{
			// Files whose Length cannot be read add nothing to the total.
			long size = 0;
			for (int i = 0; i < fi.Length; i++)
			{
				try
				{
					size += fi[i].Length;
				}
				catch { }
			}
			return size;
		}
		/// <summary>
		/// 下一首
		/// </summary>
		private void btnNext_Click(object sender, EventArgs e)
		{

			// Does nothing when no list is playing. Random mode can pick the current song again.
			// Otherwise an empty list does nothing, a one-song list restarts in place, and a
			// longer list steps forward and wraps to 0.
			if (playing[0] == -1 || playing[1] == -1) return;
			if (loopMode == 0)
			{
				int r = (int)(VBMath.Rnd() * songs[playing[0]][playing[1]].Songs.Count);
				SetPlaying(r);
			}
			else
			{
				if (songs[playing[0]][playing[1]].Songs.Count == 0) return;
				if (songs[playing[0]][playing[1]].Songs.Count == 1)
				{
					be.Position = TimeSpan.FromSeconds(0);
					be.Play();
				}
				else SetPlaying(playing[2] == songs[playing[0]][playing[1]].Songs.Count - 1 ? 0 : playing[2] + 1);
			}
		}
		/// <summary>
		/// 播放/暂停
		/// </summary>
		private void btnPlayPause_Click(object sender, EventArgs e)
		{
			if (playing == null) return;
			// The engine state decides the toggle: Playing pauses, and any other state calls Play.
			if (be.PlayState == BassPlayState.Playing) be.Pause();
			else be.Play();
		}
		/// <summary>
		/// 上一首
		/// </summary>
		private void btnPrevious_Click(object sender, EventArgs e)
		{
			// Mirror of btnNext_Click, except that stepping back from index 0 wraps to the last
			// song.
			if (playing[0] == -1 || playing[1] == -1) return;
			if (loopMode == 0)
			{
				int r = (int)(VBMath.Rnd() * songs[playing[0]][playing[1]].Songs.Count);
				SetPlaying(r);
			}
			else
			{
				if (songs[playing[0]][playing[1]].Songs.Count == 0) return;
				if (songs[playing[0]][playing[1]].Songs.Count == 1)
				{
					be.Position = TimeSpan.FromSeconds(0);
					be.Play();
				}
				else SetPlaying(playing[2] == 0 ? songs[playing[0]][playing[1]].Songs.Count - 1 : playing[2] - 1);
			}
		}
		/// <summary>
		/// 静音
		/// </summary>
		private void btnMute_Click(object sender, EventArgs e)
		{
			be.Mute = !be.Mute;
			RefreshMuteState();
		}
		/// <summary>
		/// 开始拖动音量条事件
		/// </summary>
		private void tVolume_Scroll(object sender, EventArgs e)
		{
			// The tooltip is redrawn only when the value differs from the last one shown, which is
			// kept in Tag. It sits at Value * (Width - 14) + 20, so 0.5 on the 74-pixel bar puts
			// it at x 50, and it shows a mute text at 0.
			if (tVolume.Tag == null || (tVolume.Tag != null && ((double)tVolume.Tag) != tVolume.Value))
			{
				tp.Show(((int)(tVolume.Value * 100) == 0 ? "静音" : Math.Round(tVolume.Value * 100).ToString() + "%"), tVolume, (int)(tVolume.Value * (tVolume.Width - 14) + 20), -2);
				tVolume.Tag = tVolume.Value;
				tVolume.Refresh();
			}
		}
		/// <summary>
		/// 停止拖动音量条事件
		/// </summary>
		private void tVolume_ScrollEnd(object sender, EventArgs e)
		{
			tp.Hide(tVolume);
		}
		/// <summary>
		/// 音量条值改变事件
		/// </summary>
		private void tVolume_ValueChanged(object sender, EventArgs e)
		{
			// A non-empty AccessibleName marks a change made in code rather than by the user: the
			// mark is cleared and the change is not passed on. fm.tVolume gets the same mark
			// before its value is mirrored.
			if (tVolume.AccessibleName != "")
			{
				tVolume.AccessibleName = "";
				return;
			}
			be.Volume = tVolume.Value;
			fm.tVolume.AccessibleName = " ";
			fm.tVolume.Value = tVolume.Value;
			RefreshMuteState();
		}
		/// <summary>
		/// 单曲循环
		/// </summary>
		private void btnaFor_Click(object sender, EventArgs e)
		{
			// Each mode button sets loopMode and gives only itself the checked image; the tray
			// menu's mode items call these same handlers.
			btnRandom.NormalImage = res.random_normal;
			btnforAll.NormalImage = res.forall_normal;
			btnaFor.NormalImage = res.afor_checked;
			loopMode = 2;
		}
		/// <summary>
		/// 列表循环
		/// </summary>
		private void btnforAll_Click(object sender, EventArgs e)
		{
			btnRandom.NormalImage = res.random_normal;
			btnforAll.NormalImage = res.forall_checked;
			btnaFor.NormalImage = res.afor_normal;
			loopMode = 1;
		}
		/// <summary>
		/// 随机
		/// </summary>
		private void btnRandom_Click(object sender, EventArgs e)
		{
			btnRandom.NormalImage = res.random_checked;
			btnforAll.NormalImage = res.forall_normal;
			btnaFor.NormalImage = res.afor_normal;
			loopMode = 0;
		}
		/// <summary>
		/// 长度条鼠标按下事件
		/// </summary>
		private void panProgress_MouseDown(object sender, MouseEventArgs e)
		{
			// Seeking works only while playing, and a click past the downloaded part is ignored
			// until the download finishes. The target is Duration / (Width - 2) * X; for example a
			// 240 s song, width 319 and X 158 give about 119.6 s.
			if ((be.PlayState == BassPlayState.Playing) && (be.Handle != 0))
			{
				if (mder.FileLength != 0 && mder.DownloadedSize != mder.FileLength && ((double)e.X / (panProgress.Width - 2)) > ((double)mder.DownloadedSize / mder.FileLength))
				{
					return;
				}
				be.Position = TimeSpan.FromSeconds((PlayingSong.Duration) / (panProgress.Width - 2) * e.X);
				panProgress.Invalidate();
			}
		}
		/// <summary>
		/// 点击歌手名称事件
		/// </summary>
		private void lnkMusicArtist_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Black text marks the box as real input rather than the placeholder before the search
			// runs.
			txtSearch.Text = lnkMusicArtist.Text;
			txtSearch.ForeColor = Color.Black;
			btnSearch_Click(btnSearch, null);
		}
		/// <summary>
		/// 均衡器按钮点击事件
		/// </summary>
		private void btnEQ_Click(object sender, EventArgs e)
		{
			if (eqshw) feq.Close();
			else
			{
				feq.Show();
				feq.WindowState = FormWindowState.Normal;
				eqshw = true;
			}
		}
		/// <summary>
		/// 搜索按钮点击事件
		/// </summary>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Empty text or the placeholder stops the search with a warning, using a task dialog
			// when one is available and a message box otherwise; a valid search opens frmSearch
			// modally.
			if (txtSearch.Text == "" || txtSearch.Text == "输入歌手、专辑、歌曲名称或歌词")
			{
				if (VTaskDialog.CanUseTaskDialog())
					VTaskDialog.ShowTaskDialog("请先输入搜索关键字再进行搜索。", "提示", "无法进行搜索", VTaskDialog.TaskDialogButton.OK, VTaskDialog.TaskDialogIcon.Warning);
				else MessageBox.Show("请先输入搜索关键字再进行搜索。", "无法进行搜索", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			frmSearch fs = new frmSearch(this, txtSearch.Text);
			fs.ShowDialog();
		}
		/// <summary>
		/// 从搜索框失去焦点事件
		/// </summary>
		private void txtSearch_LostFocus(object sender, EventArgs e)
		{
			// An emptied box shows the grey placeholder again.
			if (txtSearch.Text == "")
			{
				txtSearch.Text = "输入歌手、专辑、歌曲名称或歌词";
				txtSearch.ForeColor = Color.Silver;
			}
		}
		/// <summary>
		/// 从搜索框获取焦点事件
		/// </summary>
		private void txtSearch_GotFocus(object sender, EventArgs e)
		{
			// The placeholder is recognised by its text and its silver colour together, so the
			// same words typed in black stay.
			if (txtSearch.Text == "输入歌手、专辑、歌曲名称或歌词" && txtSearch.ForeColor == Color.Silver)
			{
				txtSearch.Text = "";
				txtSearch.ForeColor = Color.Black;
			}
		}
		/// <summary>
		/// 在搜索框按下按键事件
		/// </summary>
		private void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				btnSearch_Click(btnSearch, null);
			}
		}
		/// <summary>
		/// 添加歌曲列表按钮点击事件
		/// </summary>
		private void lnkAddList_Click(object sender, EventArgs e)
		{
			// The row and the MusicList are added at the same index, songs[0].Count. The new row
			// is then selected and opened for editing, and lvwLists_AfterLabelEdit writes the list
			// to disk when the edit ends.
			ListViewItem li = new ListViewItem("新列表");
			li.Tag = new int[2] { 0, songs[0].Count };
			lvwLists.Items.Add(li);
			songs[0].Add(new MusicList("", "新列表"));
			lvwLists.Items[lvwLists.Items.Count - 1].Selected = true;
			lvwLists.Items[lvwLists.Items.Count - 1].BeginEdit();
			if (!expLists.Expanded) expLists.Expanded = true;
		}
		/// <summary>
		/// 歌曲列表编辑完成事件
		/// </summary>
		private void lvwLists_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			int current = lvwLists.Items[e.Item].Index;
			// A cancelled edit gives no label: the list keeps its name and is saved as it is.
			if (e.Label != null) songs[0][current].Name = e.Label;
			SaveList(current);
			lvwLists.Items[e.Item].Selected = true;
		}
		/// <summary>
		/// 歌曲列表选择更改事件
		/// </summary>
		private void ToggleList(object sender, EventArgs e)
		{
			// Shared selection handler for the three list views. The row Tag {type, index} becomes
			// selected, the other views lose their selection, lvwMusics is rebuilt from the list,
			// and the playing marks are redrawn.
			ListView lvw = (ListView)sender;
			if (lvw.SelectedItems.Count == 0) return;
			int[] li = (int[])lvw.SelectedItems[0].Tag;
			selected = li;
			lblMusicCount.Text = "共 " + songs[li[0]][li[1]].Songs.Count.ToString() + " 首歌曲 ";
			lblListName.Text = songs[li[0]][li[1]].Name;
			// Deselecting raises those views' handler too, which returns at once because they then
			// have no selection.
			if (selected[0] != 0 && lvwLists.SelectedItems.Count > 0) lvwLists.SelectedItems[0].Selected = false;
			if (selected[0] != 1 && lvwCharts.SelectedItems.Count > 0) lvwCharts.SelectedItems[0].Selected = false;
			if (selected[0] != 2 && lvwTopiclistings.SelectedItems.Count > 0) lvwTopiclistings.SelectedItems[0].Selected = false;
			lvwMusics.Items.Clear();
			foreach (Song s in songs[li[0]][li[1]].Songs) AddItemToMusic(s);
			chkSelectAll.Checked = false;
			ShowPlayingArrow(true);
			// The rebuilt rows carry no checks, so Delete starts disabled.
			btnDelete.Enabled = lvwMusics.CheckedItems.Count > 0;
		}
		/// <summary>
		/// 歌曲列表双击事件
		/// </summary>
		private void lvwMusics_DoubleClick(object sender, EventArgs e)
		{
			if (lvwMusics.SelectedItems.Count > 0)
			{
				int ct = lvwMusics.SelectedItems[0].Index;
				// The row index is the song's index in the shown list, so the selected triple
				// names the song to play.
				SetPlaying(selected[0], selected[1], ct);
			}
		}
		/// <summary>
		/// 歌曲列表条目被选中事件
		/// </summary>
		private void lvwMusics_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Add-to needs at least one checked row; Delete is also limited to personal lists,
			// where selected[0] is 0.
			btnAddTo.Enabled = lvwMusics.CheckedItems.Count > 0;
			if (selected[0] == 0) btnDelete.Enabled = lvwMusics.CheckedItems.Count > 0;
			else btnDelete.Enabled = false;
		}
		/// <summary>
		/// 歌曲列表鼠标按下事件
		/// </summary>
		private void lvwMusics_MouseDown(object sender, MouseEventArgs e)
		{
			// The click's X position is kept so that mnuMusic_Popup can find the column under a
			// right click.
			lvwMusicClick = e.X;
		}
		/// <summary>
		/// 我的列表展开/缩起事件
		/// </summary>
		private void expLists_ExpandedChanged(object sender, EventArgs e)
		{
			// The three expanders act as an accordion in panel9: opening one moves the headers and
			// collapses the others. With animation on, the headers move 4 pixels per step over 74
			// steps, refreshing panel9 and sleeping 1 ms each time, all on the UI thread.
			if (expLists.Expanded)
			{
				lvwTopiclistings.Visible = false;
				lvwLists.Visible = false;
				lvwCharts.Visible = false;
				if (StandardSetting.ExpanderAnimation)
				{
					for (int i = 0; i < 221; i += 3)
					{
						if (expTopiclistingdir.Top < 266) expTopiclistingdir.Top += 4;
						else expTopiclistingdir.Top = 266;
						if (expChart.Top < 243) expChart.Top += 4;
						else expChart.Top = 243;
						panel9.Refresh();
						Thread.Sleep(1);
					}
				}
				else
				{
					// With this list open, expChart sits at 243 and expTopiclistingdir at 266,
					// below lvwLists.
					expTopiclistingdir.Top = 266;
					expChart.Top = 243;
				}
				lvwLists.Visible = true;
				lvwTopiclistings.Visible = false;
				lvwCharts.Visible = false;
				expTopiclistingdir.Expanded = false;
				expChart.Expanded = false;
			}
		}
		/// <summary>
		/// 音乐榜单展开/关闭事件
		/// </summary>
		private void expChart_ExpandedChanged(object sender, EventArgs e)
		{
			if (expChart.Expanded)
			{
				lvwTopiclistings.Visible = false;
				lvwLists.Visible = false;
				lvwCharts.Visible = false;
				if (StandardSetting.ExpanderAnimation)
				{
					for (int i = 0; i < 221; i += 3)
					{
						if (expTopiclistingdir.Top < 266) expTopiclistingdir.Top += 4;
						else expTopiclistingdir.Top = 266;
						if (expChart.Top > 23) expChart.Top -= 4;
						else expChart.Top = 23;
						panel9.Refresh();
						Thread.Sleep(1);
					}
				}
				else
				{
					// With charts open, expChart moves up to 23 under the first header, and the
					// topic header is parked at the bottom.
					expChart.Top = 23;
					expTopiclistingdir.Top = 266;
				}
				expLists.Expanded = false;
				expTopiclistingdir.Expanded = false;
				expTopiclistingdir.Invalidate();
				lvwLists.Visible = false;
				lvwTopiclistings.Visible = false;
				lvwCharts.Visible = true;
			}
		}
		/// <summary>
		/// 专题列表展开/收起事件
		/// </summary>
		private void expTopiclistingdir_ExpandedChanged(object sender, EventArgs e)
		{
			if (expTopiclistingdir.Expanded)
			{
				lvwTopiclistings.Visible = false;
				lvwLists.Visible = false;
				lvwCharts.Visible = false;
				if (StandardSetting.ExpanderAnimation)
				{
					for (int i = 0; i < 221; i += 3)
					{
						if (expTopiclistingdir.Top > 46) expTopiclistingdir.Top -= 4;
						else expTopiclistingdir.Top = 46;
						if (expChart.Top > 23) expChart.Top -= 4;
						else expChart.Top = 23;
						panel9.Refresh();
						Thread.Sleep(1);
					}
				}
				else
				{
					// With topics open, both headers move up, to 23 and 46, leaving
					// lvwTopiclistings the space below.
					expTopiclistingdir.Top = 46;
					expChart.Top = 23;
				}
				expChart.Expanded = false;
				expLists.Expanded = false;
				lvwTopiclistings.Visible = true;
				lvwLists.Visible = false;
				lvwCharts.Visible = false;
			}
		}
		/// <summary>
		/// 全选事件
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			// Each change of a check raises lvwMusics_ItemChecked, which updates the buttons.
			for (int i = 0; i < lvwMusics.Items.Count; i++) lvwMusics.Items[i].Checked = chkSelectAll.Checked;
		}
		/// <summary>
		/// 添加歌曲到点击事件
		/// </summary>
		private void btnAddTo_Click(object sender, EventArgs e)
		{
			// A new menu of the personal lists is built on each click; each item's Tag is the
			// list's row, whose Index picks the target in songs[0].
			ContextMenu ctm = new ContextMenu();
			for (int i = 0; i < lvwLists.Items.Count; i++)
			{
				MenuItem mi = new MenuItem(lvwLists.Items[i].Text);
				mi.Tag = lvwLists.Items[i];
				mi.Click += new EventHandler(AddToListFromMenu);
				ctm.MenuItems.Add(mi);
			}
			ctm.Show(btnAddTo, new Point(0, btnAddTo.Height));
		}
		/// <summary>
		/// 从菜单添加歌曲到列表点击事件
		/// </summary>
		private void AddToListFromMenu(object sender, EventArgs e)
		{
			// Checked rows are mapped to songs by row index and appended to the chosen personal
			// list, which is saved at once; duplicates are not filtered out.
			ListViewItem li = (ListViewItem)((MenuItem)sender).Tag;
			List<Song> ss = new List<Song>();
			for (int i = 0; i < lvwMusics.CheckedItems.Count; i++)
				ss.Add(songs[selected[0]][selected[1]][lvwMusics.CheckedItems[i].Index]);
			songs[0][li.Index].Songs.AddRange(ss.ToArray());
			SaveList(li.Index);
			ShowMsg("列表内操作成功");
		}
		/// <summary>
		/// 删除歌曲点击事件
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			List<int> indices = new List<int>();
			// The checked indices are copied before DeleteMusic removes rows, and the buttons are
			// refreshed afterwards by calling the ItemChecked handler directly.
			foreach (int i in lvwMusics.CheckedIndices) indices.Add(i);
			DeleteMusic(indices.ToArray());
			lvwMusics_ItemChecked(lvwMusics, null);
		}
		/// <summary>
		/// 选项点击事件
		/// </summary>
		private void btnConfig_Click(object sender, EventArgs e)
		{
			frmConfig fc = new frmConfig(this);
			// An int sender opens frmConfig on that tab, as mnuDesktopLyricConfig_Click does with
			// 1; any other sender, including the string from mnuConfig_Click, keeps the default
			// tab.
			if (sender is int) fc.tabControl1.SelectedIndex = (int)sender;
			fc.Show();
		}
		/// <summary>
		/// 显示下载器
		/// </summary>
		private void btnDownloader_Click(object sender, EventArgs e)
		{
			fder.Show();
			fder.WindowState = FormWindowState.Normal;
		}
		/// <summary>
		/// 显示歌曲长度（到秒）
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			label1.Text = double2Time(be.Position.TotalSeconds);
			if (label1.Text == "") label1.Text = "00:00";
		}
		/// <summary>
		/// 展示当前歌词
		/// </summary>
		private void timer2_Tick(object sender, EventArgs e)
		{
			// The bar is repainted on every tick; the lyric progress follows the engine only once
			// be_Tick has loaded the file.
			panProgress.Invalidate();
			if (!be.IsTimerEnabled)
			{
				lyricShow1.CurrentProgress = be.Position.TotalSeconds;
				lyricShow1.RefreshDesktopLyric();
			}
		}
		/// <summary>
		/// 标题栏滚动
		/// </summary>
		private void timer3_Tick(object sender, EventArgs e)
		{
			if (StandardSetting.Subtitle)
			{
				// Each tick, every 200 ms, moves the first character of the title to the end, so
				// 'ABC ' becomes 'BC A'. When Subtitle is turned off, the plain title is restored
				// and the timer stops.
				string pre = this.Text.Substring(1);
				string att = this.Text.Substring(0, 1);
				this.Text = pre + att;
			}
			else
			{
				this.Text = PlayingSong.Name + " - 谷歌音乐盒 ";
				timer3.Enabled = false;
			}
		}
		/// <summary>
		/// Handles three cases: the first load, once a tenth of a new download has arrived; the
		/// loading progress in the lyric area while less than that has arrived; and, after an early
		/// end recorded by be_PlayStateChanged, a reload once another tenth has arrived or the
		/// download is done, with a seek back to lastplay.
		/// </summary>
		private void be_Tick(object sender, EventArgs e)
		{
			try
			{
				// With FileLength 0 the double division gives NaN or infinity rather than
				// throwing; the trailing FileLength != 0 test keeps that case from loading the
				// file.
				if (lastDownload == 0 && lastplay == 0 && be.FileName != GetCachePath(PlayingSong) && ((double)mder.DownloadedSize) / mder.FileLength >= 0.1 && mder.FileLength != 0)
				{
					be.Load(GetCachePath(PlayingSong), PlayingSong.ToString());
					be.Play();
					ShowTextOnLyricShow(PlayingSong.ToString());
					ShowMsg("");
					be.IsTimerEnabled = false;
					lyricShow1.EnabledShowText = !PlayingSong.HasFullLyrics;
				}
				else if (((double)mder.DownloadedSize) / mder.FileLength <= 0.1)
				{
					// The number shown is the ratio times 1000, rounded, so it reaches 100 just as
					// playback can start; for example 4.2% downloaded shows 42.
					string m = PlayingSong.ToString() + "(" + Math.Round(((double)mder.DownloadedSize) / mder.FileLength * 1000) + "%)";
					ShowTextOnLyricShow(m);
				}
				else if (lastplay != 0 && lastDownload != 0 && be.Handle != 0)
				{
					// For example, with a 5,000,000-byte file and lastDownload at 1,200,000, the
					// reload waits until 1,700,000 bytes have arrived.
					if (((double)(mder.DownloadedSize - lastDownload) / mder.FileLength) >= 0.1 || mder.IsDownloadCompleted)
					{
						be.Load(be.FileName, PlayingSong.ToString());
						be.Play();
						be.Position = TimeSpan.FromSeconds(lastplay);
						be.IsTimerEnabled = false;
						lastplay = 0;
						lastDownload = 0;
					}
				}
				panProgress.Invalidate();
			}
			catch { }
		}
		private void timer5_Tick(object sender, EventArgs e)
		{
			// Hides the tip and stops the timer, so each message shows once.
			panel3.Visible = false;
			timer5.Enabled = false;
		}
		private Song[] GetCurrentSelectedSongs()
		{
			List<Song> so = new List<Song>();
			// Selected rows are mapped to songs by row index, in the order of the selection.
			for (int i = 0; i < lvwMusics.SelectedItems.Count; i++) so.Add(songs[selected[0]][selected[1]][lvwMusics.SelectedItems[i].Index]);
			return so.ToArray();
		}
		/// <summary>
		/// 查看歌词
		/// </summary>
		private void ViewLyrics(Song[] ss)
		{
			// Songs without full lyrics are skipped. For each of the others, stream data is
			// fetched on the calling thread, and the downloaded lyric is parsed as UTF-8 and shown
			// in its own frmLyrics window.
			foreach (Song s in ss)
			{
				if (!s.HasFullLyrics) continue;
				SongStreaming w = new SongStreaming(s.Id);
				w.GetSongStreamingData();
				Lyric l = new Lyric();
				l.GetLyric(w.DownloadLyrics(), Encoding.UTF8);
				frmLyrics flr = new frmLyrics(l);
				flr.Show();
			}
		}
		/// <summary>
		/// 查看彩铃
		/// </summary>
		private void ViewRingtone(Song[] ss)
		{
			foreach (Song s in ss)
			{
				// Only absolute http or https links are opened; empty links, relative links and
				// other schemes are skipped.
				if (s.RingtoneUrl == null || s.RingtoneUrl.Trim() == "") continue;
				Uri uri;
				if (!Uri.TryCreate(s.RingtoneUrl.Trim(), UriKind.Absolute, out uri)) continue;
				if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) continue;
				Helper.OpenWithShell(uri.AbsoluteUri);
			}
		}
		/// <summary>
		/// 下载歌曲
		/// </summary>
		private void btnDownload_Click(object sender, EventArgs e)
		{
			// The toolbar buttons act on the playing song and the menu items on the selected rows;
			// both go through AddTask, ViewLyrics or ViewRingtone.
			if (PlayingSong != null) AddTask(new Song[] { PlayingSong });
		}
		/// <summary>
		/// 下载歌曲
		/// </summary>
		private void mnuMusicDownload_Click(object sender, EventArgs e)
		{
			if (lvwMusics.SelectedItems.Count > 0) AddTask(GetCurrentSelectedSongs());
		}
		/// <summary>
		/// 查看歌词
		/// </summary>
		private void btnLyrics_Click(object sender, EventArgs e)
		{
			if (PlayingSong != null) ViewLyrics(new Song[] { PlayingSong });
		}
		/// <summary>
		/// 查看歌词
		/// </summary>
		private void mnuMusicLyrics_Click(object sender, EventArgs e)
		{
			if (lvwMusics.SelectedItems.Count > 0) ViewLyrics(GetCurrentSelectedSongs());
		}
		/// <summary>
		/// 查看彩铃
		/// </summary>
		private void btnRing_Click(object sender, EventArgs e)
		{
			if (PlayingSong != null) ViewRingtone(new Song[] { PlayingSong });
		}
		/// <summary>
		/// 查看彩铃
		/// </summary>
		private void mnuMusicRing_Click(object sender, EventArgs e)
		{
			if (lvwMusics.SelectedItems.Count > 0) ViewRingtone(GetCurrentSelectedSongs());
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuDefaultSkin_Popup(object sender, EventArgs e)
		{
			// A preset is checked when all four desktop-lyric colours match its entry in
			// lyricShow1.defaults; continue skips the uncheck below.
			for (int i = 0; i < 3; i++)
			{
				Color[] defc = lyricShow1.defaults[i];
				if (Helper.EqualsColor(LyricShowSetting.DTextColor, defc[0]))
				{
					if (Helper.EqualsColor(LyricShowSetting.DTextColor1, defc[1]))
					{
						if (Helper.EqualsColor(LyricShowSetting.DHTextColor, defc[2]))
						{
							if (Helper.EqualsColor(LyricShowSetting.DHTextColor1, defc[3]))
							{
								mnuDefaultSkin.MenuItems[i].Checked = true;
								continue;
							}
						}
					}
				}
				mnuDefaultSkin.MenuItems[i].Checked = false;
			}
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuNotify_Popup(object sender, EventArgs e)
		{
			// The item offers "show" when the main window is hidden, or when the mini window is in
			// use but hidden; its click runs the same toggle as a tray double click.
			if (hid || (mshw && mhid)) mnuMainVisible.Text = "显示主窗口(&V)";
			else mnuMainVisible.Text = "隐藏主窗口(&V)";
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuList_Popup(object sender, EventArgs e)
		{
			// Move up and move to top are disabled when the first list is selected; move down and
			// move to end are disabled when the last one is.
			mnuListDelete.Enabled = lvwLists.SelectedItems.Count > 0;
			mnuListRename.Enabled = lvwLists.SelectedItems.Count > 0;
			mnuMoveInList.Enabled = lvwLists.SelectedItems.Count > 0;
			if (lvwLists.SelectedItems.Count == 0) return;
			mnuLMoveDown.Enabled = true;
			mnuLMoveToEnd.Enabled = true;
			mnuLMoveToTop.Enabled = true;
			mnuLMoveUp.Enabled = true;
			for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				if (lvwLists.SelectedIndices[i] == 0)
				{
					mnuLMoveUp.Enabled = false;
					mnuLMoveToTop.Enabled = false;
					break;
				}
			for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				if (lvwLists.SelectedIndices[i] == lvwLists.Items.Count - 1)
				{
					mnuLMoveDown.Enabled = false;
					mnuLMoveToEnd.Enabled = false;
					break;
				}
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuDLyricTransparent_Popup(object sender, EventArgs e)
		{
			// An item is checked when its text without '&' and '%' equals DOpacity * 100 as text;
			// for example '&50%' matches 0.5.
			for (int i = 0; i < mnuDLyricTransparent.MenuItems.Count; i++)
				mnuDLyricTransparent.MenuItems[i].Checked = mnuDLyricTransparent.MenuItems[i].Text.Replace("&", "").Replace("%", "") == (LyricShowSetting.DOpacity * 100).ToString();
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuMusic_Popup(object sender, EventArgs e)
		{
			// The add-to submenu is rebuilt on every popup, so it always lists the current
			// personal lists.
			mnuMusicAddTo.MenuItems.Clear();
			for (int i = 0; i < lvwLists.Items.Count; i++)
			{
				MenuItem mi = new MenuItem(lvwLists.Items[i].Text);
				mi.Tag = lvwLists.Items[i];
				mi.Click += new EventHandler(AddSelectedToListFromMenu);
				mnuMusicAddTo.MenuItems.Add(mi);
			}
			if (lvwMusics.SelectedItems.Count == 1)
			{
				ListViewItem.ListViewSubItem sub = lvwMusics.SelectedItems[0].GetSubItemAt(lvwMusicClick, lvwMusics.SelectedItems[0].Position.Y);
				// The search item is offered for the cell under the last click, unless its third
				// character is ':', as in a duration like '03:45'.
				if (sub.Text.Length <= 2 || sub.Text[2] != ':')
				{
					mnuSearchMusic.Visible = true;
					mnuSearchMusic.Text = "搜索“" + sub.Text + "”(&S)...";
					mnuSearchMusic.Tag = sub.Text;
				}
				else mnuSearchMusic.Visible = false;
			}
			else mnuSearchMusic.Visible = false;
			// Delete and sort apply only to personal lists; the download item follows the first
			// selected song's CanBeDownloaded.
			mnuMusicDelete.Visible = selected[0] == 0;
			mnuSort.Visible = selected[0] == 0;
			if (lvwMusics.SelectedItems.Count > 0)
			{
				if (songs[selected[0]][selected[1]][lvwMusics.SelectedItems[0].Index].CanBeDownloaded)
					mnuMusicDownload.Visible = true;
				else mnuMusicDownload.Visible = false;
			}
		}
		/// <summary>
		/// 从菜单添加选中歌曲到列表
		/// </summary>
		private void AddSelectedToListFromMenu(object sender, EventArgs e)
		{
			// Same as AddToListFromMenu, but with the selected rows instead of the checked ones.
			ListViewItem li = (ListViewItem)((MenuItem)sender).Tag;
			List<Song> ss = new List<Song>();
			for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				ss.Add(songs[selected[0]][selected[1]][lvwMusics.SelectedItems[i].Index]);
			songs[0][li.Index].Songs.AddRange(ss.ToArray());
			SaveList(li.Index);
			ShowMsg("列表内操作成功");
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuDesktopLyric_Popup(object sender, EventArgs e)
		{
			// The menu texts reflect the current lock and visibility of the desktop lyric.
			mnuKalaOK.Checked = LyricShowSetting.DKalaOK;
			if (lyricShow1.fdl.trans) mnuLockDesktopLyric.Text = "解锁桌面歌词(&L)";
			else mnuLockDesktopLyric.Text = "锁定桌面歌词(&L)";
			if (lyricShow1.hid) mnuShowOrHideDesktopLyric.Text = "显示桌面歌词(&S)";
			else mnuShowOrHideDesktopLyric.Text = "隐藏桌面歌词(&S)";
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuVolumeControl_Popup(object sender, EventArgs e)
		{
			// Increase is disabled at 1 and decrease at 0, and both are disabled while muted.
			mnuVolumeAdd.Enabled = be.Volume != 1 && !be.Mute;
			mnuVolumeDecrease.Enabled = be.Volume != 0 && !be.Mute;
			mnuMute.Checked = be.Mute;
		}
		/// <summary>
		/// 菜单弹出事件
		/// </summary>
		private void mnuPlayMode_Popup(object sender, EventArgs e)
		{
			for (int i = 0; i < 3; i++) mnuPlayMode.MenuItems[i].Checked = false;
			// loopMode indexes the mode items directly, since their order matches 0 random, 1 list
			// loop, 2 single repeat.
			mnuPlayMode.MenuItems[loopMode].Checked = true;
		}
		/// <summary>
		/// 从文件中导入歌曲列表
		/// </summary>
		private void mnuListInput_Click(object sender, EventArgs e)
		{
			// Nothing happens unless a list row is selected. The imported file becomes a new list
			// at the end and is saved at once under its new index.
			if (lvwLists.SelectedItems.Count == 0) return;
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "列表文件(*.xml)|*.xml";
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				MusicList pl = new MusicList();
				pl.Load(ofd.FileName);
				ListViewItem item = new ListViewItem(pl.Name);
				item.Tag = new int[2] { 0, songs[0].Count };
				lvwLists.Items.Add(item);
				songs[0].Add(pl);
				SaveList(songs[0].Count - 1);
			}
			ofd.Dispose();
		}
		/// <summary>
		/// 导出歌曲列表
		/// </summary>
		private void mnuListOutput_Click(object sender, EventArgs e)
		{
			if (lvwLists.SelectedItems.Count == 0) return;
			SaveFileDialog ofd = new SaveFileDialog();
			ofd.Filter = "列表文件(*.xml)|*.xml";
			ofd.FileName = lvwLists.SelectedItems[0].Text;
			// The chosen list is written to the user's file name, which defaults to the list's
			// name.
			if (ofd.ShowDialog() == DialogResult.OK) songs[0][lvwLists.SelectedItems[0].Index].Save(ofd.FileName);
			ofd.Dispose();
		}
		/// <summary>
		/// 重命名歌曲列表
		/// </summary>
		private void mnuListRename_Click(object sender, EventArgs e)
		{
			if (lvwLists.SelectedItems.Count > 0) lvwLists.SelectedItems[0].BeginEdit();
		}
		/// <summary>
		/// 删除歌曲列表
		/// </summary>
		private void mnuListDelete_Click(object sender, EventArgs e)
		{
			if (lvwLists.SelectedItems.Count == 0) return;
			// At least one personal list always remains: deleting the last list is refused.
			if (lvwLists.Items.Count <= 1) return;
			bool h;
			if (VTaskDialog.CanUseTaskDialog())
				h = VTaskDialog.ShowTaskDialog("您确定要删除该列表吗？该操作将无法撤销。", "提示", "确认删除", VTaskDialog.TaskDialogButton.Yes | VTaskDialog.TaskDialogButton.No, VTaskDialog.TaskDialogIcon.Warning) == VTaskDialog.TaskDialogResult.Yes;
			else h = MessageBox.Show("您确定要删除该列表吗？该操作将无法撤销。", "确认删除", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
			if (h)
			{
				// Deleting the playing list stops playback and clears the display.
				if (playing[0] == 0 && playing[1] == lvwLists.SelectedItems[0].Index)
				{
					playing[1] = -1;
					be.Stop();
					EraserInfos();
				}
				if (playing[0] == 0 && playing[1] == 0 && songs[0][0].Songs.Count > playing[2]) playing[2] = 0;
				// A playing list below the deleted one moves up.
				if (playing[0] == 0 && playing[1] > lvwLists.SelectedItems[0].Index) playing[1]--;
				songs[0].RemoveAt(lvwLists.SelectedItems[0].Index);
				lvwLists.SelectedItems[0].Remove();
				// The rows get their new {0, index} tags, the first list is selected afterwards
				// and the files are renumbered by SaveAllLists.
				for (int k = 0; k < lvwLists.Items.Count; k++) lvwLists.Items[k].Tag = new int[2] { 0, k };
				lvwLists.Items[0].Selected = true;
				SaveAllLists();
			}
		}
		/// <summary>
		/// 快退
		/// </summary>
		private void mnuFR5_Click(object sender, EventArgs e)
		{
			// be.Position moves 5 s back; mnuFF5_Click moves it 5 s forward the same way.
			be.Position = TimeSpan.FromSeconds(be.Position.TotalSeconds - 5);
		}
		/// <summary>
		/// 快进
		/// </summary>
		private void mnuFF5_Click(object sender, EventArgs e)
		{
			be.Position = TimeSpan.FromSeconds(be.Position.TotalSeconds + 5);
		}
		/// <summary>
		/// 增大音量
		/// </summary>
		private void mnuVolumeAdd_Click(object sender, EventArgs e)
		{
			// One step is 0.05, a twentieth of the slider's 0 to 1 range.
			tVolume.Value += 0.05;
			RefreshMuteState();
		}
		/// <summary>
		/// 减小音量
		/// </summary>
		private void mnuVolumeDecrease_Click(object sender, EventArgs e)
		{
			tVolume.Value -= 0.05;
			RefreshMuteState();
		}
		/// <summary>
		/// 退出
		/// </summary>
		private void mnuExit_Click(object sender, EventArgs e)
		{
			// closefmenu makes frmMain_FormClosing skip the close-or-hide question and really
			// close.
			closefmenu = true;
			Close();
		}
		/// <summary>
		/// 蓝色天空
		/// </summary>
		private void mnuDefaultSkin1_Click(object sender, EventArgs e)
		{
			// Indices 0 to 2 match the preset order that mnuDefaultSkin_Popup checks against.
			lyricShow1.SetDefault(0);
		}
		/// <summary>
		/// 深秋物语
		/// </summary>
		private void mnuDefaultSkin2_Click(object sender, EventArgs e)
		{
			lyricShow1.SetDefault(1);
		}
		/// <summary>
		/// 桃花盛开
		/// </summary>
		private void mnuDefaultSkin3_Click(object sender, EventArgs e)
		{
			lyricShow1.SetDefault(2);
		}
		/// <summary>
		/// 配置桌面歌词按钮点击事件
		/// </summary>
		private void mnuDesktopLyricConfig_Click(object sender, EventArgs e)
		{
			btnConfig_Click(1, null);
		}
		/// <summary>
		/// 锁定桌面歌词按钮点击事件
		/// </summary>
		private void mnuLockDesktopLyric_Click(object sender, EventArgs e)
		{
			// The 5-second balloon appears only when Penetrate returns true.
			if (lyricShow1.Penetrate()) nfyMain.ShowBalloonTip(5000, "提示", "您可以右键单击托盘图标并在菜单中解锁桌面歌词。", ToolTipIcon.Info);
		}
		/// <summary>
		/// （隐藏或）显示桌面歌词按钮点击事件
		/// </summary>
		private void mnuShowOrHideDesktopLyric_Click(object sender, EventArgs e)
		{
			lyricShow1.OpenOrCloseDesktopLyric();
		}
		/// <summary>
		/// 帮助按钮点击事件
		/// </summary>
		private void mnuHelp_Click(object sender, EventArgs e)
		{
			Helper.OpenWithShell("http://musicplayer.example/features.html");
		}
		/// <summary>
		/// 关于按钮点击事件
		/// </summary>
		private void mnuAbout_Click(object sender, EventArgs e)
		{
			frmAbout fa = new frmAbout();
			fa.Show();
		}
		/// <summary>
		/// 意见反馈按钮点击事件
		/// </summary>
		private void mnuFeedback_Click(object sender, EventArgs e)
		{
			Helper.OpenWithShell("http://musicplayer.example/feedback.html");
		}
		/// <summary>
		/// 快速设置桌面歌词不透明度
		/// </summary>
		private void QuickSetDLTransparent(object sender, EventArgs e)
		{
			// The opacity is read from the item's text: '&70%' becomes '70' and then 0.7. The
			// skin, the cache and the desktop lyric are then refreshed so it takes effect at once.
			LyricShowSetting.DOpacity = double.Parse(((MenuItem)sender).Text.Replace("&", "").Replace("%", "")) / 100.0;
			lyricShow1.UpdateSkin();
			lyricShow1.fdl.ClearCache();
			lyricShow1.RefreshDesktopLyric();
		}
		/// <summary>
		/// KalaOK按钮点击事件
		/// </summary>
		private void mnuKalaOK_Click(object sender, EventArgs e)
		{
			// Checked still holds the state from the last popup, so negating it toggles the
			// setting.
			LyricShowSetting.DKalaOK = !mnuKalaOK.Checked;
		}
		/// <summary>
		/// 系统设置按钮菜单点击事件
		/// </summary>
		private void mnuConfig_Click(object sender, EventArgs e)
		{
			btnConfig_Click("center", e);
		}
		/// <summary>
		/// 搜索某歌曲点击事件
		/// </summary>
		private void mnuSearchMusic_Click(object sender, EventArgs e)
		{
			// The search text comes from the Tag that mnuMusic_Popup stored for the clicked cell.
			txtSearch.Text = ((MenuItem)sender).Tag.ToString();
			btnSearch_Click(btnSearch, null);
		}
		/// <summary>
		/// 删除歌曲点击事件
		/// </summary>
		private void mnuMusicDelete_Click(object sender, EventArgs e)
		{
			List<int> indices = new List<int>();
			// The selected indices are copied before DeleteMusic removes rows.
			foreach (int i in lvwMusics.SelectedIndices) indices.Add(i);
			DeleteMusic(indices.ToArray());
			lvwMusics_ItemChecked(lvwMusics, null);
		}
		/// <summary>
		/// 删除音乐列表里的歌曲
		/// </summary>
		private void DeleteMusic(int[] indexes)
		{
			// Indexes are expected in ascending order. Each earlier removal shifts the later rows
			// up by one, so the i-th index is reduced by i; for example {2, 5, 7} removes rows 2,
			// 4 and 5 of the shrinking list.
			for (int i = 0; i < indexes.Length; i++)
			{
				int index = indexes[i] - i;
				// In the playing list, a playing index after the removed row moves down by one;
				// removing the playing row stops the download, closes the file and clears the
				// display.
				if (playing[0] == 0 && playing[1] == selected[1])
				{
					if (playing[2] > index) playing[2]--;
					else if (playing[2] == index)
					{
						mder.Stop();
						be.CloseFile();
						EraserInfos();
					}
				}
				songs[0][selected[1]].Songs.RemoveAt(index);
				lvwMusics.Items.RemoveAt(index);
			}
			SaveList(selected[1]);
			ShowPlayingArrow(true);
			ShowMsg("列表内操作成功");
		}
		/// <summary>
		/// 移至顶部点击事件
		/// </summary>
		private void mnuMoveToTop_Click(object sender, EventArgs e)
		{
			// Each selected row moves up by c, the first selected index, so their gaps are kept;
			// for example selected {3, 5} go to 0 and 2. playing[2] grows by the selection size
			// when a selected row is at or after it, and takes the row's position in the selection
			// when the playing row itself is selected.
			if (lvwMusics.SelectedItems.Count == 0) return;
			bool shiftPlaying = false;
			int playingMovedTo = -1;
			if (playing[1] == selected[1])
				for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				{
					if (lvwMusics.SelectedItems[i].Index >= playing[2]) shiftPlaying = true;
					if (lvwMusics.SelectedItems[i].Index == playing[2]) playingMovedTo = i;
				}
			lvwMusics.BeginUpdate();
			int c = lvwMusics.SelectedItems[0].Index;
			if (shiftPlaying) playing[2] += lvwMusics.SelectedItems.Count;
			if (playingMovedTo != -1) playing[2] = playingMovedTo;
			if (lvwMusics.SelectedItems[0].Index > 0)
			{
				for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				{
					ListViewItem clo = lvwMusics.SelectedItems[i];
					int idx = lvwMusics.SelectedItems[i].Index;
					lvwMusics.Items.RemoveAt(idx);
					lvwMusics.Items.Insert(idx - c, clo);
					Song bak = songs[0][selected[1]][idx];
					songs[0][selected[1]].Songs.RemoveAt(idx);
					songs[0][selected[1]].Songs.Insert(idx - c, bak);
				}
				SaveList(selected[1]);
			}
			lvwMusics.EndUpdate();
			if (lvwMusics.Items.Count > 0 && lvwMusics.SelectedItems.Count > 0)
			{
				lvwMusics.Focus();
				lvwMusics.SelectedItems[0].Focused = true;
				lvwMusics.SelectedItems[0].EnsureVisible();
			}
		}
		/// <summary>
		/// 上移点击事件
		/// </summary>
		private void mnuMoveUp_Click(object sender, EventArgs e)
		{
			// Each selected row swaps with the row above, top row first, so a block moves up by
			// one; nothing moves when the first selected row is already at 0. playing[2] grows by
			// one when a selected row is on it or just below it, and becomes its index minus one
			// when it is selected itself.
			if (lvwMusics.SelectedItems.Count == 0) return;
			bool shiftPlaying = false;
			int selectedPlaying = -1;
			if (playing[1] == selected[1])
				for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				{
					if (lvwMusics.SelectedItems[i].Index - playing[2] <= 1 && lvwMusics.SelectedItems[i].Index - playing[2] >= 0) shiftPlaying = true;
					if (lvwMusics.SelectedItems[i].Index == playing[2]) selectedPlaying = lvwMusics.SelectedItems[i].Index;
				}
			if (shiftPlaying) playing[2] += 1;
			if (selectedPlaying != -1) playing[2] = selectedPlaying - 1;
			lvwMusics.BeginUpdate();
			if (lvwMusics.SelectedItems[0].Index > 0)
			{
				for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				{
					ListViewItem clo = lvwMusics.SelectedItems[i];
					int idx = lvwMusics.SelectedItems[i].Index;
					lvwMusics.Items.RemoveAt(idx);
					lvwMusics.Items.Insert(idx - 1, clo);
					Song bak = songs[0][selected[1]].Songs[idx];
					songs[0][selected[1]].Songs.RemoveAt(idx);
					songs[0][selected[1]].Songs.Insert(idx - 1, bak);
					SaveList(selected[1]);
				}
			}
			lvwMusics.EndUpdate();
			if (lvwMusics.Items.Count > 0 && lvwMusics.SelectedItems.Count > 0)
			{
				lvwMusics.Focus();
				lvwMusics.SelectedItems[0].Focused = true;
				lvwMusics.SelectedItems[0].EnsureVisible();
			}
		}
		/// <summary>
		/// 下移点击事件
		/// </summary>
		private void mnuMoveDown_Click(object sender, EventArgs e)
		{
			// Mirror of mnuMoveUp_Click: the rows swap with the row below, bottom row first, and
			// nothing moves when the last selected row is already at the end.
			if (lvwMusics.SelectedItems.Count == 0) return;
			bool shiftPlaying = false;
			int selectedPlaying = -1;
			if (playing[1] == selected[1])
				for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				{
					if (lvwMusics.SelectedItems[i].Index - playing[2] >= -1 && lvwMusics.SelectedItems[i].Index - playing[2] <= 0) shiftPlaying = true;
					if (lvwMusics.SelectedItems[i].Index == playing[2]) selectedPlaying = lvwMusics.SelectedItems[i].Index;
				}
			if (shiftPlaying) playing[2] -= 1;
			if (selectedPlaying != -1) playing[2] = selectedPlaying + 1;
			lvwMusics.BeginUpdate();
			int c = lvwMusics.SelectedItems[lvwMusics.SelectedItems.Count - 1].Index;
			if (c < lvwMusics.Items.Count - 1)
			{
				for (int i = lvwMusics.SelectedItems.Count - 1; i >= 0; i--)
				{
					ListViewItem clo = lvwMusics.SelectedItems[i];
					int idx = lvwMusics.SelectedItems[i].Index;
					lvwMusics.Items.RemoveAt(idx);
					lvwMusics.Items.Insert(idx + 1, clo);
					Song bak = songs[0][selected[1]].Songs[idx];
					songs[0][selected[1]].Songs.RemoveAt(idx);
					songs[0][selected[1]].Songs.Insert(idx + 1, bak);
					SaveList(selected[1]);
				}
			}
			lvwMusics.EndUpdate();
			if (lvwMusics.Items.Count > 0 && lvwMusics.SelectedItems.Count > 0)
			{
				lvwMusics.Focus();
				lvwMusics.SelectedItems[lvwMusics.SelectedItems.Count - 1].Focused = true;
				lvwMusics.SelectedItems[lvwMusics.SelectedItems.Count - 1].EnsureVisible();
			}
		}
		/// <summary>
		/// 移至底部点击事件
		/// </summary>
		private void mnuMoveToEnd_Click(object sender, EventArgs e)
		{
			if (lvwMusics.SelectedItems.Count == 0) return;
			bool shiftPlaying = false;
			int playingMovedTo = -1;
			if (playing[1] == selected[1])
			for (int i = 0; i < lvwMusics.SelectedItems.Count; i++)
				{
					if (lvwMusics.SelectedItems[i].Index <= playing[2]) shiftPlaying = true;
					if (lvwMusics.SelectedItems[i].Index == playing[2]) playingMovedTo = lvwMusics.Items.Count - 1 - i;
				}
			lvwMusics.BeginUpdate();
			int c = lvwMusics.SelectedItems[lvwMusics.SelectedItems.Count - 1].Index;
			// Selected rows at or above the playing row move below it, so playing[2] drops by the
			// selection size. A selected playing row instead takes its new place from playingMovedTo.
			if (shiftPlaying) playing[2] -= lvwMusics.SelectedItems.Count;
			if (playingMovedTo != -1) playing[2] = playingMovedTo;
			if (c < lvwMusics.Items.Count - 1)
			{
				for (int i = lvwMusics.SelectedItems.Count - 1; i >= 0; i--)
				{
					ListViewItem clo = lvwMusics.SelectedItems[i];
					int idx = lvwMusics.SelectedItems[i].Index;
					lvwMusics.Items.RemoveAt(idx);
					// The view inserts after RemoveAt, when Count is one smaller, while the song
					// list reads Count after the row is back, hence the extra -1; with 10 rows and
					// selected {2, 4}, row 4 goes to 9 and row 2 to 7.
					lvwMusics.Items.Insert(idx + lvwMusics.Items.Count - c, clo);
					Song bak = songs[0][selected[1]].Songs[idx];
					songs[0][selected[1]].Songs.RemoveAt(idx);
					songs[0][selected[1]].Songs.Insert(idx + lvwMusics.Items.Count - c - 1, bak);
					SaveList(selected[1]);
				}
			}
			lvwMusics.EndUpdate();
			if (lvwMusics.Items.Count > 0 && lvwMusics.SelectedItems.Count > 0)
			{
				lvwMusics.Focus();
				lvwMusics.SelectedItems[lvwMusics.SelectedItems.Count - 1].Focused = true;
				lvwMusics.SelectedItems[lvwMusics.SelectedItems.Count - 1].EnsureVisible();
			}
		}
		/// <summary>
		/// 歌曲列表移至顶部点击事件
		/// </summary>
		private void mnuLMoveToTop_Click(object sender, EventArgs e)
		{
			// playing[1] follows the moved list to its new place, and a playing list above it
			// moves down by one.
			if (lvwLists.SelectedItems.Count == 0) return;
			for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				if (lvwLists.SelectedIndices[i] == 0) return;
			lvwLists.BeginUpdate();
			int c = lvwLists.SelectedItems[0].Index;
			if (lvwLists.SelectedItems[0].Index > 0)
			{
				for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				{
					ListViewItem clo = lvwLists.SelectedItems[i];
					int idx = lvwLists.SelectedItems[i].Index;
					if (playing[0] == 0)
						if (idx == playing[1]) playing[1] = idx - c;
						else if (idx > playing[1]) playing[1]++;
					lvwLists.Items.RemoveAt(idx);
					lvwLists.Items.Insert(idx - c, clo);
					// Every row between the two places moved, so all rows get fresh {0, index}
					// tags, because ToggleList reads the list position from Tag. lvwLists is
					// single-select, so the loop runs once.
					for (int k = 0; k < lvwLists.Items.Count; k++) lvwLists.Items[k].Tag = new int[2] { 0, k };
					MusicList bak = songs[0][idx];
					songs[0].RemoveAt(idx);
					songs[0].Insert(idx - c, bak);
				}
			}
			lvwLists.EndUpdate();
			if (lvwLists.Items.Count > 0 && lvwLists.SelectedItems.Count > 0)
			{
				lvwLists.Focus();
				lvwLists.SelectedItems[0].Focused = true;
				lvwLists.SelectedItems[0].EnsureVisible();
			}
			// The files are rewritten in the new order, and ToggleList reloads the moved list and
			// takes selected from its new Tag.
			SaveAllLists();
			ToggleList(lvwLists, null);
		}
		/// <summary>
		/// 歌曲列表上移点击事件
		/// </summary>
		private void mnuLMoveUp_Click(object sender, EventArgs e)
		{
			// The selected list swaps with the one above; only those two rows need new tags. A
			// playing list involved in the swap has playing[1] moved with it.
			if (lvwLists.SelectedItems.Count == 0) return;
			for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				if (lvwLists.SelectedIndices[i] == 0) return;
			lvwLists.BeginUpdate();
			if (lvwLists.SelectedItems[0].Index > 0)
			{
				for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				{
					ListViewItem clo = lvwLists.SelectedItems[i];
					int idx = lvwLists.SelectedItems[i].Index;
					if (playing[0] == 0)
						if (idx == playing[1]) playing[1] = idx - 1;
						else if (idx - 1 == playing[1]) playing[1]++;
					lvwLists.Items.RemoveAt(idx);
					lvwLists.Items.Insert(idx - 1, clo);
					lvwLists.Items[idx].Tag = new int[2] { 0, idx };
					lvwLists.Items[idx - 1].Tag = new int[2] { 0, idx - 1 };
					MusicList bak = songs[0][idx];
					songs[0].RemoveAt(idx);
					songs[0].Insert(idx - 1, bak);
				}
			}
			lvwLists.EndUpdate();
			if (lvwLists.Items.Count > 0 && lvwLists.SelectedItems.Count > 0)
			{
				lvwLists.Focus();
				lvwLists.SelectedItems[0].Focused = true;
				lvwLists.SelectedItems[0].EnsureVisible();
			}
			SaveAllLists();
			ToggleList(lvwLists, null);
		}
		/// <summary>
		/// 歌曲列表下移点击事件
		/// </summary>
		private void mnuLMoveDown_Click(object sender, EventArgs e)
		{
			// Mirror of mnuLMoveUp_Click, swapping with the list below.
			if (lvwLists.SelectedItems.Count == 0) return;
			for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				if (lvwLists.SelectedIndices[i] == lvwLists.Items.Count - 1) return;
			lvwLists.BeginUpdate();
			int c = lvwLists.SelectedItems[lvwLists.SelectedItems.Count - 1].Index;
			if (c < lvwLists.Items.Count - 1)
			{
				for (int i = lvwLists.SelectedItems.Count - 1; i >= 0; i--)
				{
					ListViewItem clo = lvwLists.SelectedItems[i];
					int idx = lvwLists.SelectedItems[i].Index;
					if (playing[0] == 0)
						if (idx == playing[1]) playing[1] = idx + 1;
						else if (idx + 1 == playing[1]) playing[1]--;
					lvwLists.Items.RemoveAt(idx);
					lvwLists.Items.Insert(idx + 1, clo);
					lvwLists.Items[idx].Tag = new int[2] { 0, idx };
					lvwLists.Items[idx + 1].Tag = new int[2] { 0, idx + 1 };
					MusicList bak = songs[0][idx];
					songs[0].RemoveAt(idx);
					songs[0].Insert(idx + 1, bak);
				}
			}
			lvwLists.EndUpdate();
			if (lvwLists.Items.Count > 0 && lvwLists.SelectedItems.Count > 0)
			{
				lvwLists.Focus();
				lvwLists.SelectedItems[lvwLists.SelectedItems.Count - 1].Focused = true;
				lvwLists.SelectedItems[lvwLists.SelectedItems.Count - 1].EnsureVisible();
			}
			SaveAllLists();
			ToggleList(lvwLists, null);
		}
		/// <summary>
		/// 歌曲列表移至底部点击事件
		/// </summary>
		private void mnuLMoveToEnd_Click(object sender, EventArgs e)
		{
			if (lvwLists.SelectedItems.Count == 0) return;
			for (int i = 0; i < lvwLists.SelectedItems.Count; i++)
				if (lvwLists.SelectedIndices[i] == lvwLists.Items.Count - 1) return;
			lvwLists.BeginUpdate();
			int c = lvwLists.SelectedItems[lvwLists.SelectedItems.Count - 1].Index;
			if (c < lvwLists.Items.Count - 1)
			{
				for (int i = lvwLists.SelectedItems.Count - 1; i >= 0; i--)
				{
					ListViewItem clo = lvwLists.SelectedItems[i];
					int idx = lvwLists.SelectedItems[i].Index;
					// nidx is the last index; for example with 5 lists and the list at 1 selected,
					// it is 1 + 5 - 1 - 1 = 4. A playing list below the moved one moves up by one.
					int nidx = idx + lvwLists.Items.Count - c - 1;
					if (playing[0] == 0)
						if (idx == playing[1]) playing[1] = nidx;
						else if (idx < playing[1]) playing[1]--;
					lvwLists.Items.RemoveAt(idx);
					lvwLists.Items.Insert(idx + lvwLists.Items.Count - c, clo);
					for (int k = 0; k < lvwLists.Items.Count; k++) lvwLists.Items[k].Tag = new int[2] { 0, k };
					MusicList bak = songs[0][idx];
					songs[0].RemoveAt(idx);
					songs[0].Insert(nidx, bak);
				}
			}
			lvwLists.EndUpdate();
			if (lvwLists.Items.Count > 0 && lvwLists.SelectedItems.Count > 0)
			{
				lvwLists.Focus();
				lvwLists.SelectedItems[lvwLists.SelectedItems.Count - 1].Focused = true;
				lvwLists.SelectedItems[lvwLists.SelectedItems.Count - 1].EnsureVisible();
			}
			SaveAllLists();
			ToggleList(lvwLists, null);
		}
		/// <summary>
		/// 桌面歌词拖动后导致进度条适应变化的事件
		/// </summary>
		private void lyricShow1_ProcessChangedFromDrag(object sender, EventArgs e)
		{
			// Dragging the lyric view seeks the engine to the lyric's new position.
			be.Position = TimeSpan.FromSeconds(lyricShow1.CurrentProgress);
		}
		/// <summary>
		/// 拖动桌面歌词时鼠标移动事件
		/// </summary>
		private void lyricShow1_MouseMove(object sender, MouseEventArgs e)
		{
			// Playback pauses while the lyric is dragged with the left button and resumes on
			// release.
			if (lyricShow1.dragging && e.Button == MouseButtons.Left) be.Pause();
		}
		/// <summary>
		/// 拖动桌面歌词时鼠标抬起事件
		/// </summary>
		private void lyricShow1_MouseUp(object sender, MouseEventArgs e)
		{
			if (lyricShow1.dragging && e.Button == MouseButtons.Left) be.Play();
		}
		/// <summary>
		/// 拖动桌面歌词时
		/// </summary>
		private void lyricShow1_PreLyricDrag(object sender, CancelEventArgs e)
		{
			// A drag is refused until more than a tenth of the file has downloaded, and unless the
			// engine is Playing or Paused.
			if (((double)mder.DownloadedSize / mder.FileLength <= 0.1) || (be.PlayState != BassPlayState.Playing && be.PlayState != BassPlayState.Paused))
				e.Cancel = true;
		}
		/// <summary>
		/// 拖动桌面歌词前
		/// </summary>
		private void lyricShow1_PreDraggingLyric(object sender, CancelEventArgs e)
		{
			// While downloading, a drag is refused once the played fraction passes the downloaded
			// fraction minus 0.05; for example 40% downloaded stops dragging past 35% of the
			// loaded length.
			if (be.Handle != 0 && (be.Position.TotalSeconds / be.Duration.TotalSeconds) > ((double)mder.DownloadedSize / mder.FileLength - 0.05) && !mder.IsDownloadCompleted)
				e.Cancel = true;
		}
		/// <summary>
		/// 下载歌曲完成事件
		/// </summary>
		private void mder_DownloadComplete(object sender, EventArgs e)
		{
			ShowMsg("歌曲加载完成");
		}
		/// <summary>
		/// 连接成功事件
		/// </summary>
		private void mder_Connected(object sender, EventArgs e)
		{
			ShowMsg("");
		}
		/// <summary>
		/// 托盘图标鼠标双击事件
		/// </summary>
		public void nfyMain_DoubleClick(object sender, EventArgs e)
		{
			// Toggles whichever window is in use: the mini window when mshw is set, with mhid
			// tracking whether it is hidden, otherwise the main form, tracked by hid. WndProc and
			// closing to the tray reuse this.
			if (mshw)
			{
				if (mhid)
				{
					fm.Show();
					fm.Activate();
					fm.WindowState = FormWindowState.Normal;
					mhid = false;
				}
				else
				{
					fm.Hide();
					mhid = true;
				}
			}
			else
			{
				if (hid)
				{
					Show();
					Activate();
					WindowState = FormWindowState.Normal;
					hid = false;
				}
				else
				{
					this.Hide();
					hid = true;
				}
			}
		}
		/// <summary>
		/// 快捷键按下
		/// </summary>
		private void hotkey_OnHotKey(int HotKeyID)
		{
			// The slot whose registered id matches decides the action: 0 toggles the window, 1 and
			// 7 play or pause, 2 and 8 go back, 3 and 9 go forward, 4 mutes, and 5 and 6 change
			// the volume. Slots set to -1 are skipped.
			for (int i = 0; i < hotkeys.Length; i++)
			{
				if (hotkeys[i] == -1)
				{
					continue;
				}
				if (hotkeys[i] == HotKeyID)
				{
					if (i == 0) nfyMain_DoubleClick(nfyMain, new EventArgs());
					else if (i == 1 || i == 7) btnPlayPause_Click(btnPlayPause, new EventArgs());
					else if (i == 2 || i == 8) btnPrevious_Click(btnPrevious, new EventArgs());
					else if (i == 3 || i == 9) btnNext_Click(btnNext, new EventArgs());
					else if (i == 4) btnMute_Click(btnMute, new EventArgs());
					else if (i == 5 || i == 6)
					{
						// The volume keys change be.Volume directly, clamped to [0, 1], so 0.98 +
						// 0.05 becomes 1.
						if (i == 5)
							if (be.Volume + 0.05 > 1) be.Volume = 1;
							else be.Volume += 0.05;
						if (i == 6)
							if (be.Volume - 0.05 < 0) be.Volume = 0;
							else be.Volume -= 0.05;
						RefreshMuteState();
					}
				}
			}
		}

		/// <summary>
		/// 专辑封面图片下载完成事件
		/// </summary>
		private void pictureBox4_LoadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			try
			{
				// Saves the downloaded cover as JPEG to the cache path that LoadPicture stored in
				// Tag, creating the folder first; any failure is ignored.
				string path = pictureBox4.Tag.ToString();
				Helper.CreateDirectory(Path.GetDirectoryName(path));
				pictureBox4.Image.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
				fpt.ImageOK();
			}
			catch { }
		}
		/// <summary>
		/// 播放点击事件
		/// </summary>
		private void mnuMusicPlay_Click(object sender, EventArgs e)
		{
			if (lvwMusics.SelectedIndices.Count == 0) return;
			// playing[0] is set first, because the two-argument SetPlaying keeps the current type.
			playing[0] = selected[0];
			SetPlaying(selected[1], lvwMusics.SelectedIndices[0]);
		}
		#endregion
		/// <summary>
		/// 迷你模式按钮点击事件
		/// </summary>
		private void btnGotoMiniMode_Click(object sender, EventArgs e)
		{
			// mshw set and mhid cleared make the tray toggle and hotkey 0 act on the mini window
			// from now on.
			Hide();
			fm.Show();
			mhid = false;
			mshw = true;
		}

		/// <summary>
		/// A parameterless delegate for Invoke in backgroundWorker1_DoWork; inside this class it
		/// hides System.Action.
		/// </summary>
		private delegate void Action();

		#region Windows Form Designer generated code
		/// <summary>
		/// Controls created in InitializeComponent; the public ones (txtSearch, webBrowser1, the
		/// list views, mnuNotify, lyricShow1, tVolume) can be reached from other forms.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox3;
		public System.Windows.Forms.TextBox txtSearch;
		private ButtonX btnSearch;
		private System.Windows.Forms.Panel panel2;
		private ButtonX btnPrevious;
		private ButtonX btnPlayPause;
		private ButtonX btnNext;
		private ButtonX btnMute;
		private PaintPanel panProgress;
		private System.Windows.Forms.LinkLabel lnkMusicArtist;
		private System.Windows.Forms.Label lblMusicName;
		private System.Windows.Forms.PictureBox pictureBox1;
		private ButtonX btnLyrics;
		private ButtonX btnRing;
		private ButtonX btnDownload;
		private System.Windows.Forms.PictureBox spliter2;
		private System.Windows.Forms.PictureBox spliter1;
		private ButtonX btnaFor;
		private ButtonX btnforAll;
		private ButtonX btnRandom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel lnkAddList;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private Expander expLists;
		private Expander expTopiclistingdir;
		private Expander expChart;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private ListView lvwMusics;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label lblMusicCount;
		private System.Windows.Forms.Label lblListName;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.CheckBox chkSelectAll;
		private GButton btnConfig;
		private GButton btnDownloads;
		private GButton btnDelete;
		private GButton btnAddTo;
		public System.Windows.Forms.WebBrowser webBrowser1;
		/// <summary>
		/// timer1 updates the position label, timer2 repaints the bar and the lyric progress,
		/// timer3 scrolls the title every 200 ms, and timer5 hides the tip after 5000 ms.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.Timer timer3;
		private System.Windows.Forms.ContextMenu mnuMusic;
		private System.Windows.Forms.MenuItem mnuMusicPlay;
		private System.Windows.Forms.MenuItem mnuSeparator1;
		private System.Windows.Forms.MenuItem mnuMusicAddTo;
		private System.Windows.Forms.MenuItem mnuSort;
		private System.Windows.Forms.MenuItem mnuMoveToTop;
		private System.Windows.Forms.MenuItem mnuMoveUp;
		private System.Windows.Forms.MenuItem mnuMoveDown;
		private System.Windows.Forms.MenuItem mnuMoveToEnd;
		private System.Windows.Forms.MenuItem mnuMusicDelete;
		private System.Windows.Forms.MenuItem mnuSeparator2;
		private System.Windows.Forms.MenuItem mnuMusicDownload;
		private System.Windows.Forms.MenuItem mnuMusicLyrics;
		private System.Windows.Forms.MenuItem mnuMusicRing;
		private System.Windows.Forms.MenuItem mnuSearchMusic;
		private System.Windows.Forms.ContextMenu mnuList;
		private System.Windows.Forms.MenuItem mnuAddList;
		private System.Windows.Forms.MenuItem mnuSeparator3;
		private System.Windows.Forms.MenuItem mnuMoveInList;
		private System.Windows.Forms.MenuItem mnuLMoveToTop;
		private System.Windows.Forms.MenuItem mnuLMoveUp;
		private System.Windows.Forms.MenuItem mnuLMoveDown;
		private System.Windows.Forms.MenuItem mnuLMoveToEnd;
		private System.Windows.Forms.MenuItem mnuListRename;
		private System.Windows.Forms.MenuItem mnuListDelete;
		private System.Windows.Forms.MenuItem mnuSeparator4;
		private System.Windows.Forms.MenuItem mnuListOutput;
		private System.Windows.Forms.MenuItem mnuListInput;
		private System.Windows.Forms.NotifyIcon nfyMain;
		private System.Windows.Forms.MenuItem mnuMainVisible;
		private System.Windows.Forms.MenuItem mnuPlayControl;
		private System.Windows.Forms.MenuItem mnuPlayPause;
		private System.Windows.Forms.MenuItem mnuFR5;
		private System.Windows.Forms.MenuItem mnuFF5;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem mnuPrevious;
		private System.Windows.Forms.MenuItem mnuNext;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuVolumeControl;
		private System.Windows.Forms.MenuItem mnuVolumeAdd;
		private System.Windows.Forms.MenuItem mnuVolumeDecrease;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem mnuMute;
		private System.Windows.Forms.MenuItem mnuPlayMode;
		private System.Windows.Forms.MenuItem mnuRandomPlay;
		private System.Windows.Forms.MenuItem mnuForall;
		private System.Windows.Forms.MenuItem mnuaFor;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem mnuConfig;
		private System.Windows.Forms.MenuItem mnuDesktopLyric;
		private System.Windows.Forms.MenuItem mnuDesktopLyricConfig;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuDLyricTransparent;
		private System.Windows.Forms.MenuItem mnuDLTransparentOptions;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem mnuDefaultSkin;
		private System.Windows.Forms.MenuItem mnuDefaultSkin1;
		private System.Windows.Forms.MenuItem mnuDefaultSkin2;
		private System.Windows.Forms.MenuItem mnuDefaultSkin3;
		private System.Windows.Forms.MenuItem mnuKalaOK;
		private System.Windows.Forms.MenuItem mnuLockDesktopLyric;
		private System.Windows.Forms.MenuItem mnuShowOrHideDesktopLyric;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem mnuFeedback;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.MenuItem menuItem27;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.Timer timer5;
		/// <summary>
		/// backgroundWorker1 loads the song to play and backgroundWorker2 trims the cache;
		/// SetPlaying starts both each time a song is chosen.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.ComponentModel.BackgroundWorker backgroundWorker2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label4;
		private GButton btnGotoMiniMode;
		private GButton btnShowHideDesktopLyric;
		private System.Windows.Forms.ImageList imageList2;
		public ListView lvwTopiclistings;
		public ListView lvwCharts;
		public ListView lvwLists;
		public System.Windows.Forms.ContextMenu mnuNotify;
		public LyricShow lyricShow1;
		private System.Windows.Forms.ToolTip tp;
		private GButton btnEQ;
		public TrackBar tVolume;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.ContextMenu mnuLyricShow;
		private System.Windows.Forms.MenuItem mnuLyricsOffset;
		private System.Windows.Forms.MenuItem mnuAllAdvance;
		private System.Windows.Forms.MenuItem mnuAllPostpone;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItem22;
		private System.Windows.Forms.MenuItem menuItem24;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem18;

		/// <summary>
		/// 设计器支持所需的方法
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnMute = new ButtonX();
			this.tVolume = new TrackBar();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.btnaFor = new ButtonX();
			this.btnforAll = new ButtonX();
			this.btnRandom = new ButtonX();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.spliter2 = new System.Windows.Forms.PictureBox();
			this.spliter1 = new System.Windows.Forms.PictureBox();
			this.btnLyrics = new ButtonX();
			this.btnRing = new ButtonX();
			this.btnDownload = new ButtonX();
			this.panProgress = new PaintPanel();
			this.lnkMusicArtist = new System.Windows.Forms.LinkLabel();
			this.lblMusicName = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnNext = new ButtonX();
			this.btnPlayPause = new ButtonX();
			this.btnPrevious = new ButtonX();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.lyricShow1 = new LyricShow();
			this.panel8 = new System.Windows.Forms.Panel();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btnConfig = new GButton();
			this.btnDownloads = new GButton();
			this.btnDelete = new GButton();
			this.btnAddTo = new GButton();
			this.chkSelectAll = new System.Windows.Forms.CheckBox();
			this.lvwMusics = new ListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel4 = new System.Windows.Forms.Panel();
			this.lblMusicCount = new System.Windows.Forms.Label();
			this.lblListName = new System.Windows.Forms.Label();
			this.panel9 = new System.Windows.Forms.Panel();
			this.expLists = new Expander();
			this.expTopiclistingdir = new Expander();
			this.expChart = new Expander();
			this.lvwTopiclistings = new ListView();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.lvwCharts = new ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.lvwLists = new ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.lnkAddList = new System.Windows.Forms.LinkLabel();
			this.label3 = new System.Windows.Forms.Label();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.mnuMusic = new System.Windows.Forms.ContextMenu();
			this.mnuMusicPlay = new System.Windows.Forms.MenuItem();
			this.mnuSeparator1 = new System.Windows.Forms.MenuItem();
			this.mnuMusicAddTo = new System.Windows.Forms.MenuItem();
			this.mnuSort = new System.Windows.Forms.MenuItem();
			this.mnuMoveToTop = new System.Windows.Forms.MenuItem();
			this.mnuMoveUp = new System.Windows.Forms.MenuItem();
			this.mnuMoveDown = new System.Windows.Forms.MenuItem();
			this.mnuMoveToEnd = new System.Windows.Forms.MenuItem();
			this.mnuMusicDelete = new System.Windows.Forms.MenuItem();
			this.mnuSeparator2 = new System.Windows.Forms.MenuItem();
			this.mnuMusicDownload = new System.Windows.Forms.MenuItem();
			this.mnuMusicLyrics = new System.Windows.Forms.MenuItem();
			this.mnuMusicRing = new System.Windows.Forms.MenuItem();
			this.mnuSearchMusic = new System.Windows.Forms.MenuItem();
			this.mnuList = new System.Windows.Forms.ContextMenu();
			this.mnuAddList = new System.Windows.Forms.MenuItem();
			this.mnuSeparator3 = new System.Windows.Forms.MenuItem();
			this.mnuMoveInList = new System.Windows.Forms.MenuItem();
			this.mnuLMoveToTop = new System.Windows.Forms.MenuItem();
			this.mnuLMoveUp = new System.Windows.Forms.MenuItem();
			this.mnuLMoveDown = new System.Windows.Forms.MenuItem();
			this.mnuLMoveToEnd = new System.Windows.Forms.MenuItem();
			this.mnuListRename = new System.Windows.Forms.MenuItem();
			this.mnuListDelete = new System.Windows.Forms.MenuItem();
			this.mnuSeparator4 = new System.Windows.Forms.MenuItem();
			this.mnuListOutput = new System.Windows.Forms.MenuItem();
			this.mnuListInput = new System.Windows.Forms.MenuItem();
			this.nfyMain = new System.Windows.Forms.NotifyIcon(this.components);
			this.mnuNotify = new System.Windows.Forms.ContextMenu();
			this.mnuMainVisible = new System.Windows.Forms.MenuItem();
			this.mnuPlayControl = new System.Windows.Forms.MenuItem();
			this.mnuPlayPause = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuFR5 = new System.Windows.Forms.MenuItem();
			this.mnuFF5 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuPrevious = new System.Windows.Forms.MenuItem();
			this.mnuNext = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuVolumeControl = new System.Windows.Forms.MenuItem();
			this.mnuVolumeAdd = new System.Windows.Forms.MenuItem();
			this.mnuVolumeDecrease = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mnuMute = new System.Windows.Forms.MenuItem();
			this.mnuPlayMode = new System.Windows.Forms.MenuItem();
			this.mnuRandomPlay = new System.Windows.Forms.MenuItem();
			this.mnuForall = new System.Windows.Forms.MenuItem();
			this.mnuaFor = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.mnuConfig = new System.Windows.Forms.MenuItem();
			this.mnuDesktopLyric = new System.Windows.Forms.MenuItem();
			this.mnuDesktopLyricConfig = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuDLyricTransparent = new System.Windows.Forms.MenuItem();
			this.mnuDLTransparentOptions = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.mnuDefaultSkin = new System.Windows.Forms.MenuItem();
			this.mnuDefaultSkin1 = new System.Windows.Forms.MenuItem();
			this.mnuDefaultSkin2 = new System.Windows.Forms.MenuItem();
			this.mnuDefaultSkin3 = new System.Windows.Forms.MenuItem();
			this.mnuKalaOK = new System.Windows.Forms.MenuItem();
			this.mnuLockDesktopLyric = new System.Windows.Forms.MenuItem();
			this.mnuShowOrHideDesktopLyric = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.mnuFeedback = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.menuItem27 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.timer5 = new System.Windows.Forms.Timer(this.components);
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.tp = new System.Windows.Forms.ToolTip(this.components);
			this.btnEQ = new GButton();
			this.btnShowHideDesktopLyric = new GButton();
			this.btnGotoMiniMode = new GButton();
			this.btnSearch = new ButtonX();
			this.mnuLyricShow = new System.Windows.Forms.ContextMenu();
			this.mnuLyricsOffset = new System.Windows.Forms.MenuItem();
			this.mnuAllAdvance = new System.Windows.Forms.MenuItem();
			this.mnuAllPostpone = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.menuItem24 = new System.Windows.Forms.MenuItem();
			this.menuItem25 = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnMute)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnaFor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnforAll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRandom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spliter2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spliter1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnLyrics)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDownload)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNext)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPlayPause)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPrevious)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.panel5.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.expLists)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.expTopiclistingdir)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.expChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.btnMute);
			this.panel1.Controls.Add(this.tVolume);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.btnaFor);
			this.panel1.Controls.Add(this.btnforAll);
			this.panel1.Controls.Add(this.btnRandom);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.spliter2);
			this.panel1.Controls.Add(this.spliter1);
			this.panel1.Controls.Add(this.btnLyrics);
			this.panel1.Controls.Add(this.btnRing);
			this.panel1.Controls.Add(this.btnDownload);
			this.panel1.Controls.Add(this.panProgress);
			this.panel1.Controls.Add(this.lnkMusicArtist);
			this.panel1.Controls.Add(this.lblMusicName);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.btnNext);
			this.panel1.Controls.Add(this.btnPlayPause);
			this.panel1.Controls.Add(this.btnPrevious);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(740, 90);
			this.panel1.TabIndex = 0;
			// 
			// btnMute
			// 
			this.btnMute.BackColor = System.Drawing.Color.Transparent;
			this.btnMute.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnMute.DowningImage = null;
			this.btnMute.EnterImage = null;
			this.btnMute.Location = new System.Drawing.Point(34, 61);
			this.btnMute.Name = "btnMute";
			this.btnMute.NormalImage = null;
			this.btnMute.Size = new System.Drawing.Size(14, 11);
			this.btnMute.TabIndex = 3;
			this.btnMute.TabStop = false;
			this.tp.SetToolTip(this.btnMute, "音量开关");
			this.btnMute.Click += new System.EventHandler(this.btnMute_Click);
			// 
			// tVolume
			// 
			this.tVolume.BackColor = System.Drawing.Color.Transparent;
			this.tVolume.Horizontal = true;
			this.tVolume.Location = new System.Drawing.Point(49, 59);
			this.tVolume.Maximum = 1D;
			this.tVolume.Minimum = 0D;
			this.tVolume.MoveStep = 0;
			this.tVolume.Name = "tVolume";
			this.tVolume.Size = new System.Drawing.Size(74, 15);
			this.tVolume.TabIndex = 32;
			this.tVolume.Value = 0.5D;
			this.tVolume.Scroll += new System.EventHandler(this.tVolume_Scroll);
			this.tVolume.ScrollEnd += new System.EventHandler(this.tVolume_ScrollEnd);
			this.tVolume.ValueChanged += new System.EventHandler(this.tVolume_ValueChanged);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label4);
			this.panel3.Location = new System.Drawing.Point(411, -5);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(72, 27);
			this.panel3.TabIndex = 31;
			this.panel3.Visible = false;
			this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(0, 5);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 22);
			this.label4.TabIndex = 0;
			this.label4.Text = "label4";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnaFor
			// 
			this.btnaFor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnaFor.BackgroundImage")));
			this.btnaFor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnaFor.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnaFor.DowningImage")));
			this.btnaFor.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnaFor.EnterImage")));
			this.btnaFor.Image = ((System.Drawing.Image)(resources.GetObject("btnaFor.Image")));
			this.btnaFor.Location = new System.Drawing.Point(649, 35);
			this.btnaFor.Name = "btnaFor";
			this.btnaFor.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnaFor.NormalImage")));
			this.btnaFor.Size = new System.Drawing.Size(23, 16);
			this.btnaFor.TabIndex = 30;
			this.btnaFor.TabStop = false;
			this.btnaFor.Text = "buttonX3";
			this.tp.SetToolTip(this.btnaFor, "单曲循环");
			this.btnaFor.Click += new System.EventHandler(this.btnaFor_Click);
			// 
			// btnforAll
			// 
			this.btnforAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnforAll.BackgroundImage")));
			this.btnforAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnforAll.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnforAll.DowningImage")));
			this.btnforAll.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnforAll.EnterImage")));
			this.btnforAll.Image = ((System.Drawing.Image)(resources.GetObject("btnforAll.Image")));
			this.btnforAll.Location = new System.Drawing.Point(621, 35);
			this.btnforAll.Name = "btnforAll";
			this.btnforAll.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnforAll.NormalImage")));
			this.btnforAll.Size = new System.Drawing.Size(22, 16);
			this.btnforAll.TabIndex = 29;
			this.btnforAll.TabStop = false;
			this.btnforAll.Text = "buttonX2";
			this.tp.SetToolTip(this.btnforAll, "列表循环");
			this.btnforAll.Click += new System.EventHandler(this.btnforAll_Click);
			// 
			// btnRandom
			// 
			this.btnRandom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRandom.BackgroundImage")));
			this.btnRandom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRandom.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnRandom.DowningImage")));
			this.btnRandom.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnRandom.EnterImage")));
			this.btnRandom.Image = ((System.Drawing.Image)(resources.GetObject("btnRandom.Image")));
			this.btnRandom.Location = new System.Drawing.Point(593, 35);
			this.btnRandom.Name = "btnRandom";
			this.btnRandom.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnRandom.NormalImage")));
			this.btnRandom.Size = new System.Drawing.Size(22, 16);
			this.btnRandom.TabIndex = 28;
			this.btnRandom.TabStop = false;
			this.btnRandom.Text = "buttonX1";
			this.tp.SetToolTip(this.btnRandom, "随机播放");
			this.btnRandom.Click += new System.EventHandler(this.btnRandom_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(534, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 14);
			this.label2.TabIndex = 27;
			this.label2.Text = "/ 00:00";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(489, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 14);
			this.label1.TabIndex = 26;
			this.label1.Text = "00:00";
			// 
			// spliter2
			// 
			this.spliter2.Image = ((System.Drawing.Image)(resources.GetObject("spliter2.Image")));
			this.spliter2.Location = new System.Drawing.Point(268, 57);
			this.spliter2.Name = "spliter2";
			this.spliter2.Size = new System.Drawing.Size(2, 12);
			this.spliter2.TabIndex = 25;
			this.spliter2.TabStop = false;
			// 
			// spliter1
			// 
			this.spliter1.Image = ((System.Drawing.Image)(resources.GetObject("spliter1.Image")));
			this.spliter1.Location = new System.Drawing.Point(212, 57);
			this.spliter1.Name = "spliter1";
			this.spliter1.Size = new System.Drawing.Size(2, 12);
			this.spliter1.TabIndex = 24;
			this.spliter1.TabStop = false;
			// 
			// btnLyrics
			// 
			this.btnLyrics.BackColor = System.Drawing.Color.Transparent;
			this.btnLyrics.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLyrics.BackgroundImage")));
			this.btnLyrics.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnLyrics.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnLyrics.DowningImage")));
			this.btnLyrics.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnLyrics.EnterImage")));
			this.btnLyrics.Image = ((System.Drawing.Image)(resources.GetObject("btnLyrics.Image")));
			this.btnLyrics.Location = new System.Drawing.Point(220, 55);
			this.btnLyrics.Name = "btnLyrics";
			this.btnLyrics.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnLyrics.NormalImage")));
			this.btnLyrics.Size = new System.Drawing.Size(42, 16);
			this.btnLyrics.TabIndex = 23;
			this.btnLyrics.TabStop = false;
			this.btnLyrics.Text = "buttonX4";
			this.tp.SetToolTip(this.btnLyrics, "查看当前歌曲的歌词");
			this.btnLyrics.Click += new System.EventHandler(this.btnLyrics_Click);
			// 
			// btnRing
			// 
			this.btnRing.BackColor = System.Drawing.Color.Transparent;
			this.btnRing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRing.BackgroundImage")));
			this.btnRing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRing.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnRing.DowningImage")));
			this.btnRing.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnRing.EnterImage")));
			this.btnRing.Image = ((System.Drawing.Image)(resources.GetObject("btnRing.Image")));
			this.btnRing.Location = new System.Drawing.Point(276, 55);
			this.btnRing.Name = "btnRing";
			this.btnRing.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnRing.NormalImage")));
			this.btnRing.Size = new System.Drawing.Size(42, 16);
			this.btnRing.TabIndex = 22;
			this.btnRing.TabStop = false;
			this.btnRing.Text = "buttonX4";
			this.tp.SetToolTip(this.btnRing, "访问当前歌曲的彩铃页");
			this.btnRing.Click += new System.EventHandler(this.btnRing_Click);
			// 
			// btnDownload
			// 
			this.btnDownload.BackColor = System.Drawing.Color.Transparent;
			this.btnDownload.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownload.BackgroundImage")));
			this.btnDownload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnDownload.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnDownload.DowningImage")));
			this.btnDownload.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnDownload.EnterImage")));
			this.btnDownload.Image = ((System.Drawing.Image)(resources.GetObject("btnDownload.Image")));
			this.btnDownload.Location = new System.Drawing.Point(164, 55);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnDownload.NormalImage")));
			this.btnDownload.Size = new System.Drawing.Size(42, 16);
			this.btnDownload.TabIndex = 21;
			this.btnDownload.TabStop = false;
			this.btnDownload.Text = "buttonX4";
			this.tp.SetToolTip(this.btnDownload, "下载当前歌曲");
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// panProgress
			// 
			this.panProgress.BackColor = System.Drawing.Color.White;
			this.panProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panProgress.BackgroundImage")));
			this.panProgress.Location = new System.Drawing.Point(164, 41);
			this.panProgress.Name = "panProgress";
			this.panProgress.Size = new System.Drawing.Size(319, 6);
			this.panProgress.TabIndex = 20;
			this.panProgress.Paint += new System.Windows.Forms.PaintEventHandler(this.panProgress_Paint);
			this.panProgress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panProgress_MouseDown);
			// 
			// lnkMusicArtist
			// 
			this.lnkMusicArtist.AutoSize = true;
			this.lnkMusicArtist.BackColor = System.Drawing.Color.White;
			this.lnkMusicArtist.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold);
			this.lnkMusicArtist.Location = new System.Drawing.Point(262, 15);
			this.lnkMusicArtist.Name = "lnkMusicArtist";
			this.lnkMusicArtist.Size = new System.Drawing.Size(0, 17);
			this.lnkMusicArtist.TabIndex = 11;
			this.lnkMusicArtist.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMusicArtist_LinkClicked);
			// 
			// lblMusicName
			// 
			this.lblMusicName.AutoSize = true;
			this.lblMusicName.BackColor = System.Drawing.Color.White;
			this.lblMusicName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMusicName.Location = new System.Drawing.Point(175, 15);
			this.lblMusicName.Name = "lblMusicName";
			this.lblMusicName.Size = new System.Drawing.Size(158, 17);
			this.lblMusicName.TabIndex = 10;
			this.lblMusicName.Tag = "";
			this.lblMusicName.Text = "欢迎使用谷歌音乐盒！";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(163, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(6, 13);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// btnNext
			// 
			this.btnNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNext.BackgroundImage")));
			this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnNext.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnNext.DowningImage")));
			this.btnNext.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnNext.EnterImage")));
			this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
			this.btnNext.Location = new System.Drawing.Point(93, 11);
			this.btnNext.Name = "btnNext";
			this.btnNext.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnNext.NormalImage")));
			this.btnNext.Size = new System.Drawing.Size(29, 45);
			this.btnNext.TabIndex = 2;
			this.btnNext.TabStop = false;
			this.tp.SetToolTip(this.btnNext, "下一曲");
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPlayPause
			// 
			this.btnPlayPause.BackgroundImage = res.play_normal;
			this.btnPlayPause.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnPlayPause.DowningImage = res.play_enter;
			this.btnPlayPause.EnterImage = res.play_enter;
			this.btnPlayPause.Image = res.play_normal;
			this.btnPlayPause.Location = new System.Drawing.Point(52, 11);
			this.btnPlayPause.Name = "btnPlayPause";
			this.btnPlayPause.NormalImage = res.play_normal;
			this.btnPlayPause.Size = new System.Drawing.Size(42, 45);
			this.btnPlayPause.TabIndex = 1;
			this.btnPlayPause.TabStop = false;
			this.tp.SetToolTip(this.btnPlayPause, "播放/暂停");
			this.btnPlayPause.Click += new System.EventHandler(this.btnPlayPause_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.BackgroundImage")));
			this.btnPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnPrevious.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.DowningImage")));
			this.btnPrevious.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.EnterImage")));
			this.btnPrevious.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevious.Image")));
			this.btnPrevious.Location = new System.Drawing.Point(24, 11);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.NormalImage")));
			this.btnPrevious.Size = new System.Drawing.Size(29, 45);
			this.btnPrevious.TabIndex = 0;
			this.btnPrevious.TabStop = false;
			this.tp.SetToolTip(this.btnPrevious, "上一曲");
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(14, 93);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(132, 34);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox3.TabIndex = 5;
			this.pictureBox3.TabStop = false;
			// 
			// txtSearch
			// 
			this.txtSearch.BackColor = System.Drawing.Color.White;
			this.txtSearch.ForeColor = System.Drawing.Color.Silver;
			this.txtSearch.Location = new System.Drawing.Point(164, 103);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(399, 21);
			this.txtSearch.TabIndex = 4;
			this.txtSearch.Text = "输入歌手、专辑、歌曲名称或歌词";
			this.tp.SetToolTip(this.txtSearch, "输入歌手、专辑、歌曲名称或歌词");
			this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.panel7);
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.lvwMusics);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.panel9);
			this.panel2.Controls.Add(this.lnkAddList);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Location = new System.Drawing.Point(0, 135);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(740, 330);
			this.panel2.TabIndex = 7;
			// 
			// panel7
			// 
			this.panel7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel7.BackgroundImage")));
			this.panel7.Controls.Add(this.lyricShow1);
			this.panel7.Controls.Add(this.panel8);
			this.panel7.Location = new System.Drawing.Point(563, 4);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(169, 319);
			this.panel7.TabIndex = 16;
			// 
			// lyricShow1
			// 
			this.lyricShow1.AutoRefresh = true;
			this.lyricShow1.CurrentProgress = 0D;
			this.lyricShow1.DContextMenu = null;
			this.lyricShow1.Duration = 0D;
			this.lyricShow1.Horizontal = false;
			this.lyricShow1.Location = new System.Drawing.Point(6, 114);
			this.lyricShow1.LyricPath = null;
			this.lyricShow1.Name = "lyricShow1";
			this.lyricShow1.Size = new System.Drawing.Size(157, 199);
			this.lyricShow1.TabIndex = 1;
			this.lyricShow1.Text = "lyricShow1";
			this.lyricShow1.ProcessChangedFromDrag += new System.EventHandler(this.lyricShow1_ProcessChangedFromDrag);
			this.lyricShow1.PreLyricDrag += new System.ComponentModel.CancelEventHandler(this.lyricShow1_PreLyricDrag);
			this.lyricShow1.PreDraggingLyric += new System.ComponentModel.CancelEventHandler(this.lyricShow1_PreDraggingLyric);
			this.lyricShow1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lyricShow1_MouseMove);
			this.lyricShow1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lyricShow1_MouseUp);
			// 
			// panel8
			// 
			this.panel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage")));
			this.panel8.Controls.Add(this.pictureBox4);
			this.panel8.Location = new System.Drawing.Point(31, 11);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(104, 97);
			this.panel8.TabIndex = 0;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox4.ErrorImage = null;
			this.pictureBox4.InitialImage = null;
			this.pictureBox4.Location = new System.Drawing.Point(11, 4);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(90, 90);
			this.pictureBox4.TabIndex = 0;
			this.pictureBox4.TabStop = false;
			this.pictureBox4.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.pictureBox4_LoadCompleted);
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
			this.panel5.Controls.Add(this.btnConfig);
			this.panel5.Controls.Add(this.btnDownloads);
			this.panel5.Controls.Add(this.btnDelete);
			this.panel5.Controls.Add(this.btnAddTo);
			this.panel5.Controls.Add(this.chkSelectAll);
			this.panel5.Location = new System.Drawing.Point(164, 288);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(398, 35);
			this.panel5.TabIndex = 15;
			// 
			// btnConfig
			// 
			this.btnConfig.BackColor = System.Drawing.Color.Transparent;
			this.btnConfig.Image = null;
			this.btnConfig.Location = new System.Drawing.Point(262, 6);
			this.btnConfig.Name = "btnConfig";
			this.btnConfig.ShowArrow = false;
			this.btnConfig.Size = new System.Drawing.Size(50, 23);
			this.btnConfig.TabIndex = 8;
			this.btnConfig.TextOffset = new System.Drawing.Point(0, 0);
			this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
			// 
			// btnDownloads
			// 
			this.btnDownloads.BackColor = System.Drawing.Color.Transparent;
			this.btnDownloads.Image = null;
			this.btnDownloads.Location = new System.Drawing.Point(318, 6);
			this.btnDownloads.Name = "btnDownloads";
			this.btnDownloads.ShowArrow = false;
			this.btnDownloads.Size = new System.Drawing.Size(75, 23);
			this.btnDownloads.TabIndex = 7;
			this.btnDownloads.TextOffset = new System.Drawing.Point(0, 0);
			this.btnDownloads.Click += new System.EventHandler(this.btnDownloader_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.Enabled = false;
			this.btnDelete.Image = null;
			this.btnDelete.Location = new System.Drawing.Point(135, 6);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.ShowArrow = false;
			this.btnDelete.Size = new System.Drawing.Size(50, 23);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.TextOffset = new System.Drawing.Point(0, 0);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAddTo
			// 
			this.btnAddTo.BackColor = System.Drawing.Color.Transparent;
			this.btnAddTo.Enabled = false;
			this.btnAddTo.Image = null;
			this.btnAddTo.Location = new System.Drawing.Point(64, 6);
			this.btnAddTo.Name = "btnAddTo";
			this.btnAddTo.ShowArrow = true;
			this.btnAddTo.Size = new System.Drawing.Size(65, 23);
			this.btnAddTo.TabIndex = 5;
			this.btnAddTo.TextOffset = new System.Drawing.Point(-4, 0);
			this.btnAddTo.Click += new System.EventHandler(this.btnAddTo_Click);
			// 
			// chkSelectAll
			// 
			this.chkSelectAll.AutoSize = true;
			this.chkSelectAll.Location = new System.Drawing.Point(10, 11);
			this.chkSelectAll.Name = "chkSelectAll";
			this.chkSelectAll.Size = new System.Drawing.Size(48, 16);
			this.chkSelectAll.TabIndex = 0;
			this.chkSelectAll.Text = "全选";
			this.chkSelectAll.UseVisualStyleBackColor = true;
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			// 
			// lvwMusics
			// 
			this.lvwMusics.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvwMusics.CheckBoxes = true;
			this.lvwMusics.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader13,
			this.columnHeader14,
			this.columnHeader15,
			this.columnHeader16});
			this.lvwMusics.Font = new System.Drawing.Font("宋体", 9F);
			this.lvwMusics.FullRowSelect = true;
			this.lvwMusics.Location = new System.Drawing.Point(164, 34);
			this.lvwMusics.Name = "lvwMusics";
			this.lvwMusics.NeverShowHScrollBar = false;
			this.lvwMusics.Size = new System.Drawing.Size(398, 253);
			this.lvwMusics.SmallImageList = this.imageList1;
			this.lvwMusics.TabIndex = 14;
			this.lvwMusics.UseCompatibleStateImageBehavior = false;
			this.lvwMusics.View = System.Windows.Forms.View.Details;
			this.lvwMusics.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwMusics_ItemChecked);
			this.lvwMusics.DoubleClick += new System.EventHandler(this.lvwMusics_DoubleClick);
			this.lvwMusics.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwMusics_MouseDown);
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "歌曲名";
			this.columnHeader13.Width = 134;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "艺术家";
			this.columnHeader14.Width = 85;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "专辑";
			this.columnHeader15.Width = 90;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "总时长";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "arrow.png");
			this.imageList1.Images.SetKeyName(1, "noarrow.png");
			// 
			// panel4
			// 
			this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
			this.panel4.Controls.Add(this.lblMusicCount);
			this.panel4.Controls.Add(this.lblListName);
			this.panel4.Location = new System.Drawing.Point(163, 4);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(400, 29);
			this.panel4.TabIndex = 12;
			// 
			// lblMusicCount
			// 
			this.lblMusicCount.BackColor = System.Drawing.Color.Transparent;
			this.lblMusicCount.Dock = System.Windows.Forms.DockStyle.Right;
			this.lblMusicCount.Location = new System.Drawing.Point(286, 0);
			this.lblMusicCount.Name = "lblMusicCount";
			this.lblMusicCount.Size = new System.Drawing.Size(114, 29);
			this.lblMusicCount.TabIndex = 1;
			this.lblMusicCount.Text = "共 0 首歌曲 ";
			this.lblMusicCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblListName
			// 
			this.lblListName.AutoSize = true;
			this.lblListName.BackColor = System.Drawing.Color.Transparent;
			this.lblListName.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblListName.Location = new System.Drawing.Point(8, 8);
			this.lblListName.Name = "lblListName";
			this.lblListName.Size = new System.Drawing.Size(63, 13);
			this.lblListName.TabIndex = 0;
			this.lblListName.Text = "默认列表";
			this.lblListName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.expLists);
			this.panel9.Controls.Add(this.expTopiclistingdir);
			this.panel9.Controls.Add(this.expChart);
			this.panel9.Controls.Add(this.lvwTopiclistings);
			this.panel9.Controls.Add(this.lvwCharts);
			this.panel9.Controls.Add(this.lvwLists);
			this.panel9.Location = new System.Drawing.Point(4, 33);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(159, 289);
			this.panel9.TabIndex = 11;
			// 
			// expLists
			// 
			this.expLists.BackColor = System.Drawing.Color.White;
			this.expLists.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("expLists.BackgroundImage")));
			this.expLists.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.expLists.DowningImage = ((System.Drawing.Image)(resources.GetObject("expLists.DowningImage")));
			this.expLists.EnterImage = ((System.Drawing.Image)(resources.GetObject("expLists.EnterImage")));
			this.expLists.Expanded = true;
			this.expLists.Image = ((System.Drawing.Image)(resources.GetObject("expLists.Image")));
			this.expLists.Location = new System.Drawing.Point(0, 0);
			this.expLists.Name = "expLists";
			this.expLists.NormalImage = ((System.Drawing.Image)(resources.GetObject("expLists.NormalImage")));
			this.expLists.Size = new System.Drawing.Size(159, 24);
			this.expLists.TabIndex = 14;
			this.expLists.TabStop = false;
			this.expLists.Text = "我的列表";
			this.expLists.ExpandedChanged += new System.EventHandler(this.expLists_ExpandedChanged);
			// 
			// expTopiclistingdir
			// 
			this.expTopiclistingdir.BackColor = System.Drawing.Color.White;
			this.expTopiclistingdir.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("expTopiclistingdir.BackgroundImage")));
			this.expTopiclistingdir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.expTopiclistingdir.DowningImage = ((System.Drawing.Image)(resources.GetObject("expTopiclistingdir.DowningImage")));
			this.expTopiclistingdir.EnterImage = ((System.Drawing.Image)(resources.GetObject("expTopiclistingdir.EnterImage")));
			this.expTopiclistingdir.Expanded = false;
			this.expTopiclistingdir.Image = ((System.Drawing.Image)(resources.GetObject("expTopiclistingdir.Image")));
			this.expTopiclistingdir.Location = new System.Drawing.Point(0, 266);
			this.expTopiclistingdir.Name = "expTopiclistingdir";
			this.expTopiclistingdir.NormalImage = ((System.Drawing.Image)(resources.GetObject("expTopiclistingdir.NormalImage")));
			this.expTopiclistingdir.Size = new System.Drawing.Size(159, 24);
			this.expTopiclistingdir.TabIndex = 12;
			this.expTopiclistingdir.TabStop = false;
			this.expTopiclistingdir.Text = "专题列表";
			this.expTopiclistingdir.ExpandedChanged += new System.EventHandler(this.expTopiclistingdir_ExpandedChanged);
			// 
			// expChart
			// 
			this.expChart.BackColor = System.Drawing.Color.White;
			this.expChart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("expChart.BackgroundImage")));
			this.expChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.expChart.DowningImage = ((System.Drawing.Image)(resources.GetObject("expChart.DowningImage")));
			this.expChart.EnterImage = ((System.Drawing.Image)(resources.GetObject("expChart.EnterImage")));
			this.expChart.Expanded = false;
			this.expChart.Image = ((System.Drawing.Image)(resources.GetObject("expChart.Image")));
			this.expChart.Location = new System.Drawing.Point(0, 243);
			this.expChart.Name = "expChart";
			this.expChart.NormalImage = ((System.Drawing.Image)(resources.GetObject("expChart.NormalImage")));
			this.expChart.Size = new System.Drawing.Size(159, 24);
			this.expChart.TabIndex = 13;
			this.expChart.TabStop = false;
			this.expChart.Text = "音乐榜单";
			this.expChart.ExpandedChanged += new System.EventHandler(this.expChart_ExpandedChanged);
			// 
			// lvwTopiclistings
			// 
			this.lvwTopiclistings.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvwTopiclistings.BackColor = System.Drawing.Color.White;
			this.lvwTopiclistings.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvwTopiclistings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader10});
			this.lvwTopiclistings.Font = new System.Drawing.Font("宋体", 9F);
			this.lvwTopiclistings.FullRowSelect = true;
			this.lvwTopiclistings.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwTopiclistings.LabelEdit = true;
			this.lvwTopiclistings.Location = new System.Drawing.Point(0, 70);
			this.lvwTopiclistings.MultiSelect = false;
			this.lvwTopiclistings.Name = "lvwTopiclistings";
			this.lvwTopiclistings.NeverShowHScrollBar = false;
			this.lvwTopiclistings.Size = new System.Drawing.Size(159, 217);
			this.lvwTopiclistings.SmallImageList = this.imageList1;
			this.lvwTopiclistings.TabIndex = 15;
			this.lvwTopiclistings.Tag = "2";
			this.lvwTopiclistings.UseCompatibleStateImageBehavior = false;
			this.lvwTopiclistings.View = System.Windows.Forms.View.Details;
			this.lvwTopiclistings.Visible = false;
			this.lvwTopiclistings.SelectedIndexChanged += new System.EventHandler(this.ToggleList);
			// 
			// columnHeader10
			// 
			this.columnHeader10.Width = 159;
			// 
			// lvwCharts
			// 
			this.lvwCharts.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvwCharts.BackColor = System.Drawing.Color.White;
			this.lvwCharts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvwCharts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader11});
			this.lvwCharts.Font = new System.Drawing.Font("宋体", 9F);
			this.lvwCharts.FullRowSelect = true;
			this.lvwCharts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwCharts.Location = new System.Drawing.Point(0, 48);
			this.lvwCharts.MultiSelect = false;
			this.lvwCharts.Name = "lvwCharts";
			this.lvwCharts.NeverShowHScrollBar = false;
			this.lvwCharts.Size = new System.Drawing.Size(159, 218);
			this.lvwCharts.SmallImageList = this.imageList1;
			this.lvwCharts.TabIndex = 11;
			this.lvwCharts.Tag = "1";
			this.lvwCharts.UseCompatibleStateImageBehavior = false;
			this.lvwCharts.View = System.Windows.Forms.View.Details;
			this.lvwCharts.Visible = false;
			this.lvwCharts.SelectedIndexChanged += new System.EventHandler(this.ToggleList);
			// 
			// columnHeader11
			// 
			this.columnHeader11.Width = 141;
			// 
			// lvwLists
			// 
			this.lvwLists.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvwLists.BackColor = System.Drawing.Color.White;
			this.lvwLists.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvwLists.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader12});
			this.lvwLists.Font = new System.Drawing.Font("宋体", 9F);
			this.lvwLists.FullRowSelect = true;
			this.lvwLists.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvwLists.LabelEdit = true;
			this.lvwLists.Location = new System.Drawing.Point(0, 26);
			this.lvwLists.MultiSelect = false;
			this.lvwLists.Name = "lvwLists";
			this.lvwLists.NeverShowHScrollBar = false;
			this.lvwLists.Size = new System.Drawing.Size(159, 217);
			this.lvwLists.SmallImageList = this.imageList1;
			this.lvwLists.TabIndex = 10;
			this.lvwLists.Tag = "0";
			this.lvwLists.UseCompatibleStateImageBehavior = false;
			this.lvwLists.View = System.Windows.Forms.View.Details;
			this.lvwLists.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvwLists_AfterLabelEdit);
			this.lvwLists.SelectedIndexChanged += new System.EventHandler(this.ToggleList);
			// 
			// columnHeader12
			// 
			this.columnHeader12.Width = 159;
			// 
			// lnkAddList
			// 
			this.lnkAddList.AutoSize = true;
			this.lnkAddList.BackColor = System.Drawing.Color.Transparent;
			this.lnkAddList.Location = new System.Drawing.Point(101, 14);
			this.lnkAddList.Name = "lnkAddList";
			this.lnkAddList.Size = new System.Drawing.Size(53, 12);
			this.lnkAddList.TabIndex = 3;
			this.lnkAddList.TabStop = true;
			this.lnkAddList.Text = "添加列表";
			this.lnkAddList.Click += new System.EventHandler(this.lnkAddList_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label3.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
			this.label3.Location = new System.Drawing.Point(29, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "我的列表";
			// 
			// columnHeader1 - columnHeader9
			// 
			this.columnHeader1.Width = 159;
			this.columnHeader7.Width = 141;
			this.columnHeader6.Width = 159;
			this.columnHeader2.Width = 159;
			this.columnHeader3.Width = 141;
			this.columnHeader4.Width = 159;
			this.columnHeader5.Width = 159;
			this.columnHeader8.Width = 141;
			this.columnHeader9.Width = 159;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Location = new System.Drawing.Point(0, 473);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScriptErrorsSuppressed = true;
			this.webBrowser1.ScrollBarsEnabled = false;
			this.webBrowser1.Size = new System.Drawing.Size(740, 95);
			this.webBrowser1.TabIndex = 17;
			this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative);
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// timer3
			// 
			this.timer3.Interval = 200;
			this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
			// 
			// mnuMusic
			// 
			this.mnuMusic.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuMusicPlay,
			this.mnuSeparator1,
			this.mnuMusicAddTo,
			this.mnuSort,
			this.mnuMusicDelete,
			this.mnuSeparator2,
			this.mnuMusicDownload,
			this.mnuMusicLyrics,
			this.mnuMusicRing,
			this.mnuSearchMusic});
			this.mnuMusic.Popup += new System.EventHandler(this.mnuMusic_Popup);
			// 
			// mnuMusicPlay
			// 
			this.mnuMusicPlay.DefaultItem = true;
			this.mnuMusicPlay.Index = 0;
			this.mnuMusicPlay.Text = "播放(&P)";
			this.mnuMusicPlay.Click += new System.EventHandler(this.mnuMusicPlay_Click);
			// 
			// mnuSeparator1
			// 
			this.mnuSeparator1.Index = 1;
			this.mnuSeparator1.Text = "-";
			// 
			// mnuMusicAddTo
			// 
			this.mnuMusicAddTo.Index = 2;
			this.mnuMusicAddTo.Text = "添加到(&A)";
			// 
			// mnuSort
			// 
			this.mnuSort.Index = 3;
			this.mnuSort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuMoveToTop,
			this.mnuMoveUp,
			this.mnuMoveDown,
			this.mnuMoveToEnd});
			this.mnuSort.Text = "调整顺序(&M)";
			// 
			// mnuMoveToTop
			// 
			this.mnuMoveToTop.Index = 0;
			this.mnuMoveToTop.Text = "移至顶部(&T)";
			this.mnuMoveToTop.Click += new System.EventHandler(this.mnuMoveToTop_Click);
			// 
			// mnuMoveUp
			// 
			this.mnuMoveUp.Index = 1;
			this.mnuMoveUp.Text = "上移(&U)";
			this.mnuMoveUp.Click += new System.EventHandler(this.mnuMoveUp_Click);
			// 
			// mnuMoveDown
			// 
			this.mnuMoveDown.Index = 2;
			this.mnuMoveDown.Text = "下移(&D)";
			this.mnuMoveDown.Click += new System.EventHandler(this.mnuMoveDown_Click);
			// 
			// mnuMoveToEnd
			// 
			this.mnuMoveToEnd.Index = 3;
			this.mnuMoveToEnd.Text = "移至底部(&E)";
			this.mnuMoveToEnd.Click += new System.EventHandler(this.mnuMoveToEnd_Click);
			// 
			// mnuMusicDelete
			// 
			this.mnuMusicDelete.Index = 4;
			this.mnuMusicDelete.Text = "删除(&D)";
			this.mnuMusicDelete.Click += new System.EventHandler(this.mnuMusicDelete_Click);
			// 
			// mnuSeparator2
			// 
			this.mnuSeparator2.Index = 5;
			this.mnuSeparator2.Text = "-";
			// 
			// mnuMusicDownload
			// 
			this.mnuMusicDownload.Index = 6;
			this.mnuMusicDownload.Text = "下载(&O)";
			this.mnuMusicDownload.Click += new System.EventHandler(this.mnuMusicDownload_Click);
			// 
			// mnuMusicLyrics
			// 
			this.mnuMusicLyrics.Index = 7;
			this.mnuMusicLyrics.Text = "查看歌词(&L)";
			this.mnuMusicLyrics.Click += new System.EventHandler(this.mnuMusicLyrics_Click);
			// 
			// mnuMusicRing
			// 
			this.mnuMusicRing.Index = 8;
			this.mnuMusicRing.Text = "彩铃(&R)";
			this.mnuMusicRing.Click += new System.EventHandler(this.mnuMusicRing_Click);
			// 
			// mnuSearchMusic
			// 
			this.mnuSearchMusic.Index = 9;
			this.mnuSearchMusic.Text = "搜索“”(&S)...";
			this.mnuSearchMusic.Click += new System.EventHandler(this.mnuSearchMusic_Click);
			// 
			// mnuList
			// 
			this.mnuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuAddList,
			this.mnuSeparator3,
			this.mnuMoveInList,
			this.mnuListRename,
			this.mnuListDelete,
			this.mnuSeparator4,
			this.mnuListOutput,
			this.mnuListInput});
			this.mnuList.Popup += new System.EventHandler(this.mnuList_Popup);
			// 
			// mnuAddList
			// 
			this.mnuAddList.Index = 0;
			this.mnuAddList.Text = "添加列表(&A)";
			this.mnuAddList.Click += new System.EventHandler(this.lnkAddList_Click);
			// 
			// mnuSeparator3
			// 
			this.mnuSeparator3.Index = 1;
			this.mnuSeparator3.Text = "-";
			// 
			// mnuMoveInList
			// 
			this.mnuMoveInList.Index = 2;
			this.mnuMoveInList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuLMoveToTop,
			this.mnuLMoveUp,
			this.mnuLMoveDown,
			this.mnuLMoveToEnd});
			this.mnuMoveInList.Text = "调整顺序(&M)";
			// 
			// mnuLMoveToTop
			// 
			this.mnuLMoveToTop.Index = 0;
			this.mnuLMoveToTop.Text = "移至顶部(&T)";
			this.mnuLMoveToTop.Click += new System.EventHandler(this.mnuLMoveToTop_Click);
			// 
			// mnuLMoveUp
			// 
			this.mnuLMoveUp.Index = 1;
			this.mnuLMoveUp.Text = "上移(&U)";
			this.mnuLMoveUp.Click += new System.EventHandler(this.mnuLMoveUp_Click);
			// 
			// mnuLMoveDown
			// 
			this.mnuLMoveDown.Index = 2;
			this.mnuLMoveDown.Text = "下移(&D)";
			this.mnuLMoveDown.Click += new System.EventHandler(this.mnuLMoveDown_Click);
			// 
			// mnuLMoveToEnd
			// 
			this.mnuLMoveToEnd.Index = 3;
			this.mnuLMoveToEnd.Text = "移至底部(&E)";
			this.mnuLMoveToEnd.Click += new System.EventHandler(this.mnuLMoveToEnd_Click);
			// 
			// mnuListRename
			// 
			this.mnuListRename.Index = 3;
			this.mnuListRename.Text = "重命名(&R)";
			this.mnuListRename.Click += new System.EventHandler(this.mnuListRename_Click);
			// 
			// mnuListDelete
			// 
			this.mnuListDelete.Index = 4;
			this.mnuListDelete.Text = "删除列表(&D)";
			this.mnuListDelete.Click += new System.EventHandler(this.mnuListDelete_Click);
			// 
			// mnuSeparator4
			// 
			this.mnuSeparator4.Index = 5;
			this.mnuSeparator4.Text = "-";
			// 
			// mnuListOutput
			// 
			this.mnuListOutput.Index = 6;
			this.mnuListOutput.Text = "导出列表(&O)...";
			this.mnuListOutput.Click += new System.EventHandler(this.mnuListOutput_Click);
			// 
			// mnuListInput
			// 
			this.mnuListInput.Index = 7;
			this.mnuListInput.Text = "从文件中导入(&I)...";
			this.mnuListInput.Click += new System.EventHandler(this.mnuListInput_Click);
			// 
			// nfyMain
			// 
			this.nfyMain.ContextMenu = this.mnuNotify;
			this.nfyMain.Icon = ((System.Drawing.Icon)(resources.GetObject("nfyMain.Icon")));
			this.nfyMain.Text = "谷歌音乐盒";
			this.nfyMain.Visible = true;
			this.nfyMain.DoubleClick += new System.EventHandler(this.nfyMain_DoubleClick);
			// 
			// mnuNotify
			// 
			this.mnuNotify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuMainVisible,
			this.mnuPlayControl,
			this.menuItem2,
			this.mnuVolumeControl,
			this.mnuPlayMode,
			this.menuItem21,
			this.mnuConfig,
			this.mnuDesktopLyric,
			this.menuItem23,
			this.mnuFeedback,
			this.mnuHelp,
			this.mnuAbout,
			this.menuItem27,
			this.mnuExit});
			this.mnuNotify.Popup += new System.EventHandler(this.mnuNotify_Popup);
			// 
			// mnuMainVisible
			// 
			this.mnuMainVisible.Index = 0;
			this.mnuMainVisible.Text = "隐藏主窗口(&V)";
			this.mnuMainVisible.Click += new System.EventHandler(this.nfyMain_DoubleClick);
			// 
			// mnuPlayControl
			// 
			this.mnuPlayControl.Index = 1;
			this.mnuPlayControl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuPlayPause,
			this.menuItem6,
			this.mnuFR5,
			this.mnuFF5,
			this.menuItem9,
			this.mnuPrevious,
			this.mnuNext});
			this.mnuPlayControl.Text = "播放控制(&C)";
			// 
			// mnuPlayPause
			// 
			this.mnuPlayPause.Index = 0;
			this.mnuPlayPause.Text = "播放/暂停(&P)";
			this.mnuPlayPause.Click += new System.EventHandler(this.btnPlayPause_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "-";
			// 
			// mnuFR5
			// 
			this.mnuFR5.Index = 2;
			this.mnuFR5.Text = "快退5秒(&B)";
			this.mnuFR5.Click += new System.EventHandler(this.mnuFR5_Click);
			// 
			// mnuFF5
			// 
			this.mnuFF5.Index = 3;
			this.mnuFF5.Text = "快进5秒(&F)";
			this.mnuFF5.Click += new System.EventHandler(this.mnuFF5_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 4;
			this.menuItem9.Text = "-";
			// 
			// mnuPrevious
			// 
			this.mnuPrevious.Index = 5;
			this.mnuPrevious.Text = "上一首(&R)";
			this.mnuPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// mnuNext
			// 
			this.mnuNext.Index = 6;
			this.mnuNext.Text = "下一首(&N)";
			this.mnuNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// mnuVolumeControl
			// 
			this.mnuVolumeControl.Index = 3;
			this.mnuVolumeControl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuVolumeAdd,
			this.mnuVolumeDecrease,
			this.menuItem15,
			this.mnuMute});
			this.mnuVolumeControl.Text = "音量控制(&O)";
			this.mnuVolumeControl.Popup += new System.EventHandler(this.mnuVolumeControl_Popup);
			// 
			// mnuVolumeAdd
			// 
			this.mnuVolumeAdd.Index = 0;
			this.mnuVolumeAdd.Text = "增大(&A)";
			this.mnuVolumeAdd.Click += new System.EventHandler(this.mnuVolumeAdd_Click);
			// 
			// mnuVolumeDecrease
			// 
			this.mnuVolumeDecrease.Index = 1;
			this.mnuVolumeDecrease.Text = "减小(&D)";
			this.mnuVolumeDecrease.Click += new System.EventHandler(this.mnuVolumeDecrease_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 2;
			this.menuItem15.Text = "-";
			// 
			// mnuMute
			// 
			this.mnuMute.Index = 3;
			this.mnuMute.Text = "静音(&M)";
			this.mnuMute.Click += new System.EventHandler(this.btnMute_Click);
			// 
			// mnuPlayMode
			// 
			this.mnuPlayMode.Index = 4;
			this.mnuPlayMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuRandomPlay,
			this.mnuForall,
			this.mnuaFor});
			this.mnuPlayMode.Text = "播放模式(&M)";
			this.mnuPlayMode.Popup += new System.EventHandler(this.mnuPlayMode_Popup);
			// 
			// mnuRandomPlay
			// 
			this.mnuRandomPlay.Index = 0;
			this.mnuRandomPlay.RadioCheck = true;
			this.mnuRandomPlay.Text = "随机播放(&R)";
			this.mnuRandomPlay.Click += new System.EventHandler(this.btnRandom_Click);
			// 
			// mnuForall
			// 
			this.mnuForall.Index = 1;
			this.mnuForall.RadioCheck = true;
			this.mnuForall.Text = "列表循环(&L)";
			this.mnuForall.Click += new System.EventHandler(this.btnforAll_Click);
			// 
			// mnuaFor
			// 
			this.mnuaFor.Index = 2;
			this.mnuaFor.RadioCheck = true;
			this.mnuaFor.Text = "单曲循环(&I)";
			this.mnuaFor.Click += new System.EventHandler(this.btnaFor_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 5;
			this.menuItem21.Text = "-";
			// 
			// mnuConfig
			// 
			this.mnuConfig.Index = 6;
			this.mnuConfig.Text = "系统设置(&S)";
			this.mnuConfig.Click += new System.EventHandler(this.mnuConfig_Click);
			// 
			// mnuDesktopLyric
			// 
			this.mnuDesktopLyric.Index = 7;
			this.mnuDesktopLyric.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuDesktopLyricConfig,
			this.menuItem1,
			this.mnuDLyricTransparent,
			this.mnuDefaultSkin,
			this.mnuKalaOK,
			this.mnuLockDesktopLyric,
			this.mnuShowOrHideDesktopLyric});
			this.mnuDesktopLyric.Text = "桌面歌词(&D)";
			this.mnuDesktopLyric.Popup += new System.EventHandler(this.mnuDesktopLyric_Popup);
			// 
			// mnuDesktopLyricConfig
			// 
			this.mnuDesktopLyricConfig.Index = 0;
			this.mnuDesktopLyricConfig.Text = "配置桌面歌词(&C)";
			this.mnuDesktopLyricConfig.Click += new System.EventHandler(this.mnuDesktopLyricConfig_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// mnuDLyricTransparent
			// 
			this.mnuDLyricTransparent.Index = 2;
			this.mnuDLyricTransparent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuDLTransparentOptions,
			this.menuItem3,
			this.menuItem4,
			this.menuItem5,
			this.menuItem7,
			this.menuItem8,
			this.menuItem10,
			this.menuItem11,
			this.menuItem12,
			this.menuItem13,
			this.menuItem14,
			this.menuItem16});
			this.mnuDLyricTransparent.Text = "透明度(&T)";
			this.mnuDLyricTransparent.Popup += new System.EventHandler(this.mnuDLyricTransparent_Popup);
			// 
			// mnuDLTransparentOptions
			// 
			this.mnuDLTransparentOptions.Index = 0;
			this.mnuDLTransparentOptions.Text = "详细设置(&O)";
			this.mnuDLTransparentOptions.Click += new System.EventHandler(this.mnuDesktopLyricConfig_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "1&00%";
			this.menuItem4.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "&90%";
			this.menuItem5.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.Text = "&80%";
			this.menuItem7.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 5;
			this.menuItem8.Text = "&70%";
			this.menuItem8.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 6;
			this.menuItem10.Text = "&60%";
			this.menuItem10.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 7;
			this.menuItem11.Text = "&50%";
			this.menuItem11.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 8;
			this.menuItem12.Text = "&40%";
			this.menuItem12.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 9;
			this.menuItem13.Text = "&30%";
			this.menuItem13.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 10;
			this.menuItem14.Text = "&20%";
			this.menuItem14.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 11;
			this.menuItem16.Text = "&10%";
			this.menuItem16.Click += new System.EventHandler(this.QuickSetDLTransparent);
			// 
			// mnuDefaultSkin
			// 
			this.mnuDefaultSkin.Index = 3;
			this.mnuDefaultSkin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuDefaultSkin1,
			this.mnuDefaultSkin2,
			this.mnuDefaultSkin3});
			this.mnuDefaultSkin.Text = "预设方案(&D)";
			this.mnuDefaultSkin.Popup += new System.EventHandler(this.mnuDefaultSkin_Popup);
			// 
			// mnuDefaultSkin1
			// 
			this.mnuDefaultSkin1.Index = 0;
			this.mnuDefaultSkin1.Text = "蓝色天空(&1)";
			this.mnuDefaultSkin1.Click += new System.EventHandler(this.mnuDefaultSkin1_Click);
			// 
			// mnuDefaultSkin2
			// 
			this.mnuDefaultSkin2.Index = 1;
			this.mnuDefaultSkin2.Text = "深秋物语(&2)";
			this.mnuDefaultSkin2.Click += new System.EventHandler(this.mnuDefaultSkin2_Click);
			// 
			// mnuDefaultSkin3
			// 
			this.mnuDefaultSkin3.Index = 2;
			this.mnuDefaultSkin3.Text = "桃花盛开(&3)";
			this.mnuDefaultSkin3.Click += new System.EventHandler(this.mnuDefaultSkin3_Click);
			// 
			// mnuKalaOK
			// 
			this.mnuKalaOK.Index = 4;
			this.mnuKalaOK.Text = "显示卡拉O&K效果";
			this.mnuKalaOK.Click += new System.EventHandler(this.mnuKalaOK_Click);
			// 
			// mnuLockDesktopLyric
			// 
			this.mnuLockDesktopLyric.Index = 5;
			this.mnuLockDesktopLyric.Text = "锁定桌面歌词(&L)";
			this.mnuLockDesktopLyric.Click += new System.EventHandler(this.mnuLockDesktopLyric_Click);
			// 
			// mnuShowOrHideDesktopLyric
			// 
			this.mnuShowOrHideDesktopLyric.Index = 6;
			this.mnuShowOrHideDesktopLyric.Text = "隐藏桌面歌词(&S)";
			this.mnuShowOrHideDesktopLyric.Click += new System.EventHandler(this.mnuShowOrHideDesktopLyric_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 8;
			this.menuItem23.Text = "-";
			// 
			// mnuFeedback
			// 
			this.mnuFeedback.Index = 9;
			this.mnuFeedback.Text = "意见反馈(&F)";
			this.mnuFeedback.Click += new System.EventHandler(this.mnuFeedback_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 10;
			this.mnuHelp.Text = "帮助(&H)";
			this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 11;
			this.mnuAbout.Text = "关于(&A)";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// menuItem27
			// 
			this.menuItem27.Index = 12;
			this.menuItem27.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 13;
			this.mnuExit.Text = "退出(&E)";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// timer5
			// 
			this.timer5.Interval = 5000;
			this.timer5.Tick += new System.EventHandler(this.timer5_Tick);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// backgroundWorker2
			// 
			this.backgroundWorker2.WorkerSupportsCancellation = true;
			this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "arrow.png");
			this.imageList2.Images.SetKeyName(1, "noarrow.png");
			// 
			// btnEQ
			// 
			this.btnEQ.Image = ((System.Drawing.Bitmap)(resources.GetObject("btnEQ.Image")));
			this.btnEQ.Location = new System.Drawing.Point(644, 101);
			this.btnEQ.Name = "btnEQ";
			this.btnEQ.ShowArrow = false;
			this.btnEQ.Size = new System.Drawing.Size(24, 24);
			this.btnEQ.TabIndex = 21;
			this.btnEQ.TextOffset = new System.Drawing.Point(0, 0);
			this.tp.SetToolTip(this.btnEQ, "均衡器");
			this.btnEQ.Click += new System.EventHandler(this.btnEQ_Click);
			// 
			// btnShowHideDesktopLyric
			// 
			this.btnShowHideDesktopLyric.Image = res.DesktopLyric;
			this.btnShowHideDesktopLyric.Location = new System.Drawing.Point(674, 101);
			this.btnShowHideDesktopLyric.Name = "btnShowHideDesktopLyric";
			this.btnShowHideDesktopLyric.ShowArrow = false;
			this.btnShowHideDesktopLyric.Size = new System.Drawing.Size(24, 24);
			this.btnShowHideDesktopLyric.TabIndex = 20;
			this.btnShowHideDesktopLyric.TextOffset = new System.Drawing.Point(0, 0);
			this.tp.SetToolTip(this.btnShowHideDesktopLyric, "桌面歌词");
			this.btnShowHideDesktopLyric.Click += new System.EventHandler(this.mnuShowOrHideDesktopLyric_Click);
			// 
			// btnGotoMiniMode
			// 
			this.btnGotoMiniMode.Image = ((System.Drawing.Bitmap)(resources.GetObject("btnGotoMiniMode.Image")));
			this.btnGotoMiniMode.Location = new System.Drawing.Point(704, 101);
			this.btnGotoMiniMode.Name = "btnGotoMiniMode";
			this.btnGotoMiniMode.ShowArrow = false;
			this.btnGotoMiniMode.Size = new System.Drawing.Size(24, 24);
			this.btnGotoMiniMode.TabIndex = 19;
			this.btnGotoMiniMode.TextOffset = new System.Drawing.Point(0, 0);
			this.tp.SetToolTip(this.btnGotoMiniMode, "切换至迷你模式");
			this.btnGotoMiniMode.Click += new System.EventHandler(this.btnGotoMiniMode_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.BackgroundImage")));
			this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnSearch.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.DowningImage")));
			this.btnSearch.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.EnterImage")));
			this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
			this.btnSearch.Location = new System.Drawing.Point(546, 107);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.NormalImage")));
			this.btnSearch.Size = new System.Drawing.Size(13, 13);
			this.btnSearch.TabIndex = 6;
			this.btnSearch.TabStop = false;
			this.tp.SetToolTip(this.btnSearch, "搜索");
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// mnuLyricShow
			// 
			this.mnuLyricShow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuLyricsOffset,
			this.menuItem26,
			this.menuItem17,
			this.menuItem18});
			// 
			// mnuLyricsOffset
			// 
			this.mnuLyricsOffset.Index = 0;
			this.mnuLyricsOffset.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnuAllAdvance,
			this.mnuAllPostpone,
			this.menuItem19,
			this.menuItem20,
			this.menuItem22,
			this.menuItem24,
			this.menuItem25});
			this.mnuLyricsOffset.Text = "调整歌词(&O)";
			// 
			// mnuAllAdvance
			// 
			this.mnuAllAdvance.Index = 0;
			this.mnuAllAdvance.Text = "全部提前0.5s";
			// 
			// mnuAllPostpone
			// 
			this.mnuAllPostpone.Index = 1;
			this.mnuAllPostpone.Text = "全部推迟0.5s";
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 2;
			this.menuItem19.Text = "-";
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 3;
			this.menuItem20.Text = "本句提前0.5s";
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 4;
			this.menuItem22.Text = "本句推迟0.5s";
			// 
			// menuItem24
			// 
			this.menuItem24.Index = 5;
			this.menuItem24.Text = "-";
			// 
			// menuItem25
			// 
			this.menuItem25.Index = 6;
			this.menuItem25.Text = "自定义(&C)...";
			// 
			// menuItem26
			// 
			this.menuItem26.Index = 1;
			this.menuItem26.Text = "复制歌词(&C)";
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 2;
			this.menuItem17.Text = "-";
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 3;
			this.menuItem18.Text = "淡入淡出效果(&F)";
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(740, 507);
			this.Controls.Add(this.btnEQ);
			this.Controls.Add(this.btnShowHideDesktopLyric);
			this.Controls.Add(this.btnGotoMiniMode);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "谷歌音乐盒";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.TextChanged += new System.EventHandler(this.frmMain_TextChanged);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnMute)).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnaFor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnforAll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRandom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spliter2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spliter1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnLyrics)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnRing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnDownload)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNext)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPlayPause)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnPrevious)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel7.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel9.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.expLists)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.expTopiclistingdir)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.expChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
