/*
 * Displays timed lyrics inside a control and mirrors the current line into a separate desktop
 * lyric window, fdl. SetLyric stores a Lyric and precomputes a layout rectangle for each line in
 * bounds. Setting CurrentProgress, in seconds, selects nowline, which both OnPaint and
 * RefreshDesktopLyric read. In vertical mode OnPaint scrolls the list so the current line stays
 * centred. Dragging with the mouse converts the scroll position back into a time through
 * GetTimeFromLocation and raises ProcessChangedFromDrag. Size and font changes rerun SetLyric so
 * that bounds keeps matching Width, Height and Font. Colours and fonts are read from
 * LyricShowSetting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace GMusicBox{
    public class LyricShow : Control{
        /// <summary>
        /// Subscribes to the desktop window's resizes so the desktop lyric is redrawn. The control
        /// starts with an empty placeholder lyric marked IsNull rather than with null.
        /// </summary>
        public LyricShow()
            : base(){
            fdl.SizeChanged+=new EventHandler(fdl_SizeChanged);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
           lyric = new GMusicBox.Core.Lyric(){ IsNull=true};
        }
        /// <summary>
        /// The playback position in seconds; the drag readout formats it with AddSeconds.
        /// </summary>
        private double current;
        private double duration;
        private GMusicBox.Core.Lyric lyric;
        private string lyricPath;
        /// <summary>
        /// Holds the last mouse position during a drag. OnMouseMove adds the vertical change to
        /// drag and then stores the new position here.
        /// </summary>
        private Point mouse_offset;
        /// <summary>
        /// The hand cursors, made once: each GetHicon makes an icon handle that nothing frees.
        /// </summary>
        private readonly Cursor dragCursor = new Cursor(res.drag.GetHicon()), draggingCursor = new Cursor(res.dragging.GetHicon());
        /// <summary>
        /// Holds three colour presets of four colours each. SetDefault copies them in order to
        /// DTextColor, DTextColor1, DHTextColor and DHTextColor1.
        /// </summary>
        public Color[][] defaults = new Color[][]{
                new Color[]{Color.FromArgb(144, 210, 248), Color.FromArgb(55, 137, 221), Color.Yellow,Color.FromArgb(255, 232, 137)},
                new Color[]{Color.FromArgb(37, 152, 10), Color.FromArgb(129, 249, 0), Color.FromArgb(255,246,0),Color.FromArgb(255,120,0)}, 
                new Color[]{Color.FromArgb(94,16,223),Color.FromArgb(216,147,255),Color.FromArgb(255,206,223),Color.FromArgb(255,60,133)}
            };
        /// <summary>
        /// True while the desktop lyric window is hidden; RefreshDesktopLyric draws nothing while
        /// it is set.
        /// </summary>
        internal bool hid =false;
        /// <summary>
        /// Holds one layout rectangle per line in lyric coordinates, built by SetLyric; its length
        /// is Times.Count.
        /// </summary>
        internal Rectangle[] bounds = new Rectangle[0];
        /// <summary>
        /// The index of the line whose time span contains current. It keeps its previous value when
        /// no span matches.
        /// </summary>
        private int nowline = 0;
        /// <summary>
        /// A vertical position in bounds coordinates at the control's centre line. OnPaint sets it
        /// from the scroll position when no drag is in progress; mouse moves shift it during a
        /// drag.
        /// </summary>
        internal int drag = 0;
        internal bool dragging = false;
        public frmDesktopLyric fdl = new frmDesktopLyric();
        public event EventHandler ProcessChangedFromDrag;
        /// <summary>
        /// Raised on mouse down; cancelling it prevents a drag from starting.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler PreLyricDrag;
        /// <summary>
        /// Raised on each dragging mouse move; cancelling it skips that move.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler PreDraggingLyric;
        /// <summary>
        /// Single-line mode. It disables dragging, the background clear and the edge gradients.
        /// </summary>
        private bool horizontal;
        public bool Horizontal
        {
            get
            {
                return horizontal;
            }
            set
            {
                horizontal = value;
            }
        }
        /// <summary>
        /// When true, setting CurrentProgress repaints the control unless a drag is in progress.
        /// </summary>
        private bool autoRefresh;
        public bool AutoRefresh
        {
            get
            {
                return autoRefresh;
            }
            set
            {
                autoRefresh = value;
            }
        }
        /// <summary>
        /// When true, OnPaint draws the control's Text centred instead of the lyric lines. SetLyric
        /// sets it to the lyric's IsNull.
        /// </summary>
        bool enabledShowText = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool EnabledShowText
        {
            get
            {
                return enabledShowText;
            }
            set
            {
                enabledShowText = value;
            }
        }
        /// <summary>
        /// For a .txt source, which carries no timestamps, this builds a new lyric: a fixed notice
        /// at time 0 followed by the file's lines spread evenly over the duration. For example,
        /// with duration 200 and 4 lines the times are 0, 50, 100, 150 and 200. For any other
        /// source it only moves the last time to the duration. Every exception is ignored.
        /// </summary>
        public double Duration
        {
            get
            {
                return duration;
            }
            set
            {
                try
                {
                    duration = value;
                    if (lyric == null)
                        return;
                    if (System.IO.Path.GetExtension(lyric.Source).ToLower() == ".txt")
                    {
                        System.IO.StreamReader sr = new System.IO.StreamReader(lyric.Source);
                        string[] s = sr.ReadToEnd().Trim().Split('\n');
                        sr.Close();
                        string[] ss = new string[s.Length + 1];
                        double[] time = new double[s.Length + 1];
                        // The vertical list always draws index 0 as an empty string, so this
                        // notice appears only in horizontal mode and in the desktop lyric.
                        ss[0] = "抱歉，该歌词没有同步信息，系统自动匹配的将会出现不准确的情况。";
                        time[0] = 0;

                        for (int i = 1; i < ss.Length; i++)
                        {
                            ss[i] = s[i - 1];
                            time[i] = duration / s.Length * i;
                        }
                        GMusicBox.Core.Lyric l = new GMusicBox.Core.Lyric();
                        l.Texts.AddRange(ss);
                        l.Times.AddRange(time);
                        l.Source = lyric.Source;
                        lyric = l;
                        this.SetLyric(lyric);
                    }
                    else
                    {
                        // This stretches the end of the final timed span to the end of the track.
                        lyric.Times[lyric.Times.Count - 1] = duration;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Passes straight through to the desktop lyric window's context menu.
        /// </summary>
        public ContextMenu DContextMenu
        {
            get
            {
                return fdl.ContextMenu;
            }
            set
            {
                fdl.ContextMenu = value;
            }
        }
        public bool DHidden
        {
            get
            {
                return hid;
            }
        }
        public GMusicBox.Core.Lyric CurrentLyric
        {
            get
            {
                return this.lyric;
            }
        }
        /// <summary>
        /// Resets the position to 0. If the file does not exist, the current lyric stays loaded.
        /// </summary>
        public string LyricPath
        {
            get
            {
                return lyricPath;
            }
            set
            {
                this.lyricPath = value;
                this.current = 0;
                if (!System.IO.File.Exists(lyricPath))
                    return;
                SetLyric(new GMusicBox.Core.Lyric(lyricPath));
            }
        }
        /// <summary>
        /// Finds the first i where Times[i] &lt;= current &lt; Times[i+1]. The loop stops before
        /// the last text because that text has no following time. For example, with times 0, 10, 20
        /// and current 15, nowline becomes 1. Positions before the first time or at or past the
        /// last time leave nowline unchanged.
        /// </summary>
        public double CurrentProgress
        {
            get
            {
                return current;
            }
            set
            {
                this.current = value;
                if (lyric != null)
                {
                    for (int i = 0; i < lyric.Texts.Count; i++)
                    {
                        if (i == lyric.Texts.Count - 1 )
                        {
                            break;
                        }
                        if (current >= lyric.Times[i] && current < lyric.Times[i + 1])
                        {
                            nowline = i;
                            break;
                        }
                    }
                }
                if (AutoRefresh && !dragging)
                    this.Invalidate();
            }
        }
        public void ShowText(string s)
        {
            if (lyric == null || lyric.IsNull)
            {
                lyric = new GMusicBox.Core.Lyric()
                {
                    IsNull = lyric.IsNull
                };
                lyric.Texts.Add(s);
                lyric.Texts.Add("");
                lyric.Times.Add(0);
                lyric.Times.Add(9999);
            }
            
            else
                lyric.Texts[0] = s;
            this.fdl.ClearCache();
            this.RefreshDesktopLyric();
            SetLyric(lyric);
            try
            {
                Text = s;
            }
            catch
            { }
        }
        private delegate void SetLyricCallBack(GMusicBox.Core.Lyric l);
        /// <summary>
        /// Called from another thread, it blocks in Invoke until the UI thread has run it. A null
        /// lyric becomes an IsNull placeholder and switches the control to text mode. Otherwise
        /// current is reset to 0 and bounds is rebuilt.
        /// </summary>
        internal void SetLyric(GMusicBox.Core.Lyric l)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetLyricCallBack(SetLyric), l);
                return;
            }
            else 
            {
                this.lyric = l;
                if (l == null)
                {
                    this.lyric = new GMusicBox.Core.Lyric()
                    {
                        IsNull = true
                    };
                    this.CurrentProgress = 0;
                    EnabledShowText = true;
                }
                else
                {
                    
                    current = 0;
                    if (lyric.Times != null && lyric.Texts != null)
                    {
                        // The array is sized by Times.Count but filled for each text, so the loop
                        // relies on Texts.Count being no larger than Times.Count.
                        bounds = new Rectangle[lyric.Times.Count];
                        for (int i = 0; i < lyric.Texts.Count; i++)
                        {
                            bounds[i] = new Rectangle();
                            string s = lyric.Texts[i];
                            // Each line is Font.Height + 4 tall, doubled or tripled when its
                            // measured width exceeds one or two widths of the available space
                            // (Width - 10). For example, with Width 210 a text measured at 350
                            // gets twice the height. Lines are stacked 5 px apart, and the first
                            // starts at Height/2 minus twice its own height: with Height 300 and a
                            // 20 px line, it starts at 110.
                            bounds[i].Size = new Size(Width - 10, Font.Height + 4);
                            if (TextRenderer.MeasureText(s, Font).Width > 2 * (Width - 10))
                                bounds[i].Height *= 3;
                            else if (TextRenderer.MeasureText(s, Font).Width > Width - 10)
                                bounds[i].Height *= 2;
                            bounds[i].Location = new Point(0, i != 0 ? bounds[i - 1].Bottom + 5 : Height / 2 - bounds[i].Height*2);
                        }
                    }
                    this.RefreshDesktopLyric();
                    // A placeholder lyric is shown through Text instead of the line list.
                    EnabledShowText = l.IsNull;
                    this.Invalidate();
                }
               
            }
        }
        internal bool Penetrate()
        {
            fdl.Penetrate();
            return fdl.trans;
        }
        /// <summary>
        /// After showing the window it redraws immediately, because RefreshDesktopLyric draws
        /// nothing while hid is set.
        /// </summary>
        public void OpenOrCloseDesktopLyric()
        {
            if (this.hid)
            {
                this.hid = false;
                this.fdl.Show();
                this.RefreshDesktopLyric();
            }
            else
            {
                this.hid = true;
                this.fdl.Hide();
            }
        }
        /// <summary>
        /// i must be 0, 1 or 2. If the lyric has no lines, a single blank IsNull entry is added so
        /// the redraws have a line to index.
        /// </summary>
        public void SetDefault(int i)
        {
            Color[] cs = this.defaults[i];
            GMusicBox.Core.Setting.LyricShowSetting.DTextColor = cs[0];
            GMusicBox.Core.Setting.LyricShowSetting.DTextColor1 = cs[1];
            GMusicBox.Core.Setting.LyricShowSetting.DHTextColor = cs[2];
            GMusicBox.Core.Setting.LyricShowSetting.DHTextColor1 = cs[3];
            if (lyric.Texts.Count == 0)
            {
                lyric = new GMusicBox.Core.Lyric()
                {
                    IsNull = true
                };
                lyric.Texts.Add("");
                lyric.Times.Add(0d);
            }
            this.UpdateSkin();
        }
        /// <summary>
        /// Font settings are strings of the form "name,size,style", where style is an integer cast
        /// to FontStyle. For example, a style of 1 gives bold. The desktop window's width is saved
        /// before the font is assigned and restored afterwards, and its height follows the font.
        /// Setting this.Font triggers OnFontChanged, which reruns SetLyric.
        /// </summary>
        public void UpdateSkin()
        {
            string text = GMusicBox.Core.Setting.LyricShowSetting.DFont;
            string[] vals = text.Split(',');
            int w = fdl.Width;
            Font ff = new Font(vals[0], float.Parse(vals[1]), (FontStyle)int.Parse(vals[2]));
            fdl.Font = ff;
            fdl.Width = w;
            fdl.Height = ff.Height;
            fdl.ClearCache();
            fdl.ResetLocation();
            
            text = GMusicBox.Core.Setting.LyricShowSetting.LFont;
            vals = text.Split(',');
            ff = new Font(vals[0], float.Parse(vals[1]), (FontStyle)int.Parse(vals[2]));
            this.Font = ff;
            
            if (lyric.Texts.Count == 0)
            {
                lyric.IsNull = true;
                lyric.Texts.Add("");
                lyric.Times.Add(0d);
            }
            this.Invalidate();
            this.RefreshDesktopLyric();
        }
        /// <summary>
        /// With justInit set, the window stays hidden and is only marked as such. In both cases its
        /// width and location are restored from MainSetting.
        /// </summary>
        public void ShowDesktopLyric(bool justInit)
        {
            if (!justInit)
                fdl.Show();
            else
                hid = true;
            fdl.Width = GMusicBox.Core.Setting.MainSetting.LastDesktopLyricWidth;
            fdl.Location = GMusicBox.Core.Setting.MainSetting.LastDesktopLyricLocation;
        }
        public void ResetDesktopLyric()
        {
            // Replaces the desktop lyric image with a 1×1 bitmap.
            fdl.SetBitmap(new Bitmap(1, 1));
        }
        public void RefreshDesktopLyric()
        {
            if (lyric.Texts.Count == 0 || this.hid)
                return;
            int index = this.nowline;
            double k = 0;
            if (!(index < lyric.Texts.Count))
                index = 0;
            if (GMusicBox.Core.Setting.LyricShowSetting.DKalaOK)
            {
                if (!lyric.IsNull)
                {
                    double span = lyric.Times[index + 1] - lyric.Times[index];
                    double currentSpan = current - lyric.Times[index];
                    k = currentSpan / span;
                }
            }
            else
                k = 1;
            if (lyric.Texts[index] == "抱歉，无法获取歌词内容或不存在此歌曲的歌词")
            {
                index = 0;
                k = 0;
            }
            
            fdl.ClearCache();
            fdl.DrawText(lyric.Texts[index]);
            
            fdl.DrawToVisual(k, (byte)(GMusicBox.Core.Setting.LyricShowSetting.DOpacity * 255));
        }
        public void CustomDesktopLyric(string text)
        {
            ShowText(text);
        }
        /// <summary>
        /// Runs this control's painting on a Graphics supplied by the caller.
        /// </summary>
        public void PaintControl(Graphics g)
        {
            OnPaint(new PaintEventArgs(g, Bounds));
        }

        /// <summary>
        /// Exceptions during the redraw are ignored.
        /// </summary>
        private void fdl_SizeChanged(object sender, EventArgs e)
        {
            try
            {
               this.RefreshDesktopLyric();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Draws either Text alone or the lyric lines. In vertical mode every line is drawn,
        /// shifted by offy, with the current line in the highlight colour. The top and bottom 30 px
        /// then fade into the background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            
            base.OnPaint(e);
            if (lyric == null)
                return;
            int offy = 0;
            double progress = 0;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            if (!Horizontal)
                e.Graphics.Clear(GMusicBox.Core.Setting.LyricShowSetting.LBackColor);
            if (EnabledShowText)
            {
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                e.Graphics.DrawString(Text, Font, new SolidBrush(GMusicBox.Core.Setting.LyricShowSetting.LHTextColor), new Rectangle(0, 0, Width, Height), sf);
            }
            else
            {
                for (int i = 0; i < lyric.Times.Count; i++)
                {
                    if (i == lyric.Times.Count - 1)
                    {
                        break;
                    }
                    try
                    {
                        // The current line is centred. If it is wider than the control, it stays
                        // left-aligned until progress × text width reaches half the control's
                        // width, then scrolls left, and it stops once its right edge reaches Width
                        // + 2. For example, with Width 200, text 500 and progress 0.5, X is -150.
                        // At 0.9 it would be -350, so it is clamped to -298.
                        if (Horizontal)
                        {
                            if (current >= lyric.Times[i] && current < lyric.Times[i + 1])
                            {
                                double span = lyric.Times[i + 1] - lyric.Times[i];
                                double currentSpan = current - lyric.Times[i];
                                progress = currentSpan / span;
                                Size gds = TextRenderer.MeasureText(lyric.Texts[i].Trim(), Font);
                                Point p = new Point(Width / 2 - gds.Width / 2, Height / 2 - gds.Height / 2);
                                if (gds.Width > Width)
                                {
                                    p.X = 0;
                                    if (progress * gds.Width >= Width / 2)
                                        p.X = (int)-(progress * gds.Width - Width / 2);
                                    if (p.X + gds.Width < Width + 2)
                                        p.X = Width - gds.Width + 2;
                                }
                                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                                e.Graphics.DrawString(lyric.Texts[i], Font, new SolidBrush(GMusicBox.Core.Setting.LyricShowSetting.LHTextColor), p);
                            }
                        }
                        else
                        {
                            // offy moves nowline's centre to the control's centre and then slides
                            // it by the elapsed share of the distance between the centres of
                            // nowline and the next line. For example, with rows at Y 200 and 225,
                            // both 20 tall, the offset is 25, and halfway through the span offy
                            // drops by 12.
                            offy = (Height - 10) / 2 + bounds[nowline].Height / 2 - bounds[nowline].Y;
                            double span = lyric.Times[nowline + 1] - lyric.Times[nowline];
                            double currentSpan = current - lyric.Times[nowline];
                            progress = currentSpan / span;
                            double offset = bounds[nowline + 1].Y - bounds[nowline].Y + bounds[nowline].Height / 2 - bounds[nowline + 1].Height / 2;
                            offy -= (int)(offset / span * currentSpan);
                            // drag is expressed in bounds coordinates at the control's centre
                            // line, which is the point GetTimeFromLocation reads during a drag.
                            if (!dragging)
                                drag = -offy + Height/2;
                            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                            double oAlpha;
                            // With LFade on, an overlay fades out during the first second after a
                            // line starts or ends. For example, oAlpha 0.25 gives alpha 255 - 63 =
                            // 192.
                            if (current >= lyric.Times[i] && current < lyric.Times[i + 1])
                            {
                                oAlpha = current - lyric.Times[i];
                                e.Graphics.DrawString(i == 0 ? "" : lyric.Texts[i], Font, new SolidBrush(GMusicBox.Core.Setting.LyricShowSetting.LHTextColor), new Rectangle(5, offy + bounds[i].Y, bounds[i].Width, bounds[i].Height), sf);
                                if (GMusicBox.Core.Setting.LyricShowSetting.LFade && oAlpha >= 0 && oAlpha <= 1)
                                    e.Graphics.DrawString(i == 0 ? "" : lyric.Texts[i], Font, new SolidBrush(Color.FromArgb(255 - (int)(oAlpha * 255), GMusicBox.Core.Setting.LyricShowSetting.LTextColor)), new Rectangle(5, offy + bounds[i].Top, bounds[i].Width, bounds[i].Height), sf);
                            }
                            else
                            {
                                oAlpha = current - lyric.Times[i + 1];
                                e.Graphics.DrawString(i == 0 ? "" : lyric.Texts[i], Font, new SolidBrush(GMusicBox.Core.Setting.LyricShowSetting.LTextColor), new Rectangle(5, offy + bounds[i].Y, bounds[i].Width, bounds[i].Height), sf);
                                if (GMusicBox.Core.Setting.LyricShowSetting.LFade && oAlpha >= 0 && oAlpha <= 1)
                                    e.Graphics.DrawString(i == 0 ? "" : lyric.Texts[i], Font, new SolidBrush(Color.FromArgb(255 - (int)(oAlpha * 255), GMusicBox.Core.Setting.LyricShowSetting.LHTextColor)), new Rectangle(5, offy + bounds[i].Y, bounds[i].Width, bounds[i].Height), sf);

                            }
                            // While dragging, a guide line is drawn across the centre and the
                            // position is shown as mm:ss. For example, 75.4 seconds shows as
                            // 01:15.
                            if (dragging)
                            {
                                e.Graphics.DrawLine(new Pen(GMusicBox.Core.Setting.LyricShowSetting.LTextColor), 0, Height / 2, Width, Height / 2);
                                DateTime dt = new DateTime();
                                dt = dt.AddSeconds(CurrentProgress);
                                string s = dt.ToString("mm:ss");
                                e.Graphics.DrawString(s, Font, new SolidBrush(GMusicBox.Core.Setting.LyricShowSetting.LTextColor), new PointF(Width - (int)e.Graphics.MeasureString(s, Font).Width - 2, Height / 2 - Font.Height - 2));
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (!Horizontal)
                {
                    e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, Width, 30), GMusicBox.Core.Setting.LyricShowSetting.LBackColor, Color.FromArgb(0, GMusicBox.Core.Setting.LyricShowSetting.LBackColor), 90), new Rectangle(0, 0, Width, 30));
                    e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, Height - 30, Width, 30), Color.FromArgb(0,GMusicBox.Core.Setting.LyricShowSetting.LBackColor),GMusicBox.Core.Setting.LyricShowSetting.LBackColor , 90), new Rectangle(0, Height - 30, Width, 30));
                }
            }
        }
        /// <summary>
        /// Parses "m:s.hh" into seconds, reading the last part as hundredths. For example,
        /// "01:15.50" gives 75.5. Any unparsable part returns 0.
        /// </summary>
        private double GetNumberTime(string s)
        {
            string[] vals;
            int min, sec, msec;
            try
            {
                vals = s.Split(new char[] { '.', ':' });
                if (!int.TryParse(vals[0], out min))
                    return 0;
                if (!int.TryParse(vals[1], out sec))
                    return 0;
                if (!int.TryParse(vals[2], out msec))
                    return 0;
                min *= 60;
                sec = min + int.Parse(vals[1]);
                return sec + (msec / 100.0);
            }
            catch { }
            return 0;
        }
        /// <summary>
        /// Formats seconds as m:s.hh without zero padding. For example, 75.5 gives "1:15.50".
        /// </summary>
        private string GetStringTime(double time)
        {
            try
            {
                return ((int)(time / 60)).ToString() + ":" + ((int)(time % 60)).ToString() + "." + (int)((time - (int)time) * 100);
            }
            catch { }
            return "";
        }
        /// <summary>
        /// Reverses the vertical scroll. It finds j with bounds[j].Y &lt;= Y &lt; bounds[j+1].Y,
        /// then interpolates between Times[j] and Times[j+1] by Y's share of the distance between
        /// the two lines' centres. For example, with rows at Y 200 and 225 (both 20 tall), times 30
        /// and 40, and Y 210, the result is 34. A Y outside every pair returns 0.
        /// </summary>
        public double GetTimeFromLocation(int Y)
        {
            for (int j = 0; j < bounds.Length; j++)
            {
                if (j == bounds.Length - 1)
                    break;
                if (Y >= bounds[j].Y && Y < bounds[j + 1].Y)
                {
                    double offset = bounds[j + 1].Y - bounds[j].Y + bounds[j].Height / 2 - bounds[j + 1].Height / 2;
                    double span = Y - bounds[j].Y;
                    double span1 = span / offset;
                    double pan = lyric.Times[j + 1] - lyric.Times[j];
                    return lyric.Times[j] + pan * span1;
                }
            }
            return 0;
        }
        /// <summary>
        /// A drag starts only in vertical mode, only if PreLyricDrag is not cancelled, and only
        /// with a real lyric.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Horizontal)
                return;
            if (lyric==null)
                return;
            if (PreLyricDrag != null)
            {
                System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs(false);
                PreLyricDrag(this, cea);
                if (cea.Cancel)
                    return;
            }
            if (lyric.IsNull)
                return;
            Cursor = draggingCursor;
            this.mouse_offset = new Point(e.X, e.Y);
            dragging = true;
        }
        /// <summary>
        /// Moving the mouse up by 10 px raises drag by 10 and so moves to a later time; drag never
        /// goes below 0. The explicit Invalidate is needed because CurrentProgress does not repaint
        /// while dragging. ProcessChangedFromDrag is raised with null event data.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && dragging && !Horizontal)
            {
                if (lyric != null)
                {
                    if (PreDraggingLyric != null)
                    {
                        System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs(false);
                        PreDraggingLyric(this, cea);
                        if (cea.Cancel)
                            return;
                    }
                    Point newp = e.Location;
                    drag += -(newp.Y - mouse_offset.Y);
                    if (drag < 0)
                        drag = 0;

                    this.CurrentProgress = GetTimeFromLocation(drag);
                    if (ProcessChangedFromDrag != null)
                        ProcessChangedFromDrag(this, null);
                    Invalidate();
                    mouse_offset = e.Location;
                }

            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (Horizontal)
                Cursor = Cursors.Default;
            else
                Cursor = dragCursor;
        }
        /// <summary>
        /// Releasing the button ends the drag so OnPaint returns drag to following the playback
        /// position.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (Horizontal)
                Cursor = Cursors.Default;
            else
            {
                Cursor = dragCursor;
                this.dragging = false;
            }
            Invalidate();
        }
        /// <summary>
        /// bounds depends on Width and Height, so it is rebuilt here. SetLyric also resets current
        /// to 0 until the next CurrentProgress set.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!this.DesignMode)
            {
                this.SetLyric(lyric);
            }
        }
        /// <summary>
        /// Line heights come from Font.Height, so bounds has to be rebuilt whenever the font
        /// changes.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.SetLyric(lyric);
        }
    }
}
