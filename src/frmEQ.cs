/*
 * Shows a ten-band equalizer and four effect switches and keeps the playback engine and FXSetting
 * in step with them. Each vertical slider runs from -15 to 15 and carries its band index in Tag;
 * each checkbox carries an effect name in Tag. Moving a slider sends the gain to the engine and
 * into FXSetting.EQ at once, but the settings are written to disk only when the drag ends.
 * Toggling an effect adds or removes it on the engine, then rebuilds and saves the whole list of
 * enabled names. Closing by the user only hides the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;

namespace GMusicBox
{
    /// <summary>
    /// 均衡器窗口：10个频段的增益和几种音效，改动立即作用于播放引擎并保存
    /// </summary>
    public class frmEQ : Form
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
            this.chkReverb = new System.Windows.Forms.CheckBox();
            this.chkEcho = new System.Windows.Forms.CheckBox();
            this.chkChorus = new System.Windows.Forms.CheckBox();
            this.chkFlanger = new System.Windows.Forms.CheckBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bands
            // 
            string[] names = { "31", "62", "125", "250", "500", "1K", "2K", "4K", "8K", "16K" };
            this.bands = new GMusicBox.TrackBar[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                GMusicBox.TrackBar t = new GMusicBox.TrackBar();
                t.Horizontal = false;
                t.Location = new System.Drawing.Point(16 + 34 * i, 12);
                t.Maximum = 15D;
                t.Minimum = -15D;
                t.Size = new System.Drawing.Size(20, 120);
                t.Tag = i;
                t.ValueChanged += new System.EventHandler(this.band_ValueChanged);
                t.ScrollEnd += new System.EventHandler(this.band_ScrollEnd);
                this.Controls.Add(t);
                this.bands[i] = t;
                Label l = new System.Windows.Forms.Label();
                l.Location = new System.Drawing.Point(6 + 34 * i, 136);
                l.Size = new System.Drawing.Size(40, 14);
                l.Text = names[i];
                l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.Controls.Add(l);
            }
            // 
            // chkReverb
            // 
            this.chkReverb.AutoSize = true;
            this.chkReverb.Location = new System.Drawing.Point(16, 162);
            this.chkReverb.Name = "chkReverb";
            this.chkReverb.Tag = "Reverb";
            this.chkReverb.Text = "混响";
            this.chkReverb.CheckedChanged += new System.EventHandler(this.effect_CheckedChanged);
            // 
            // chkEcho
            // 
            this.chkEcho.AutoSize = true;
            this.chkEcho.Location = new System.Drawing.Point(76, 162);
            this.chkEcho.Name = "chkEcho";
            this.chkEcho.Tag = "Echo";
            this.chkEcho.Text = "回声";
            this.chkEcho.CheckedChanged += new System.EventHandler(this.effect_CheckedChanged);
            // 
            // chkChorus
            // 
            this.chkChorus.AutoSize = true;
            this.chkChorus.Location = new System.Drawing.Point(136, 162);
            this.chkChorus.Name = "chkChorus";
            this.chkChorus.Tag = "Chorus";
            this.chkChorus.Text = "合唱";
            this.chkChorus.CheckedChanged += new System.EventHandler(this.effect_CheckedChanged);
            // 
            // chkFlanger
            // 
            this.chkFlanger.AutoSize = true;
            this.chkFlanger.Location = new System.Drawing.Point(196, 162);
            this.chkFlanger.Name = "chkFlanger";
            this.chkFlanger.Tag = "Flanger";
            this.chkFlanger.Text = "镶边";
            this.chkFlanger.CheckedChanged += new System.EventHandler(this.effect_CheckedChanged);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(275, 158);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.Text = "重置";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // frmEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(362, 193);
            this.Controls.Add(this.chkReverb);
            this.Controls.Add(this.chkEcho);
            this.Controls.Add(this.chkChorus);
            this.Controls.Add(this.chkFlanger);
            this.Controls.Add(this.btnReset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmEQ";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "均衡器";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Slot i holds band i, and the same i is its Tag and its index in FXSetting.EQ.
        /// </summary>
        internal GMusicBox.TrackBar[] bands;
        internal System.Windows.Forms.CheckBox chkReverb;
        internal System.Windows.Forms.CheckBox chkEcho;
        internal System.Windows.Forms.CheckBox chkChorus;
        internal System.Windows.Forms.CheckBox chkFlanger;
        private System.Windows.Forms.Button btnReset;
        /// <summary>
        /// Engine that receives every gain change and every effect add or remove.
        /// </summary>
        private BassEngine be;

        public frmEQ(BassEngine be)
        {
            this.be = be;
            InitializeComponent();
            this.TopMost = StandardSetting.TopMost;
            // The saved gains go onto the engine as the sliders take them.
            float[] eq = FXSetting.EQ;
            // FXSetting.EQ must hold at least bands.Length (10) entries, one per band in slider
            // order.
            for (int i = 0; i < bands.Length; i++) bands[i].Value = eq[i];
            List<string> on = new List<string>(FXSetting.EnabledDsp);
            // Only boxes that become checked raise CheckedChanged, so each saved effect reaches
            // the engine through AddDSP, and a save follows each one.
            foreach (CheckBox c in new CheckBox[] { chkReverb, chkEcho, chkChorus, chkFlanger })
                c.Checked = on.Contains((string)c.Tag);
        }

        private void band_ValueChanged(object sender, EventArgs e)
        {
            GMusicBox.TrackBar t = (GMusicBox.TrackBar)sender;
            // Tag is the boxed int index set when the slider was created, so it unboxes straight
            // to int.
            be.SetEQ((int)t.Tag, (float)t.Value);
            float[] eq = FXSetting.EQ;
            eq[(int)t.Tag] = (float)t.Value;
            // Writing the array back through the setter keeps the stored setting current whether
            // or not the getter hands out a copy; nothing is saved until band_ScrollEnd.
            FXSetting.EQ = eq;
        }

        private void band_ScrollEnd(object sender, EventArgs e)
        {
            FXSetting.Save();
        }

        private void effect_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            if (c.Checked) be.AddDSP((string)c.Tag);
            else be.RemoveDSP((string)c.Tag);
            // The list is rebuilt from all four boxes in fixed order (Reverb, Echo, Chorus,
            // Flanger) rather than edited, so it cannot hold duplicates.
            List<string> on = new List<string>();
            foreach (CheckBox x in new CheckBox[] { chkReverb, chkEcho, chkChorus, chkFlanger })
                if (x.Checked) on.Add((string)x.Tag);
            FXSetting.EnabledDsp = on.ToArray();
            FXSetting.Save();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Each assignment goes through band_ValueChanged, which updates the engine and
            // FXSetting.EQ, so one Save afterwards stores the flat curve.
            foreach (GMusicBox.TrackBar t in bands) t.Value = 0;
            FXSetting.Save();
        }

        /// <summary>
        /// Closing by the user hides the window, so that the equalizer button shows it again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Other close reasons, such as application shutdown, are let through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
