using System;
using System.Drawing;
using System.Windows.Forms;
using GMusicBox.Core;
using GMusicBox.Core.Setting;

namespace GMusicBox
{
    /// <summary>
    /// 选项窗口：常规、桌面歌词、歌词显示和快捷键。确定时保存并应用，取消时不做任何更改。
    /// </summary>
    public class frmConfig : Form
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.tabDesktopLyric = new System.Windows.Forms.TabPage();
            this.tabLyricShow = new System.Windows.Forms.TabPage();
            this.tabHotKeys = new System.Windows.Forms.TabPage();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabGeneral
            // 
            this.tabGeneral.Text = "常规";
            this.chkAutoStart = AddCheck(this.tabGeneral, "启动时自动播放上次播放的歌曲", 12);
            this.chkTopMost = AddCheck(this.tabGeneral, "窗口总在最前", 36);
            this.chkMinimizeToTray = AddCheck(this.tabGeneral, "最小化到系统托盘区", 60);
            this.chkShowNowPlaying = AddCheck(this.tabGeneral, "开始播放时显示歌曲提示", 84);
            this.chkSubtitle = AddCheck(this.tabGeneral, "在标题栏滚动显示歌曲名", 108);
            this.chkExpanderAnimation = AddCheck(this.tabGeneral, "展开列表时显示动画", 132);
            this.chkShowAd = AddCheck(this.tabGeneral, "显示广告栏", 156);
            AddLabel(this.tabGeneral, "关闭主窗口时：", 186);
            this.rdoCloseAsk = AddRadio(this.tabGeneral, "询问", 110, 184, 60);
            this.rdoCloseTray = AddRadio(this.tabGeneral, "最小化到托盘", 175, 184, 105);
            this.rdoCloseExit = AddRadio(this.tabGeneral, "退出程序", 285, 184, 90);
            AddLabel(this.tabGeneral, "缓存上限（MB）：", 216);
            this.numCacheMax = AddNumber(this.tabGeneral, 10, 10000, 214);
            // 
            // tabDesktopLyric
            // 
            this.tabDesktopLyric.Text = "桌面歌词";
            AddLabel(this.tabDesktopLyric, "字体：", 15);
            this.btnDFont = AddFontButton(this.tabDesktopLyric, 12);
            this.btnDTextColor = AddColorButton(this.tabDesktopLyric, "文字颜色", 12, 44);
            this.btnDTextColor1 = AddColorButton(this.tabDesktopLyric, "文字渐变颜色", 200, 44);
            this.btnDHTextColor = AddColorButton(this.tabDesktopLyric, "高亮颜色", 12, 74);
            this.btnDHTextColor1 = AddColorButton(this.tabDesktopLyric, "高亮渐变颜色", 200, 74);
            this.btnDBorderColor = AddColorButton(this.tabDesktopLyric, "描边颜色", 12, 104);
            this.btnDBackColor = AddColorButton(this.tabDesktopLyric, "背景颜色", 200, 104);
            AddLabel(this.tabDesktopLyric, "渐变方式：", 139);
            this.cboDLinearMode = new System.Windows.Forms.ComboBox();
            this.cboDLinearMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDLinearMode.Items.AddRange(new object[] { "垂直渐变", "水平渐变" });
            this.cboDLinearMode.Location = new System.Drawing.Point(110, 136);
            this.cboDLinearMode.Size = new System.Drawing.Size(120, 20);
            this.tabDesktopLyric.Controls.Add(this.cboDLinearMode);
            AddLabel(this.tabDesktopLyric, "不透明度（%）：", 169);
            this.numDOpacity = AddNumber(this.tabDesktopLyric, 10, 100, 166);
            this.chkDKalaOK = AddCheck(this.tabDesktopLyric, "卡拉OK效果（逐字高亮）", 196);
            // 
            // tabLyricShow
            // 
            this.tabLyricShow.Text = "歌词显示";
            AddLabel(this.tabLyricShow, "字体：", 15);
            this.btnLFont = AddFontButton(this.tabLyricShow, 12);
            this.btnLBackColor = AddColorButton(this.tabLyricShow, "背景颜色", 12, 44);
            this.btnLTextColor = AddColorButton(this.tabLyricShow, "文字颜色", 200, 44);
            this.btnLHTextColor = AddColorButton(this.tabLyricShow, "当前行颜色", 12, 74);
            this.chkLFade = AddCheck(this.tabLyricShow, "换行时颜色渐变", 106);
            // 
            // tabHotKeys
            // 
            this.tabHotKeys.Text = "快捷键";
            this.chkHotKey = AddCheck(this.tabHotKeys, "启用全局快捷键", 12);
            this.chkMultimediaKeyboard = AddCheck(this.tabHotKeys, "启用多媒体键盘", 36);
            string[] names = { "显示/隐藏主窗口", "播放/暂停", "上一首", "下一首", "静音", "增大音量", "减小音量" };
            this.txtHotKeys = new System.Windows.Forms.TextBox[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                AddLabel(this.tabHotKeys, names[i] + "：", 69 + 27 * i);
                TextBox t = new System.Windows.Forms.TextBox();
                t.BackColor = System.Drawing.Color.White;
                t.Location = new System.Drawing.Point(130, 66 + 27 * i);
                t.ReadOnly = true;
                t.ShortcutsEnabled = false;
                t.Size = new System.Drawing.Size(200, 21);
                t.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHotKey_KeyDown);
                this.tabHotKeys.Controls.Add(t);
                this.txtHotKeys[i] = t;
            }
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabDesktopLyric);
            this.tabControl1.Controls.Add(this.tabLyricShow);
            this.tabControl1.Controls.Add(this.tabHotKeys);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(400, 290);
            this.tabControl1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 310);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmConfig
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 345);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选项";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabDesktopLyric;
        private System.Windows.Forms.TabPage tabLyricShow;
        private System.Windows.Forms.TabPage tabHotKeys;
        internal System.Windows.Forms.CheckBox chkAutoStart;
        internal System.Windows.Forms.CheckBox chkTopMost;
        internal System.Windows.Forms.CheckBox chkMinimizeToTray;
        internal System.Windows.Forms.CheckBox chkShowNowPlaying;
        internal System.Windows.Forms.CheckBox chkSubtitle;
        internal System.Windows.Forms.CheckBox chkExpanderAnimation;
        internal System.Windows.Forms.CheckBox chkShowAd;
        internal System.Windows.Forms.RadioButton rdoCloseAsk;
        internal System.Windows.Forms.RadioButton rdoCloseTray;
        internal System.Windows.Forms.RadioButton rdoCloseExit;
        internal System.Windows.Forms.NumericUpDown numCacheMax;
        internal System.Windows.Forms.Button btnDFont;
        internal System.Windows.Forms.Button btnDTextColor;
        internal System.Windows.Forms.Button btnDTextColor1;
        internal System.Windows.Forms.Button btnDHTextColor;
        internal System.Windows.Forms.Button btnDHTextColor1;
        internal System.Windows.Forms.Button btnDBorderColor;
        internal System.Windows.Forms.Button btnDBackColor;
        internal System.Windows.Forms.ComboBox cboDLinearMode;
        internal System.Windows.Forms.NumericUpDown numDOpacity;
        internal System.Windows.Forms.CheckBox chkDKalaOK;
        internal System.Windows.Forms.Button btnLFont;
        internal System.Windows.Forms.Button btnLBackColor;
        internal System.Windows.Forms.Button btnLTextColor;
        internal System.Windows.Forms.Button btnLHTextColor;
        internal System.Windows.Forms.CheckBox chkLFade;
        internal System.Windows.Forms.CheckBox chkHotKey;
        internal System.Windows.Forms.CheckBox chkMultimediaKeyboard;
        internal System.Windows.Forms.TextBox[] txtHotKeys;
        internal System.Windows.Forms.Button btnOK;
        internal System.Windows.Forms.Button btnCancel;
        private frmMain fm;

        public frmConfig(frmMain fm)
        {
            InitializeComponent();
            this.fm = fm;
            this.TopMost = StandardSetting.TopMost;
            chkAutoStart.Checked = StandardSetting.AutoStart;
            chkTopMost.Checked = StandardSetting.TopMost;
            chkMinimizeToTray.Checked = StandardSetting.MinimizeToTray;
            chkShowNowPlaying.Checked = StandardSetting.ShowNowPlaying;
            chkSubtitle.Checked = StandardSetting.Subtitle;
            chkExpanderAnimation.Checked = StandardSetting.ExpanderAnimation;
            chkShowAd.Checked = StandardSetting.ShowAd;
            new RadioButton[] { rdoCloseAsk, rdoCloseTray, rdoCloseExit }[StandardSetting.CloseEvent].Checked = true;
            numCacheMax.Value = StandardSetting.CacheMax;
            SetFont(btnDFont, LyricShowSetting.DFont);
            btnDTextColor.BackColor = LyricShowSetting.DTextColor;
            btnDTextColor1.BackColor = LyricShowSetting.DTextColor1;
            btnDHTextColor.BackColor = LyricShowSetting.DHTextColor;
            btnDHTextColor1.BackColor = LyricShowSetting.DHTextColor1;
            btnDBorderColor.BackColor = LyricShowSetting.DBorderColor;
            btnDBackColor.BackColor = LyricShowSetting.DBackColor;
            cboDLinearMode.SelectedIndex = LyricShowSetting.DLinearMode;
            numDOpacity.Value = (decimal)Math.Round(LyricShowSetting.DOpacity * 100);
            chkDKalaOK.Checked = LyricShowSetting.DKalaOK;
            SetFont(btnLFont, LyricShowSetting.LFont);
            btnLBackColor.BackColor = LyricShowSetting.LBackColor;
            btnLTextColor.BackColor = LyricShowSetting.LTextColor;
            btnLHTextColor.BackColor = LyricShowSetting.LHTextColor;
            chkLFade.Checked = LyricShowSetting.LFade;
            chkHotKey.Checked = StandardSetting.HotKey;
            chkMultimediaKeyboard.Checked = StandardSetting.MultimediaKeyboard;
            string[] keys = StandardSetting.HotKeys.Split('|');
            for (int i = 0; i < txtHotKeys.Length && i < keys.Length; i++)
            {
                txtHotKeys[i].Tag = keys[i];
                txtHotKeys[i].Text = HotKey.GetHotKeyString(keys[i]);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            StandardSetting.AutoStart = chkAutoStart.Checked;
            StandardSetting.TopMost = chkTopMost.Checked;
            StandardSetting.MinimizeToTray = chkMinimizeToTray.Checked;
            StandardSetting.ShowNowPlaying = chkShowNowPlaying.Checked;
            StandardSetting.Subtitle = chkSubtitle.Checked;
            StandardSetting.ExpanderAnimation = chkExpanderAnimation.Checked;
            StandardSetting.ShowAd = chkShowAd.Checked;
            StandardSetting.CloseEvent = rdoCloseTray.Checked ? 1 : rdoCloseExit.Checked ? 2 : 0;
            StandardSetting.CacheMax = (int)numCacheMax.Value;
            StandardSetting.HotKey = chkHotKey.Checked;
            StandardSetting.MultimediaKeyboard = chkMultimediaKeyboard.Checked;
            string[] keys = new string[txtHotKeys.Length];
            for (int i = 0; i < keys.Length; i++) keys[i] = (string)txtHotKeys[i].Tag;
            StandardSetting.HotKeys = string.Join("|", keys);
            LyricShowSetting.DFont = (string)btnDFont.Tag;
            LyricShowSetting.DTextColor = btnDTextColor.BackColor;
            LyricShowSetting.DTextColor1 = btnDTextColor1.BackColor;
            LyricShowSetting.DHTextColor = btnDHTextColor.BackColor;
            LyricShowSetting.DHTextColor1 = btnDHTextColor1.BackColor;
            LyricShowSetting.DBorderColor = btnDBorderColor.BackColor;
            LyricShowSetting.DBackColor = btnDBackColor.BackColor;
            LyricShowSetting.DLinearMode = cboDLinearMode.SelectedIndex;
            LyricShowSetting.DOpacity = (double)numDOpacity.Value / 100d;
            LyricShowSetting.DKalaOK = chkDKalaOK.Checked;
            LyricShowSetting.LFont = (string)btnLFont.Tag;
            LyricShowSetting.LBackColor = btnLBackColor.BackColor;
            LyricShowSetting.LTextColor = btnLTextColor.BackColor;
            LyricShowSetting.LHTextColor = btnLHTextColor.BackColor;
            LyricShowSetting.LFade = chkLFade.Checked;
            StandardSetting.Save();
            LyricShowSetting.Save();
            // Applied at once: the hotkeys are registered again, the lyric views redrawn.
            fm.InitializeHotkeys();
            fm.lyricShow1.UpdateSkin();
            fm.TopMost = StandardSetting.TopMost;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A pressed combination is kept in Tag as "ctrl,shift,alt,keycode" once it has a key
        /// besides the modifiers.
        /// </summary>
        private void txtHotKey_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
            string data = e.Control + "," + e.Shift + "," + e.Alt + "," + (int)e.KeyCode;
            string text = HotKey.GetHotKeyString(data);
            if (text == "") return;
            ((TextBox)sender).Tag = data;
            ((TextBox)sender).Text = text;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = ((Button)sender).BackColor;
            if (cd.ShowDialog() == DialogResult.OK) ((Button)sender).BackColor = cd.Color;
            cd.Dispose();
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            string[] v = ((string)((Button)sender).Tag).Split(',');
            fd.Font = new Font(v[0], float.Parse(v[1]), (FontStyle)int.Parse(v[2]));
            if (fd.ShowDialog() == DialogResult.OK)
                SetFont((Button)sender, fd.Font.Name + "," + fd.Font.Size + "," + (int)fd.Font.Style);
            fd.Dispose();
        }

        /// <summary>
        /// Fonts are kept as "name,size,style" in the button's Tag, as the settings store them.
        /// </summary>
        private static void SetFont(Button b, string font)
        {
            string[] v = font.Split(',');
            b.Tag = font;
            b.Text = v[0] + "，" + v[1] + " 磅";
        }

        private static CheckBox AddCheck(TabPage page, string text, int y)
        {
            CheckBox c = new CheckBox();
            c.AutoSize = true;
            c.Location = new Point(12, y);
            c.Text = text;
            page.Controls.Add(c);
            return c;
        }

        private static RadioButton AddRadio(TabPage page, string text, int x, int y, int width)
        {
            RadioButton r = new RadioButton();
            r.Location = new Point(x, y);
            r.Size = new Size(width, 16);
            r.Text = text;
            page.Controls.Add(r);
            return r;
        }

        private static void AddLabel(TabPage page, string text, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(12, y);
            l.Text = text;
            page.Controls.Add(l);
        }

        private static NumericUpDown AddNumber(TabPage page, int min, int max, int y)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(130, y);
            n.Maximum = max;
            n.Minimum = min;
            n.Size = new Size(80, 21);
            page.Controls.Add(n);
            return n;
        }

        private Button AddColorButton(TabPage page, string text, int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(x, y + 5);
            l.Text = text + "：";
            page.Controls.Add(l);
            Button b = new Button();
            b.FlatStyle = FlatStyle.Flat;
            b.Location = new Point(x + 110, y);
            b.Size = new Size(50, 23);
            b.Click += new EventHandler(this.btnColor_Click);
            page.Controls.Add(b);
            return b;
        }

        private Button AddFontButton(TabPage page, int y)
        {
            Button b = new Button();
            b.Location = new Point(110, y);
            b.Size = new Size(200, 23);
            b.Click += new EventHandler(this.btnFont_Click);
            page.Controls.Add(b);
            return b;
        }
    }
}
