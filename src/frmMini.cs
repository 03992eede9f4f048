using System;
using System.Drawing;
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// 迷你模式窗口：播放控制和音量，标题为正在播放的歌曲
    /// </summary>
    public class frmMini : Form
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
            // The previous and next buttons show the main window's pictures, scaled down.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnPrevious = new GMusicBox.ButtonX();
            this.btnPlayPause = new GMusicBox.ButtonX();
            this.btnNext = new GMusicBox.ButtonX();
            this.btnDesktopLyric = new GMusicBox.ButtonX();
            this.btnMute = new GMusicBox.ButtonX();
            this.tVolume = new GMusicBox.TrackBar();
            this.tp = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.btnPrevious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPlayPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDesktopLyric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMute)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPrevious
            // 
            this.btnPrevious.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.DowningImage")));
            this.btnPrevious.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.EnterImage")));
            this.btnPrevious.Location = new System.Drawing.Point(8, 8);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.NormalImage")));
            this.btnPrevious.Size = new System.Drawing.Size(24, 24);
            this.btnPrevious.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnPrevious.TabStop = false;
            this.tp.SetToolTip(this.btnPrevious, "上一曲");
            // 
            // btnPlayPause
            // 
            this.btnPlayPause.DowningImage = res.m_play_down;
            this.btnPlayPause.EnterImage = res.m_play_enter;
            this.btnPlayPause.Location = new System.Drawing.Point(36, 4);
            this.btnPlayPause.Name = "btnPlayPause";
            this.btnPlayPause.NormalImage = res.m_play;
            this.btnPlayPause.Size = new System.Drawing.Size(32, 32);
            this.btnPlayPause.TabStop = false;
            this.tp.SetToolTip(this.btnPlayPause, "播放/暂停");
            // 
            // btnNext
            // 
            this.btnNext.DowningImage = ((System.Drawing.Image)(resources.GetObject("btnNext.DowningImage")));
            this.btnNext.EnterImage = ((System.Drawing.Image)(resources.GetObject("btnNext.EnterImage")));
            this.btnNext.Location = new System.Drawing.Point(72, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.NormalImage = ((System.Drawing.Image)(resources.GetObject("btnNext.NormalImage")));
            this.btnNext.Size = new System.Drawing.Size(24, 24);
            this.btnNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnNext.TabStop = false;
            this.tp.SetToolTip(this.btnNext, "下一曲");
            // 
            // btnDesktopLyric
            // 
            this.btnDesktopLyric.Image = res.DesktopLyric;
            this.btnDesktopLyric.Location = new System.Drawing.Point(104, 8);
            this.btnDesktopLyric.Name = "btnDesktopLyric";
            this.btnDesktopLyric.Size = new System.Drawing.Size(24, 24);
            this.btnDesktopLyric.TabStop = false;
            this.tp.SetToolTip(this.btnDesktopLyric, "桌面歌词");
            // 
            // btnMute
            // 
            this.btnMute.Location = new System.Drawing.Point(140, 15);
            this.btnMute.Name = "btnMute";
            this.btnMute.Size = new System.Drawing.Size(14, 11);
            this.btnMute.TabStop = false;
            this.tp.SetToolTip(this.btnMute, "音量开关");
            // 
            // tVolume
            // 
            this.tVolume.Horizontal = true;
            this.tVolume.Location = new System.Drawing.Point(158, 13);
            this.tVolume.Maximum = 1D;
            this.tVolume.Minimum = 0D;
            this.tVolume.Name = "tVolume";
            this.tVolume.Size = new System.Drawing.Size(74, 15);
            this.tVolume.Value = 0.5D;
            this.tVolume.ValueChanged += new System.EventHandler(this.tVolume_ValueChanged);
            // 
            // frmMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(244, 40);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnPlayPause);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnDesktopLyric);
            this.Controls.Add(this.btnMute);
            this.Controls.Add(this.tVolume);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmMini";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "谷歌音乐盒";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.btnPrevious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPlayPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDesktopLyric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMute)).EndInit();
            this.ResumeLayout(false);
        }

        public ButtonX btnPrevious;
        public ButtonX btnPlayPause;
        public ButtonX btnNext;
        public ButtonX btnDesktopLyric;
        public ButtonX btnMute;
        public TrackBar tVolume;
        private System.Windows.Forms.ToolTip tp;
        private frmMain fm;

        public frmMini(frmMain fm)
        {
            InitializeComponent();
            this.fm = fm;
        }

        /// <summary>
        /// Mirrors the volume into the main slider, whose handler sets the engine and mirrors the
        /// value back with the one-shot AccessibleName flag that this handler consumes.
        /// </summary>
        private void tVolume_ValueChanged(object sender, EventArgs e)
        {
            if (tVolume.AccessibleName != "")
            {
                tVolume.AccessibleName = "";
                return;
            }
            fm.tVolume.Value = tVolume.Value;
        }

        /// <summary>
        /// Closing by the user hides the window; frmMain's FormClosing handler then shows the main
        /// window again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
