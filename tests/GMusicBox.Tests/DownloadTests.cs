/*
 * Drives the download manager form the way frmMain.AddTask queues downloads, against the music
 * service the fixture runs. Run shows a frmDownloader, adds tasks and starts them, and records the
 * downloader's connect, failure and completion events as text in a queue. Each test pumps the
 * message loop until the awaited events are in, then checks files on disk, grid cells and
 * progress-bar colours, and the tasks a fresh frmDownloader loads. Served fetches the bytes the
 * service hands out, so downloaded files are compared byte for byte. MusicServiceFixture.Slowly
 * slows transfers so that pause, restart and delete act while a download is under way.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using GMusicBox.Core;
using MusicServer;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>
    /// The download manager as frmMain.AddTask drives it, against the music service stand-in.
    /// </summary>
    public class DownloadTests : IClassFixture<MusicServiceFixture>
    {
        /// <summary>
        /// Per-instance download folder, ending in a backslash so that Task can append a bare file
        /// name.
        /// </summary>
        readonly string dir;
        /// <summary>
        /// Static, so the warm-up below runs once for all tests of the class rather than once per
        /// test instance.
        /// </summary>
        static bool warm;

        public DownloadTests(MusicServiceFixture fx)
        {
            // The GUID in "N" form (32 hex digits, no hyphens) keeps each test's folder apart from
            // the others'.
            dir = TestEnv.Init() + @"\Downloads" + Guid.NewGuid().ToString("N") + @"\";
            Helper.CreateDirectory(TestEnv.Init() + @"\Config\Downloads.xml");
            if (!warm)
            {
                // Once: a cold first run (JIT, fonts, first request) lasts until the form's first
                // one-second tick, whose cell updates race those of the downloader's thread.
                warm = true;
                ConcurrentQueue<string> events = new ConcurrentQueue<string>();
                frmDownloader fd = Run(events, Task("s24", "warm.lrc", true));
                TestEnv.Pump(() => events.Contains("completed"));
                // The warm-up form is disposed before Downloads.xml is deleted below.
                fd.Dispose();
            }
            File.Delete(TestEnv.Init() + @"\Config\Downloads.xml");
        }


        static byte[] Served(string id)
        {
            // Goes through the same service address as the program; the result is what a finished
            // song file must equal.
            return new WebClient().DownloadData("http://www.google.cn/music/file?id=" + id);
        }

        static DataGridView Grid(frmDownloader fd)
        {
            // Single throws on zero or several grids, so a changed form layout fails here.
            return fd.Controls.OfType<DataGridView>().Single();
        }

        /// <summary>The colour near the right end of a row's progress bar.</summary>
        static Color BarEnd(frmDownloader fd, int row)
        {
            // Cell 3 holds the progress bar as a Bitmap. The pixel 4 from its right edge, at y 7,
            // is green when the bar is full, red on error, and grey (R = G = B) while part of it
            // is still empty, as the tests assert.
            Bitmap b = (Bitmap)Grid(fd).Rows[row].Cells[3].Value;
            return b.GetPixel(b.Width - 4, 7);
        }

        /// <summary>
        /// Adds the tasks and starts them, as frmMain.AddTask does. The events are recorded after
        /// the form's own handlers, which may have started the next task; a connection is recorded
        /// with the number of tasks completed by then and the byte it starts from.
        /// </summary>
        static frmDownloader Run(ConcurrentQueue<string> events, params DownloadTask[] tasks)
        {
            frmDownloader fd = new frmDownloader();
            // Records, e.g., "…Postcard.mp3 after 2 from 0" for a third task that starts from
            // scratch after two completions.
            fd.dwr.Connected += (s, e) => events.Enqueue(fd.dwr.FileName + " after " + fd.dt.Count(t => t.IsCompleted) + " from " + fd.dwr.DownloadedSize);
            fd.dwr.ConnectFailed += (s, e) => events.Enqueue("failed");
            fd.dwr.DownloadCompleted += (s, e) => events.Enqueue("completed");
            fd.Show();
            // Adding the tasks, then AddRow, then RefreshTask, repeats the sequence
            // frmMain.AddTask uses.
            fd.dt.AddRange(tasks);
            fd.AddRow();
            fd.RefreshTask();
            return fd;
        }

        DownloadTask Task(string id, string file, bool lyrics = false)
        {
            return new DownloadTask(Song.Create(id)) { FileName = dir + file, IsLyrics = lyrics };
        }

        [Fact]
        public void TasksDownloadOneAfterAnotherAndAreSavedAsDone()
        {
            ConcurrentQueue<string> events = new ConcurrentQueue<string>();
            frmDownloader fd = Run(events, Task("s24", "Morning Bell.mp3"), Task("s24", "Morning Bell.lrc", true), Task("s26", "Postcard.mp3"));
            TestEnv.Pump(() => events.Count(e => e == "completed") == 3);

            // One at a time: each starts after the ones before it have completed.
            string[] names = fd.dt.Select(t => t.FileName).ToArray();
            // Task i must connect after exactly i completions and from byte 0. Completion entries
            // are filtered out first.
            Assert.Equal(names.Select((n, i) => n + " after " + i + " from 0"), events.Where(e => e != "completed"));
            Assert.Equal(Served("s24"), File.ReadAllBytes(names[0]));
            Assert.Contains("[00:13.00][00:18.50]Good morning, good morning", File.ReadAllText(names[1]));
            Assert.Equal(Served("s26"), File.ReadAllBytes(names[2]));
            // No .cfg file is left beside any finished file. The pause test shows that one exists
            // while a download is paused.
            Assert.DoesNotContain(names, n => File.Exists(n + ".cfg"));
            for (int i = 0; i < 3; i++)
            {
                // Cell 5 holds the status; 已完成 marks a finished task.
                Assert.Equal("已完成", Grid(fd).Rows[i].Cells[5].Value);
                Color c = BarEnd(fd, i);
                Assert.True(c.G > c.R && c.G > c.B, "full green bar");
            }
            fd.Dispose();

            frmDownloader again = new frmDownloader();
            // A new form reloads the saved tasks in order, with their lyric flags and finished
            // state. Cell 2 shows the size as formatted by Helper.GetStringFromBytes.
            Assert.Equal(names, again.dt.Select(t => t.FileName));
            Assert.Equal(new[] { false, true, false }, again.dt.Select(t => t.IsLyrics));
            Assert.True(again.dt.All(t => t.IsCompleted && !t.IsDownloading));
            Assert.Equal(Helper.GetStringFromBytes(Served("s26").Length), Grid(again).Rows[2].Cells[2].Value);
            Assert.Equal("已完成", Grid(again).Rows[2].Cells[5].Value);
            again.Dispose();
        }

        [Fact]
        public void ASongThatCannotBeDownloadedEndsAsAnErrorAndTheNextRuns()
        {
            // s04 may not be downloaded: its address is null.
            ConcurrentQueue<string> events = new ConcurrentQueue<string>();
            frmDownloader fd = Run(events, Task("s04", "慢慢走.mp3"), Task("s24", "Morning Bell.mp3"));
            // Neither 开始/暂停 on the next row while the first connects, nor 重新下载 of the first
            // once it is under way but its length is not known, starts a second transfer.
            Grid(fd).Rows[1].Selected = true;
            // Clicked while row 0 is still connecting.
            fd.Controls.OfType<GButton>().Single(b => b.Text == "开始/暂停").PerformClick();
            bool restarted = false;
            // Fires on every cell change. The restarted flag makes it click 重新下载 only once: on the
            // first change after task 0 is downloading.
            Grid(fd).CellValueChanged += (s, e) =>
            {
                if (!fd.dt[0].IsDownloading || restarted) return;
                restarted = true;
                Grid(fd).ClearSelection();
                Grid(fd).Rows[0].Selected = true;
                fd.Controls.OfType<GButton>().Single(b => b.Text == "重新下载").PerformClick();
            };
            // Waits for three events. The assertion below then demands exactly these three, so any
            // extra transfer from either click would show up as an extra connect entry.
            TestEnv.Pump(() => events.Count == 3);
            Assert.True(restarted);

            Assert.Equal(new[] { "failed", fd.dt[1].FileName + " after 1 from 0", "completed" }, events);
            Assert.True(fd.dt.All(t => t.IsCompleted && !t.IsDownloading));

            // The failed row shows 错误 and a red bar end, yet counts as completed, and the next
            // task still runs.
            Assert.Equal("错误", Grid(fd).Rows[0].Cells[5].Value);
            Color c = BarEnd(fd, 0);
            Assert.True(c.R > c.G && c.R > c.B, "red bar");
            Assert.Equal("已完成", Grid(fd).Rows[1].Cells[5].Value);
            Assert.Equal(Served("s24"), File.ReadAllBytes(fd.dt[1].FileName));
            fd.Dispose();
        }

        [Fact]
        public void APausedDownloadResumesToTheSameBytes()
        {
            // Transfers are slowed to 40000 here, shown below as some 39 KB/s, so that the pause
            // lands mid-file.
            MusicServiceFixture.Slowly(40000, slow =>
            {
                ConcurrentQueue<string> events = new ConcurrentQueue<string>();
                frmDownloader fd = Run(events, Task("s26", "Postcard.mp3"));
                Button startPause = fd.Controls.OfType<GButton>().Single(b => b.Text == "开始/暂停");
                Grid(fd).Rows[0].Selected = true;
                // Speed and time left shown each second (some 39 KB/s and a few seconds).
                TestEnv.Pump(() => (string)Grid(fd).Rows[0].Cells[4].Value != "0 KB/s");
                Assert.Matches("^[1-9][0-9]* KB/s$", (string)Grid(fd).Rows[0].Cells[4].Value);
                Assert.Matches("^00:00:[0-5][0-9]$", (string)Grid(fd).Rows[0].Cells[5].Value);
                Color c = BarEnd(fd, 0);
                // A grey bar end means the bar is not yet full.
                Assert.True(c.R == c.G && c.G == c.B, "part of the bar empty");

                startPause.PerformClick();
                Assert.False(fd.dwr.IsDownloadStarted);
                Assert.True(File.Exists(fd.dt[0].FileName + ".cfg"));
                // File length is read 300 ms apart, with events handled in between. An equal
                // length shows that nothing is written after the pause.
                System.Threading.Thread.Sleep(300);
                long size = new FileInfo(fd.dt[0].FileName).Length;
                System.Threading.Thread.Sleep(300);
                Application.DoEvents();
                Assert.Equal(size, new FileInfo(fd.dt[0].FileName).Length);
                Assert.False(fd.dt[0].IsCompleted);

                startPause.PerformClick();
                TestEnv.Pump(() => events.Contains("completed"));
                Assert.True(fd.dt[0].IsCompleted);
                // Resumed where it stopped (a Range request), not fetched again from the start.
                Assert.Equal(new[] { " from 0", " from " + size }, events.Where(e => e != "completed").Select(e => e.Substring(e.IndexOf(" from"))));
                Assert.Equal(Served("s26"), File.ReadAllBytes(fd.dt[0].FileName));
                fd.Dispose();
            });
        }

        [Fact]
        public void RestartAndDeleteActOnEachSelectedRow()
        {
            MusicServiceFixture.Slowly(40000, slow =>
            {
                ConcurrentQueue<string> events = new ConcurrentQueue<string>();
                frmDownloader fd = Run(events, Task("s24", "Morning Bell.lrc", true), Task("s26", "Postcard.mp3"), Task("s25", "小夜曲.lrc", true));
                DataGridView grid = Grid(fd);
                // Clears the selection first, so that only the listed rows are selected when the
                // button is clicked.
                Action<string, int[]> click = (text, rows) =>
                {
                    grid.ClearSelection();
                    foreach (int r in rows) grid.Rows[r].Selected = true;
                    fd.Controls.OfType<GButton>().Single(b => b.Text == text).PerformClick();
                };
                // A lyric done, restarted while the song downloads, comes again after it.
                TestEnv.Pump(() => fd.dt[1].IsDownloading);
                // Restarts the finished lyric in row 0 while row 1 downloads. Its status resets to
                // 00:00:00 at once.
                click("重新下载", new[] { 0 });
                Assert.Equal("00:00:00", grid.Rows[0].Cells[5].Value);
                // Four completions: the three tasks plus the restarted lyric.
                TestEnv.Pump(() => events.Count(e => e == "completed") == 4);
                // Two rows restarted at once, with nothing downloading, come one after the other.
                click("重新下载", new[] { 2, 0 });
                // Six completions: the earlier four plus both restarted rows.
                TestEnv.Pump(() => events.Count(e => e == "completed") == 6);
                Assert.Contains("Good morning", File.ReadAllText(fd.dt[0].FileName));
                Assert.Contains("晚风轻轻唱", File.ReadAllText(fd.dt[2].FileName));
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("已完成", r.Cells[5].Value));

                // Two rows deleted at once: the one between them stays.
                click("删除", new[] { 2, 0 });
                // Rows 2 and 0, selected in that order, are both removed, and Postcard.mp3 is
                // left.
                Assert.Equal(new[] { "Postcard.mp3" }, fd.dt.Select(t => Path.GetFileName(t.FileName)));
                Assert.Equal("Postcard.mp3", grid.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
                fd.Dispose();
            });
        }

        [Fact]
        public void RestartingTheActiveDownloadFetchesItAgainAndDeletingItStartsTheNext()
        {
            MusicServiceFixture.Slowly(40000, slow =>
            {
                ConcurrentQueue<string> events = new ConcurrentQueue<string>();
                frmDownloader fd = Run(events, Task("s26", "Postcard.mp3"), Task("s24", "Morning Bell.mp3"));
                Grid(fd).Rows[0].Selected = true;
                // Waits past 20000 bytes, so the restart hits a transfer that is under way.
                TestEnv.Pump(() => fd.dwr.DownloadedSize > 20000);
                fd.Controls.OfType<GButton>().Single(b => b.Text == "重新下载").PerformClick();
                TestEnv.Pump(() => events.Count == 2);
                // Both events are the same connect text, "after 0 from 0": the restart fetches the
                // file again from byte 0 rather than resuming.
                Assert.Equal(new[] { fd.dt[0].FileName + " after 0 from 0" }, events.Distinct());

                // Row 0, the active download, is still selected. Deleting it lets the next task
                // start and complete.
                fd.Controls.OfType<GButton>().Single(b => b.Text == "删除").PerformClick();
                TestEnv.Pump(() => events.Contains("completed"));
                Assert.Equal(new[] { "Morning Bell.mp3" }, fd.dt.Select(t => Path.GetFileName(t.FileName)));
                Assert.Equal(Served("s24"), File.ReadAllBytes(fd.dt[0].FileName));
                fd.Dispose();
                // A new form loads a single task, so the deletion was saved.
                frmDownloader again = new frmDownloader();
                Assert.Single(again.dt);
                again.Dispose();
            });
        }
    }
}
