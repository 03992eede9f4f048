/*
 * A custom-drawn slider holding a double between Minimum and Maximum. A left press and any drag
 * that follows map the pointer through ValueAt into Value, whose setter clamps, can snap to
 * MoveStep divisions, repaints and raises ValueChanged. Scroll follows each mouse-driven change,
 * and ScrollEnd the release. OnPaint maps Value back to a pixel offset along a track shortened by
 * ThumbSize, so the thumb sits where the mouse put it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GMusicBox.Core;

namespace GMusicBox
{
    /// <summary>
    /// 取值为小数的滑块（音量条、均衡器），可横向或纵向
    /// </summary>
    public class TrackBar : Control
    {
        /// <summary>
        /// 滑块在移动方向上所占的像素，值的范围对应控件长度减去它
        /// </summary>
        private const int ThumbSize = 14;
        /// <summary>
        /// The range starts as 0 to 1; changing Minimum or Maximum does not re-clamp the stored
        /// value until Value is set again.
        /// </summary>
        private double minimum, maximum = 1, value;
        private bool horizontal = true;
        private int moveStep;
        /// <summary>
        /// True only from a left press on this control until the next mouse up.
        /// </summary>
        private bool dragging;

        /// <summary>
        /// 拖动滑块时发生
        /// </summary>
        public event EventHandler Scroll;
        /// <summary>
        /// 拖动结束（松开鼠标）时发生
        /// </summary>
        public event EventHandler ScrollEnd;
        /// <summary>
        /// 每次设置 Value 时发生，值不变也发生（frmMain 用 AccessibleName 作一次性标记，须每次都被处理）
        /// </summary>
        public event EventHandler ValueChanged;

        public TrackBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            // Starts as an empty string, so the marker described at ValueChanged begins unset.
            AccessibleName = "";
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public double Minimum
        {
            get { return minimum; }
            set { minimum = value; Invalidate(); }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public double Maximum
        {
            get { return maximum; }
            set { maximum = value; Invalidate(); }
        }

        /// <summary>
        /// 是否横向；纵向时值向上增大
        /// </summary>
        public bool Horizontal
        {
            get { return horizontal; }
            set { horizontal = value; Invalidate(); }
        }

        /// <summary>
        /// 最小值到最大值之间的格数，0 为连续
        /// </summary>
        public int MoveStep
        {
            get { return moveStep; }
            set { moveStep = value; }
        }

        /// <summary>
        /// 当前值，限制在 Minimum 与 Maximum 之间，MoveStep 大于 0 时对齐到格
        /// </summary>
        public double Value
        {
            get { return value; }
            set
            {
                // Clamped first; for example 1.3 in the default range becomes 1.
                double v = Math.Max(minimum, Math.Min(maximum, value));
                if (moveStep > 0)
                {
                    double step = (maximum - minimum) / moveStep;
                    // For example, a range of 0 to 1 with MoveStep 10 gives step 0.1, and 0.37
                    // becomes 0 + Math.Round(3.7) * 0.1 = 0.4.
                    v = minimum + Math.Round((v - minimum) / step) * step;
                }
                this.value = v;
                Invalidate();
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 控件上某点对应的值
        /// </summary>
        private double ValueAt(Point p)
        {
            // For example, Width 114 leaves 100 pixels of travel, so X = 57 gives (57 - 7) / 100 =
            // 0.5; an X below 7 gives a negative fraction that the Value setter clamps. When
            // vertical, the top end maps to the maximum.
            double k = horizontal ? (double)(p.X - ThumbSize / 2) / (Width - ThumbSize)
                : (double)(Height - ThumbSize / 2 - p.Y) / (Height - ThumbSize);
            return minimum + k * (maximum - minimum);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            // Value is set before Scroll fires, so Scroll handlers read the new position; a plain
            // click raises both.
            Value = ValueAt(e.Location);
            if (Scroll != null) Scroll(this, EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging) return;
            Value = ValueAt(e.Location);
            if (Scroll != null) Scroll(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release with no drag that began on this control raises no ScrollEnd.
            if (!dragging) return;
            dragging = false;
            if (ScrollEnd != null) ScrollEnd(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int len = (horizontal ? Width : Height) - ThumbSize;
            // This is the inverse of ValueAt: with len 100 and value 0.5 in the range 0 to 1, pos
            // = 50.
            int pos = (int)Math.Round((value - minimum) / (maximum - minimum) * len);
            Rectangle track, done, thumb;
            if (horizontal)
            {
                track = new Rectangle(ThumbSize / 2, Height / 2 - 1, len, 3);
                done = new Rectangle(track.X, track.Y, pos, 3);
                thumb = new Rectangle(pos + 2, 1, ThumbSize - 5, Height - 3);
            }
            else
            {
                track = new Rectangle(Width / 2 - 1, ThumbSize / 2, 3, len);
                // When vertical, the filled part grows up from the track's bottom, and the thumb
                // moves up as pos rises.
                done = new Rectangle(track.X, track.Bottom - pos, 3, pos);
                thumb = new Rectangle(1, Height - ThumbSize - pos + 2, Width - 3, ThumbSize - 5);
            }
            using (Brush b = new SolidBrush(Color.FromArgb(200, 200, 200))) g.FillRectangle(b, track);
            using (Brush b = new SolidBrush(Color.FromArgb(102, 148, 227))) g.FillRectangle(b, done);
            using (GraphicsPath gp = Helper.CreateRoundedRectangle(thumb, 2))
            {
                g.FillPath(Brushes.White, gp);
                using (Pen p = new Pen(Color.FromArgb(120, 120, 120))) g.DrawPath(p, gp);
            }
        }
    }
}
