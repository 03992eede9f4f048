/*
 * Shows a lyric as plain text in a read-only, centred, scrolling text box that fills the window,
 * filled once when the window is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GMusicBox.Core;

namespace GMusicBox
{
    /// <summary>
    /// 查看歌词窗口：列出歌词的每一行
    /// </summary>
    public class frmLyrics : Form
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
            this.txtLyrics = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtLyrics
            // 
            this.txtLyrics.BackColor = System.Drawing.Color.White;
            this.txtLyrics.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLyrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLyrics.Multiline = true;
            this.txtLyrics.Name = "txtLyrics";
            this.txtLyrics.ReadOnly = true;
            this.txtLyrics.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLyrics.TabIndex = 0;
            this.txtLyrics.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // frmLyrics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, 420);
            this.Controls.Add(this.txtLyrics);
            this.Name = "frmLyrics";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查看歌词";
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TextBox txtLyrics;

        public frmLyrics(Lyric lyric)
        {
            InitializeComponent();
            // Entry 0 and the closing entry are empty placeholders of the timed list.
            List<string> lines = new List<string>();
            // With five entries, i runs 1 to 3 and three lines are shown; with two or fewer
            // entries the text stays empty.
            for (int i = 1; i < lyric.Texts.Count - 1; i++) lines.Add(lyric.Texts[i]);
            txtLyrics.Text = string.Join("\r\n", lines.ToArray());
            // Leaves the caret at the start with nothing selected, so the text is not highlighted.
            txtLyrics.Select(0, 0);
        }
    }
}
