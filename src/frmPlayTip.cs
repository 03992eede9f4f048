/*
 * Pops up a "now playing" tip at the bottom-right of the primary screen's working area with the
 * song's name, artist and album. It is shown without taking focus and closes itself on the first
 * timer tick, 5000 ms after it is built. The album cover can be added later through ImageOK, which
 * only reads the thumbnail cache and does nothing if the file is not there yet.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GMusicBox.Core;

namespace GMusicBox
{
    /// <summary>
    /// 歌曲开始播放时在屏幕右下角显示的提示，过一会儿自动关闭
    /// </summary>
    public class frmPlayTip : Form
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblArtist = new System.Windows.Forms.Label();
            this.lblAlbum = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(70, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblName.Location = new System.Drawing.Point(90, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(170, 20);
            // 
            // lblArtist
            // 
            this.lblArtist.AutoEllipsis = true;
            this.lblArtist.Location = new System.Drawing.Point(90, 38);
            this.lblArtist.Name = "lblArtist";
            this.lblArtist.Size = new System.Drawing.Size(170, 16);
            // 
            // lblAlbum
            // 
            this.lblAlbum.AutoEllipsis = true;
            this.lblAlbum.ForeColor = System.Drawing.Color.Gray;
            this.lblAlbum.Location = new System.Drawing.Point(90, 60);
            this.lblAlbum.Name = "lblAlbum";
            this.lblAlbum.Size = new System.Drawing.Size(170, 16);
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmPlayTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(270, 90);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblArtist);
            this.Controls.Add(this.lblAlbum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmPlayTip";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "正在播放";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.PictureBox pictureBox1;
        internal System.Windows.Forms.Label lblName;
        internal System.Windows.Forms.Label lblArtist;
        internal System.Windows.Forms.Label lblAlbum;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Kept so that ImageOK can find the album's cached cover.
        /// </summary>
        private Song song;

        public frmPlayTip(Song song)
        {
            InitializeComponent();
            this.song = song;
            lblName.Text = song.Name;
            lblArtist.Text = song.Artist.ToString();
            lblAlbum.Text = song.Album.Name;
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            // The window sits 10 px from the right and bottom edges; with a working area ending at
            // 1920×1040 and a 276×112 window it lands at (1634, 918).
            this.Location = new Point(wa.Right - this.Width - 10, wa.Bottom - this.Height - 10);
            timer1.Start();
        }

        /// <summary>
        /// 专辑封面已缓存时把它放进提示
        /// </summary>
        public void ImageOK()
        {
            // The cached cover is named after the album id plus ".jpg".
            string path = Helper.GetCachePath(Helper.CacheType.Thumbnail, song.Album.Id + ".jpg");
            if (!File.Exists(path)) return;
            // Read through a copy so that the cache file is not locked while the tip is open.
            pictureBox1.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
        }

        protected override bool ShowWithoutActivation
        {
            // Returning true lets the tip appear without taking focus from the active window.
            get { return true; }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that it cannot tick again while the window closes.
            timer1.Stop();
            this.Close();
        }
    }
}
