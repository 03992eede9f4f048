using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace GMusicBox.Core
{
    /// <summary>
    /// Downloads one file over HTTP on its own thread; the events are raised on that thread.
    /// While a transfer runs, FileName + ".cfg" holds its address and full length, so that a
    /// stopped transfer resumes with a Range request; the .cfg goes when the file is whole.
    /// </summary>
    public class Downloader
    {
        /// <summary>
        /// Marks one transfer; Stop or a new Start cancels it, and a cancelled transfer raises no
        /// event.
        /// </summary>
        private class Transfer
        {
            public volatile bool Cancelled;
            public HttpWebRequest Request;
            public Stopwatch Since = Stopwatch.StartNew();
        }

        private Transfer current;

        public string Url { get; set; }
        public string FileName { get; set; }
        public int DownloadedSize { get; set; }
        public int FileLength { get; set; }
        public bool IsDownloadStarted { get; set; }
        public bool IsDownloadCompleted { get; set; }

        /// <summary>
        /// 连接成功，文件长度已知
        /// </summary>
        public event EventHandler Connected;
        /// <summary>
        /// 地址为空、连接被拒绝或传输中断
        /// </summary>
        public event EventHandler ConnectFailed;
        /// <summary>
        /// 文件下载完成
        /// </summary>
        public event EventHandler DownloadCompleted;

        /// <summary>
        /// 开始下载，或从 .cfg 记录的位置继续下载
        /// </summary>
        public void Start()
        {
            Start(-1, 0);
        }

        /// <summary>
        /// Downloads the bytes from..to-1 (to 0: to the end) into the file, dropping what lay
        /// beyond from. A negative from resumes after what is on disk when the .cfg is there.
        /// </summary>
        public void Start(long from, long to)
        {
            Stop();
            Transfer t = new Transfer();
            current = t;
            IsDownloadCompleted = false;
            // Set before the thread runs: frmDownloader.StartDownload waits for it.
            IsDownloadStarted = true;
            string url = Url, file = FileName;
            Thread th = new Thread(() => Run(t, url, file, from, to));
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// 暂停下载；已下载的部分和 .cfg 文件保留
        /// </summary>
        public void Stop()
        {
            Transfer t = current;
            current = null;
            IsDownloadStarted = false;
            if (t == null) return;
            t.Cancelled = true;
            try
            {
                if (t.Request != null) t.Request.Abort();
            }
            catch { }
        }

        private void Run(Transfer t, string url, string file, long from, long to)
        {
            try
            {
                string cfg = file + ".cfg";
                long total = 0;
                if (from < 0)
                {
                    from = 0;
                    if (File.Exists(cfg) && File.Exists(file))
                    {
                        string[] c = File.ReadAllLines(cfg);
                        total = long.Parse(c[1]);
                        from = Math.Min(new FileInfo(file).Length, total);
                    }
                }
                if (string.IsNullOrEmpty(url)) throw new ArgumentNullException("url");
                if (total > 0 && from >= total)
                {
                    Finish(t, cfg, total);
                    return;
                }
                t.Request = (HttpWebRequest)WebRequest.Create(url);
                if (t.Cancelled) return;
                // The save folder (the default Downloads folder, or one typed in the dialog) may
                // not exist yet.
                Helper.CreateDirectory(file);
                if (to > 0) t.Request.AddRange(from, to - 1);
                else if (from > 0) t.Request.AddRange(from);
                using (HttpWebResponse resp = (HttpWebResponse)t.Request.GetResponse())
                using (Stream s = resp.GetResponseStream())
                {
                    // A server that ignores the range sends the whole file from byte 0.
                    if (resp.StatusCode != HttpStatusCode.PartialContent) from = 0;
                    total = from + resp.ContentLength;
                    if (t.Cancelled) return;
                    File.WriteAllLines(cfg, new string[] { url, total.ToString() });
                    FileLength = (int)total;
                    DownloadedSize = (int)from;
                    Raise(t, Connected);
                    using (FileStream fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                    {
                        fs.SetLength(from);
                        fs.Position = from;
                        byte[] buf = new byte[8192];
                        int n;
                        while ((n = s.Read(buf, 0, buf.Length)) > 0)
                        {
                            if (t.Cancelled) return;
                            fs.Write(buf, 0, n);
                            // Flushed at once so that the audio engine can read the file as it grows.
                            fs.Flush();
                            DownloadedSize += n;
                        }
                    }
                }
                if (t.Cancelled) return;
                if (DownloadedSize < total) throw new IOException("传输中断");
                Finish(t, cfg, total);
            }
            catch
            {
                Raise(t, ConnectFailed);
            }
        }

        private void Finish(Transfer t, string cfg, long total)
        {
            File.Delete(cfg);
            FileLength = (int)total;
            DownloadedSize = (int)total;
            IsDownloadCompleted = true;
            Raise(t, DownloadCompleted);
        }

        /// <summary>
        /// Raises an event of the transfer unless it was cancelled, no sooner than 100 ms after
        /// Start: frmDownloader.StartDownload marks its task as downloading only after Start has
        /// returned, and its handlers ignore an event that comes before (a null address fails at
        /// once, a small lyric file is whole within milliseconds): the task would hang.
        /// </summary>
        private void Raise(Transfer t, EventHandler e)
        {
            long wait = 100 - t.Since.ElapsedMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
            if (!t.Cancelled && e != null) e(this, EventArgs.Empty);
        }
    }
}
