/*
 * A download manager window that keeps a list of DownloadTask objects, saved to
 * Config\Downloads.xml under the settings path, and shows one grid row per task, with task i
 * always at row i. A single shared Downloader runs one task at a time. RefreshTask picks the first
 * task that is not completed whenever none is downloading or connecting. BeginDownload then hands
 * it to StartDownload on a worker thread, which points the downloader at the task, starts it and
 * enables the one-second timer. The timer fills in progress, speed and remaining time, and the
 * downloader's Connected, ConnectFailed and DownloadCompleted events update the row, call
 * RefreshTask to chain the next pending task, and save the list.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using GMusicBox.Core;
using GMusicBox.Core.Setting;

namespace GMusicBox
{
    public class frmDownloader : Form
    {
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid's column order fixes the cell indices used throughout: 0 state icon, 1 name, 2
        /// size, 3 progress image, 4 speed, 5 remaining time or status text. The timer's 1000 ms
        /// interval is what makes a byte difference between ticks a per-second speed. Every button
        /// starts disabled until dgw_SelectionChanged enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDownloader));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnOpenFolder = new GMusicBox.GButton();
            this.btnOpen = new GMusicBox.GButton();
            this.btnDelete = new GMusicBox.GButton();
            this.btnReStart = new GMusicBox.GButton();
            this.btnStartPause = new GMusicBox.GButton();
            this.dgw = new DataGridViewX();
            this.clnState = new System.Windows.Forms.DataGridViewImageColumn();
            this.clnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnProgress = new System.Windows.Forms.DataGridViewImageColumn();
            this.clnSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clnRemainTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFolder.Enabled = false;
            this.btnOpenFolder.Image = null;
            this.btnOpenFolder.Location = new System.Drawing.Point(412, 265);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.ShowArrow = false;
            this.btnOpenFolder.Size = new System.Drawing.Size(75, 23);
            this.btnOpenFolder.TabIndex = 5;
            this.btnOpenFolder.TextOffset = new System.Drawing.Point(0, 0);
            this.btnOpenFolder.Click += new System.EventHandler(this.mnuOpenFolder_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.Enabled = false;
            this.btnOpen.Image = null;
            this.btnOpen.Location = new System.Drawing.Point(493, 265);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.ShowArrow = false;
            this.btnOpen.Size = new System.Drawing.Size(65, 23);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.TextOffset = new System.Drawing.Point(0, 0);
            this.btnOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Enabled = false;
            this.btnDelete.Image = null;
            this.btnDelete.Location = new System.Drawing.Point(164, 265);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ShowArrow = false;
            this.btnDelete.Size = new System.Drawing.Size(65, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.TextOffset = new System.Drawing.Point(0, 0);
            this.btnDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // btnReStart
            // 
            this.btnReStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReStart.Enabled = false;
            this.btnReStart.Image = null;
            this.btnReStart.Location = new System.Drawing.Point(93, 265);
            this.btnReStart.Name = "btnReStart";
            this.btnReStart.ShowArrow = false;
            this.btnReStart.Size = new System.Drawing.Size(65, 23);
            this.btnReStart.TabIndex = 2;
            this.btnReStart.TextOffset = new System.Drawing.Point(0, 0);
            this.btnReStart.Click += new System.EventHandler(this.mnuRestartDownload_Click);
            // 
            // btnStartPause
            // 
            this.btnStartPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStartPause.Enabled = false;
            this.btnStartPause.Image = null;
            this.btnStartPause.Location = new System.Drawing.Point(12, 265);
            this.btnStartPause.Name = "btnStartPause";
            this.btnStartPause.ShowArrow = false;
            this.btnStartPause.Size = new System.Drawing.Size(75, 23);
            this.btnStartPause.TabIndex = 1;
            this.btnStartPause.TextOffset = new System.Drawing.Point(0, 0);
            this.btnStartPause.Click += new System.EventHandler(this.mnuStartPause_Click);
            // 
            // dgw
            // 
            this.dgw.AllowUserToAddRows = false;
            this.dgw.AllowUserToDeleteRows = false;
            this.dgw.AllowUserToResizeRows = false;
            this.dgw.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgw.BackgroundColor = System.Drawing.Color.White;
            this.dgw.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgw.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgw.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgw.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgw.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clnState,
            this.clnName,
            this.clnSize,
            this.clnProgress,
            this.clnSpeed,
            this.clnRemainTime});
            this.dgw.GridColor = System.Drawing.Color.White;
            this.dgw.Location = new System.Drawing.Point(12, 12);
            this.dgw.Name = "dgw";
            this.dgw.ReadOnly = true;
            this.dgw.RowHeadersVisible = false;
            this.dgw.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(254)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dgw.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgw.RowTemplate.Height = 23;
            this.dgw.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgw.Size = new System.Drawing.Size(546, 247);
            this.dgw.TabIndex = 0;
            this.dgw.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgw_CellMouseDown);
            this.dgw.SelectionChanged += new System.EventHandler(this.dgw_SelectionChanged);
            // 
            // clnState
            // 
            this.clnState.HeaderText = "";
            this.clnState.Name = "clnState";
            this.clnState.ReadOnly = true;
            this.clnState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.clnState.Width = 23;
            // 
            // clnName
            // 
            this.clnName.HeaderText = "文件名";
            this.clnName.Name = "clnName";
            this.clnName.ReadOnly = true;
            this.clnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.clnName.Width = 185;
            // 
            // clnSize
            // 
            this.clnSize.HeaderText = "文件大小";
            this.clnSize.Name = "clnSize";
            this.clnSize.ReadOnly = true;
            this.clnSize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.clnSize.Width = 70;
            // 
            // clnProgress
            // 
            this.clnProgress.HeaderText = "进度";
            this.clnProgress.Name = "clnProgress";
            this.clnProgress.ReadOnly = true;
            this.clnProgress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // clnSpeed
            // 
            this.clnSpeed.HeaderText = "速度";
            this.clnSpeed.Name = "clnSpeed";
            this.clnSpeed.ReadOnly = true;
            this.clnSpeed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.clnSpeed.Width = 80;
            // 
            // clnRemainTime
            // 
            this.clnRemainTime.HeaderText = "剩余时间";
            this.clnRemainTime.Name = "clnRemainTime";
            this.clnRemainTime.ReadOnly = true;
            this.clnRemainTime.Width = 65;
            // 
            // frmDownloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(570, 300);
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnReStart);
            this.Controls.Add(this.btnStartPause);
            this.Controls.Add(this.dgw);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmDownloader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下载管理器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDownloader_FormClosing);
            this.Load += new System.EventHandler(this.frmDownloader_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgw)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The one downloader that serves every task, which is why a second task cannot start while
        /// one is downloading or connecting.
        /// </summary>
        public Downloader dwr = new Downloader();
        /// <summary>
        /// Kept index-aligned with the grid rows: every insert or removal must happen in both, in
        /// the same order.
        /// </summary>
        public List<DownloadTask> dt = new List<DownloadTask>();
        private DataGridViewX dgw;
        private System.Windows.Forms.Timer timer1;
        private GButton btnStartPause;
        private GButton btnReStart;
        private GButton btnDelete;
        private GButton btnOpen;
        private GButton btnOpenFolder;
        private DataGridViewImageColumn clnState;
        private DataGridViewTextBoxColumn clnName;
        private DataGridViewTextBoxColumn clnSize;
        private DataGridViewImageColumn clnProgress;
        private DataGridViewTextBoxColumn clnSpeed;
        private DataGridViewTextBoxColumn clnRemainTime;
        /// <summary>
        /// Downloaded byte count at the previous timer tick. It is reset to 0 whenever a task
        /// starts, completes, fails or restarts, so that the first tick counts speed from zero.
        /// </summary>
        private long oldDownloadedSize = 0;
        /// <summary>
        /// Set by BeginDownload until StartDownload marks its task as downloading, so that no
        /// second one starts on the shared downloader meanwhile.
        /// </summary>
        private volatile bool connecting = false;
        public frmDownloader()
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            dwr.DownloadCompleted += new EventHandler(dwr_DownloadCompleted);
            dwr.Connected += new EventHandler(dwr_Connected);
            dwr.ConnectFailed += new EventHandler(dwr_ConnectFailed);

            // Each download element must have id, saveto and iscomplete children; isLyrics is
            // optional.
            if (System.IO.File.Exists(Settings.SettingSavePath + "\\Config\\Downloads.xml"))
            {
                XmlDocument x = new XmlDocument();
                x.Load(Settings.SettingSavePath + "\\Config\\Downloads.xml");
                XmlNodeList nodes = x.SelectSingleNode("Downloads").SelectNodes("download");
                for (int i = 0; i < nodes.Count; i++)
                {
                    DownloadTask task = new DownloadTask(Song.Create(nodes[i].SelectSingleNode("id").InnerText));

                    task.FileName = nodes[i].SelectSingleNode("saveto").InnerText;

                    // A .lrc file is taken as lyrics by default; an explicit isLyrics element read
                    // below overrides this guess.
                    if (System.IO.Path.GetExtension(task.FileName).ToLower() == ".lrc") task.IsLyrics = true;

                    task.IsCompleted = Convert.ToBoolean(nodes[i].SelectSingleNode("iscomplete").InnerText);

                    XmlNode node = nodes[i].SelectSingleNode("isLyrics");

                    if (node != null)
                        task.IsLyrics = Convert.ToBoolean(node.InnerText);

                    dt.Add(task);
                }
            }

            btnDelete.Text = "删除";
            btnOpen.Text = "打开";
            btnOpenFolder.Text = "打开文件夹";
            btnReStart.Text = "重新下载";
            btnStartPause.Text = "开始/暂停";

            this.TopMost = StandardSetting.TopMost;

            // The grid is empty here, so AddRow builds a row for every loaded task and rewrites
            // the file, and RefreshTask then starts the first pending task.
            AddRow();
            RefreshTask();
        }
        void dwr_DownloadCompleted(object sender, EventArgs e)
        {
            // The downloader raises its events on its own thread; the grid is updated on the form's.
            if (this.InvokeRequired) { this.Invoke(new EventHandler(dwr_DownloadCompleted), sender, e); return; }
            // The timer is stopped first so that no tick reads the finished downloader. The loop
            // then marks only the first downloading task whose status cell is not the error text.
            timer1.Enabled = false;

            for (int i = 0; i < dt.Count; i++)
            {
                if (dt[i].IsDownloading && dgw.Rows[i].Cells[5].Value.ToString() != "错误")
                {
                    dt[i].IsDownloading = false;
                    dt[i].IsCompleted = true;

                    SetState(i, 4);
                    dgw.Rows[i].Cells[3].Value = PaintProgressBar(1, dgw.Columns[3].Width);
                    dgw.Rows[i].Cells[4].Value = "0 KB/s";
                    dgw.Rows[i].Cells[5].Value = "已完成";

                    oldDownloadedSize = 0;

                    break;
                }
            }

            // The completed task no longer counts as downloading, so RefreshTask can start the
            // next pending one.
            RefreshTask();
            SaveAllTasks();
        }
        void dwr_Connected(object sender, EventArgs e)
        {
            if (this.InvokeRequired) { this.Invoke(new EventHandler(dwr_Connected), sender, e); return; }
            // If no task is marked downloading yet, the index is -1; the row access throws, and
            // the catch swallows it, leaving the size cell unchanged.
            try
            {
                dgw.Rows[GetDownloadingIndex()].Cells[2].Value = Helper.GetStringFromBytes(dwr.FileLength);
                timer1.Enabled = true;
            }
            catch
            {
            }
        }
        void dwr_ConnectFailed(object sender, EventArgs e)
        {
            if (this.InvokeRequired) { this.Invoke(new EventHandler(dwr_ConnectFailed), sender, e); return; }
            int index = GetDownloadingIndex();
            if (index == -1) return;

            dgw.Rows[index].Cells[3].Value = PaintProgressBar(-1, dgw.Columns[3].Width);
            dgw.Rows[index].Cells[4].Value = "0 KB/s";
            dgw.Rows[index].Cells[5].Value = "错误";
            SetState(index, 3);

            oldDownloadedSize = 0;

            timer1.Enabled = false;

            // Marking the failed task completed makes RefreshTask skip it and move on to the next
            // pending task, instead of retrying it.
            dt[index].IsDownloading = false;
            dt[index].IsCompleted = true;
            dwr.IsDownloadStarted = false;

            RefreshTask();
            SaveAllTasks();
        }
        /// <summary>
        /// Draws a bitmap 15 pixels narrower than the column and 15 high. A ratio in [0,1) fills
        /// that share in blue, 1 or more fills it in green, and a negative ratio fills it all in
        /// red with the label 100%. For example, a width of 100 gives an 85-pixel image, and a
        /// ratio of 0.5 fills 42 pixels and is labelled "50%". The caller owns the returned bitmap.
        /// </summary>
        private Bitmap PaintProgressBar(double percentage, int width)
        {
            Bitmap img = new Bitmap(width - 15, 15);
            Graphics g = Graphics.FromImage(img);

            int ActualWidth = (int)((width - 15) * (double.IsInfinity(percentage) || double.IsNaN(percentage) || percentage >= 0 ? percentage : 1));
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (percentage < 0)
                using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, ActualWidth, 14), Color.FromArgb(255, 0, 0), Color.FromArgb(202, 78, 52), LinearGradientMode.Vertical)) g.FillRectangle(b, new Rectangle(0, 0, ActualWidth, 14));
            else if (percentage >= 1)
                using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, ActualWidth, 14), Color.FromArgb(156, 216, 154), Color.FromArgb(110, 180, 87), LinearGradientMode.Vertical)) g.FillRectangle(b, new Rectangle(0, 0, ActualWidth, 14));
            else if (percentage != 0 && ActualWidth != 0)
                using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, ActualWidth, 14), Color.FromArgb(180, 210, 241), Color.FromArgb(102, 148, 227), LinearGradientMode.Vertical)) g.FillRectangle(b, new Rectangle(0, 0, ActualWidth, 14));

            g.DrawPath(Pens.Black, Helper.CreateRoundedRectangle(new Rectangle(0, 0, img.Width - 1, 14), 3));

            // A NaN or infinite ratio, as when the file length is still 0, is labelled 0%.
            if (double.IsInfinity(percentage) || double.IsNaN(percentage)) percentage = 0;
            if (percentage < 0) percentage = 1f;
            string s = Math.Round(percentage * 100, 2) + "%";

            SizeF sz = g.MeasureString(s, this.Font);
            using (Font f = new Font("宋体", 9)) g.DrawString(s, f, Brushes.Black, new PointF(img.Width / 2 - (int)sz.Width / 2, img.Height / 2 - (int)sz.Height / 2));
            g.Dispose();

            return img;
        }
        /// <summary>
        /// Returns the first task flagged as downloading, or -1 if there is none. A paused task
        /// keeps the flag, so it still counts.
        /// </summary>
        private int GetDownloadingIndex()
        {
            for (int i = 0; i < dt.Count; i++)
                if (dt[i].IsDownloading)
                    return i;
            return -1;
        }
        /// <summary>
        /// Only tasks beyond the current row count get rows, so callers append to dt first and then
        /// call this. A completed task whose file exists gets the done icon, a green bar and its
        /// size read from disk. A completed task whose file is missing gets the error icon, a red
        /// bar and "文件不存在". Any other task gets the pause icon, an empty bar and an unknown size.
        /// </summary>
        public void AddRow()
        {
            for (int i = dgw.Rows.Count; i < dt.Count; i++)
            {
                int state = 1;

                if (dt[i].IsCompleted)
                    if (System.IO.File.Exists(dt[i].FileName))
                        state = 4;
                    else
                        state = 3;

                DataGridViewRow row = new DataGridViewRow();
                row.Cells.Add(new DataGridViewImageCell());
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = System.IO.Path.GetFileName(dt[i].FileName) });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = (state == 3 ? "文件不存在" : dt[i].IsCompleted ? Helper.GetStringFromBytes(new System.IO.FileInfo(dt[i].FileName).Length) : "未知") });
                row.Cells.Add(new DataGridViewImageCell() { Value = PaintProgressBar(state == 3 ? -1 : (dt[i].IsCompleted ? 1 : 0), dgw.Columns[3].Width) });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = "0 KB/s" });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = dt[i].IsCompleted ? "已完成" : "00:00:00" });
                dgw.Rows.Add(row);
                SetState(i, state);
            }
            SaveAllTasks();
        }
        public void RefreshTask()
        {
            int i = 0;
            int firstUndownloadIndex = -1;
            // The loop stops at the first downloading task, so i reaching dt.Count means none is
            // downloading. For example, with tasks [completed, pending, pending] and none active,
            // firstUndownloadIndex is 1, and task 1 gets the link icon and is started.
            for (i = 0; i < dt.Count; i++)
            {
                if (firstUndownloadIndex == -1 && !dt[i].IsCompleted) firstUndownloadIndex = i;

                if (dt[i].IsDownloading)
                {
                    break;
                }
            }

            if (i == dt.Count && dt.Count != 0 && firstUndownloadIndex != -1 && !connecting)
            {
                SetState(firstUndownloadIndex, 2);

                BeginDownload(firstUndownloadIndex);
            }
        }
        /// <summary>
        /// The XML is built by string concatenation, with each task writing its own element through
        /// ToXML(2), under the Downloads root that the constructor reads back. Any write error is
        /// ignored, leaving the previous file in place.
        /// </summary>
        public void SaveAllTasks()
        {
            try
            {
                string s = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ?>\r\n<Downloads>\r\n";
                foreach (DownloadTask t in dt)
                    s += t.ToXML(2);
                s += "</Downloads>";

                System.IO.File.WriteAllText(Settings.SettingSavePath + "\\Config\\Downloads.xml", s);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Starts the task at index on a thread of its own.
        /// </summary>
        void BeginDownload(int index)
        {
            // The flag is raised before the thread starts, so a RefreshTask or start click that
            // arrives on the UI thread in the meantime sees it and does not start another task.
            oldDownloadedSize = 0;

            connecting = true;
            Thread t = new Thread(StartDownload);
            t.Start(index);
        }
        delegate void SetTimerEnableCallBack();
        /// <summary>
        /// Runs on the worker thread. Lyrics tasks fetch the song's streaming data for its lyrics
        /// URL; all other tasks ask the song for its download URL. Both may take time, which is why
        /// this is not done on the UI thread.
        /// </summary>
        void StartDownload(object index)
        {
            int i = (int)index;

            if (dt[i].IsLyrics)
            {
                SongStreaming s = new SongStreaming(dt[i].Song.Id);
                s.GetSongStreamingData();
                dwr.Url = s.LyricsUrl;
            }
            else
                dwr.Url = dt[i].Song.GetDownloadUrl();

            dwr.FileName = dt[i].FileName;

            dwr.Start();

            // Busy-waits until the downloader reports itself started. Only then is the task
            // flagged as downloading and the connecting flag cleared.
            while (!dwr.IsDownloadStarted)
            {
            }

            dt[i].IsDownloading = true;
            dt[i].IsCompleted = false;
            connecting = false;

            SetState(i, 0);

            SetTimerEnable();
        }

        /// <summary>
        /// Called from the worker thread, so it re-invokes itself on the form's thread before
        /// touching the timer.
        /// </summary>
        void SetTimerEnable()
        {
            if (this.InvokeRequired)
                this.Invoke(new SetTimerEnableCallBack(SetTimerEnable));
            else
                timer1.Enabled = true;
        }
        private void SetState(int index, int state)
        {
            // StartDownload runs on a worker thread: the icon is set on the form's.
            if (this.InvokeRequired) { this.Invoke(new Action<int, int>(SetState), index, state); return; }
            // An index past either list is ignored, which can happen after rows are deleted while
            // a call is pending.
            if (index >= dt.Count || index >= dgw.Rows.Count) return;

            DataGridViewImageCell c = (DataGridViewImageCell)dgw.Rows[index].Cells[0];

            // State codes: 0 active, 1 pending or paused, 2 connecting, 3 error or file missing, 4
            // done. Any other value leaves the icon as it is.
            switch (state)
            {
                case 0:
                    c.Value = res.start;
                    break;
                case 1:
                    c.Value = res.pause;
                    break;
                case 2:
                    c.Value = res.link;
                    break;
                case 3:
                    c.Value = res.exclamation;
                    break;
                case 4:
                    c.Value = res.done;
                    break;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            int index = GetDownloadingIndex();
            if (index == -1) return;

            // Bytes received since the last tick, one second earlier. For example, 300000
            // downloaded against 200000 before gives 100000; with a file length of 1000000, the
            // remaining time is 700000 / 100000 = 7 s, shown as "00:00:07". A speed of 0 gives a
            // remaining time of 0.
            int speed = (int)(dwr.DownloadedSize - oldDownloadedSize);

            int remaintime = speed == 0 ? 0 : (int)((dwr.FileLength - dwr.DownloadedSize) / speed);

            // The bar it replaces is drawn no more.
            Image old = (Image)dgw.Rows[index].Cells[3].Value;
            dgw.Rows[index].Cells[3].Value = PaintProgressBar((double)dwr.DownloadedSize / dwr.FileLength, dgw.Columns[3].Width);
            if (old != null) old.Dispose();
            dgw.Rows[index].Cells[4].Value = Helper.GetStringFromBytes(speed) + "/s";
            // A negative estimate, which arises when the downloaded size exceeds the known length,
            // is shown as unknown.
            dgw.Rows[index].Cells[5].Value = remaintime < 0 ? "未知" : new DateTime(TimeSpan.FromSeconds(remaintime).Ticks).ToString("HH:mm:ss");
            oldDownloadedSize = dwr.DownloadedSize;

        }
        private void frmDownloader_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Closing only hides the window, so the form, its downloader and any running task stay
        /// alive and the form can be shown again.
        /// </summary>
        private void frmDownloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
        private void dgw_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click on a row outside the selection selects just that row; a right click
            // inside a multi-row selection keeps it.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && !dgw.Rows[e.RowIndex].Selected)
            {
                dgw.ClearSelection();
                dgw.Rows[e.RowIndex].Selected = true;
            }
        }

        private void mnuStartPause_Click(object sender, EventArgs e)
        {
            if (dgw.SelectedRows.Count == 0) return;
            int downloadingIndex = GetDownloadingIndex();

            // With nothing active or connecting, the selected task is started. Otherwise only the
            // active row reacts, and it toggles between stop and start depending on whether the
            // downloader reports itself started. A paused task keeps its downloading flag, so
            // RefreshTask starts no other task while it is paused.
            if (downloadingIndex == -1 && !connecting)
            {
                BeginDownload(dgw.SelectedRows[0].Index);
            }
            else
            {
                if (dgw.SelectedRows[0].Index != downloadingIndex) return;

                if (dwr.IsDownloadStarted)
                {
                    dwr.Stop();
                    SetState(downloadingIndex, 1);

                }
                else
                {
                    dwr.Start();
                    SetState(downloadingIndex, 0);
                }
            }
        }
        private void mnuRestartDownload_Click(object sender, EventArgs e)
        {

            if (dgw.SelectedRows.Count == 0) return;
            int downloadingIndex = GetDownloadingIndex();

            for (int i = 0; i < dgw.SelectedRows.Count; i++)
            {
                int index = dgw.SelectedRows[i].Index;

                // The active task restarts from byte 0 to the end of the file, whether or not its
                // length is known yet.
                if (downloadingIndex == index)
                {
                    oldDownloadedSize = 0;
                    dwr.Start(0, 0);
                    SetState(downloadingIndex, 0);
                }
                else
                {
                    try
                    {
                        // Removes both the saved file and the file with the same name plus ".cfg",
                        // so the next download starts fresh; failures are ignored.
                        if (File.Exists(dt[index].FileName + ".cfg")) File.Delete(dt[index].FileName + ".cfg");
                        if (File.Exists(dt[index].FileName)) File.Delete(dt[index].FileName);
                    }
                    catch
                    {
                    }

                    dgw.Rows[index].Cells[3].Value = PaintProgressBar(0, dgw.Columns[3].Width);
                    // Pending again, so that RefreshTask starts it once the active task is done.
                    dt[index].IsCompleted = false;
                    dgw.Rows[index].Cells[5].Value = "00:00:00";
                    SetState(index, 1);

                    // If another task is active or starting, this one is not started here.
                    if (downloadingIndex == -1 && !connecting)
                    {
                        BeginDownload(index);
                    }

                }
            }

            SaveAllTasks();
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            if (dgw.SelectedRows.Count == 0) return;
            int downloadingIndex = GetDownloadingIndex();

            int[] indices = new int[dgw.SelectedRows.Count];
            for (int i = 0; i < dgw.SelectedRows.Count; i++) indices[i] = dgw.SelectedRows[i].Index;
            // Removed from the last row up, so that each removal leaves the rows still to go where
            // they were.
            Array.Sort(indices, (x, y) => y - x);

            for (int i = 0; i < indices.Length; i++)
            {
                // The active task's downloader is stopped before its row goes. Each index is then
                // removed from both the grid and dt, keeping them aligned.
                if (downloadingIndex == indices[i]) dwr.Stop();
                dgw.Rows.RemoveAt(indices[i]);
                dt.RemoveAt(indices[i]);
            }

            // If the active task was deleted, no task is flagged as downloading any more, so the
            // next pending one starts.
            RefreshTask();
            SaveAllTasks();
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            if (dgw.SelectedRows.Count == 0) return;

            int i = dgw.SelectedRows[0].Index;

            // Only completed tasks are opened; for a pending task, the click does nothing.
            if (dt[i].IsCompleted)
                Helper.OpenWithShell(dt[i].FileName);
        }

        private void mnuOpenFolder_Click(object sender, EventArgs e)
        {
            if (dgw.SelectedRows.Count == 0) return;

            int i = dgw.SelectedRows[0].Index;
            // Backslashes are turned into the platform separator before the directory part is
            // taken.
            Helper.OpenWithShell(System.IO.Path.GetDirectoryName(dt[i].FileName.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
        }

        private void dgw_SelectionChanged(object sender, EventArgs e)
        {
            btnDelete.Enabled = dgw.SelectedRows.Count != 0;
            btnOpen.Enabled = dgw.SelectedRows.Count != 0;
            btnOpenFolder.Enabled = dgw.SelectedRows.Count != 0;
            btnReStart.Enabled = dgw.SelectedRows.Count != 0;
            // Start/Pause depends only on the first selected row and is enabled only when that
            // task is not completed.
            btnStartPause.Enabled = dgw.SelectedRows.Count != 0 && !dt[dgw.SelectedRows[0].Index].IsCompleted;
        }
    }
}
