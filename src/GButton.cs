/*
 * A push button that paints itself in layers: the parent background, a themed face picked from its
 * own hover and press flags, an optional image, centred text and an optional drop-down triangle.
 * The mouse overrides set those flags and call Invalidate, so each change repaints the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace GMusicBox
{
    /// <summary>
    /// 自绘文字的按钮，可显示图片和下拉箭头
    /// </summary>
    public class GButton : Button
    {
        private bool showArrow;
        private Point textOffset;
        private bool hot, pressed;

        /// <summary>
        /// 是否在右侧显示下拉箭头（用于弹出菜单的按钮）
        /// </summary>
        public bool ShowArrow
        {
            get { return showArrow; }
            set { showArrow = value; Invalidate(); }
        }

        /// <summary>
        /// 文字相对居中位置的偏移
        /// </summary>
        public Point TextOffset
        {
            get { return textOffset; }
            set { textOffset = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hot = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button marks the press, but releasing any button clears it.
            if (e.Button == MouseButtons.Left) pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Disabled wins over pressed and pressed over hover, so a press held while the pointer
            // leaves still draws as pressed.
            PushButtonState state = !Enabled ? PushButtonState.Disabled : pressed ? PushButtonState.Pressed
                : hot ? PushButtonState.Hot : PushButtonState.Normal;
            // The parent's background is painted first, so any area the themed face leaves
            // uncovered shows the parent.
            ButtonRenderer.DrawParentBackground(g, ClientRectangle, this);
            ButtonRenderer.DrawButton(g, ClientRectangle, state);
            if (Image != null)
            {
                // 没有文字时图片居中，否则放在左侧
                int x = Text.Length == 0 ? (Width - Image.Width) / 2 : 4;
                g.DrawImage(Image, x, (Height - Image.Height) / 2, Image.Width, Image.Height);
            }
            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            Size size = TextRenderer.MeasureText(g, Text, Font, Size.Empty, TextFormatFlags.NoPadding);
            // The text is centred on the whole button even when an image sits on the left, then
            // shifted by TextOffset.
            Point p = new Point((Width - size.Width) / 2 + textOffset.X, (Height - size.Height) / 2 + textOffset.Y);
            TextRenderer.DrawText(g, Text, Font, p, color, TextFormatFlags.NoPadding);
            if (showArrow)
            {
                // The arrow points down, spanning x = Width - 15 to Width - 8 with its tip at
                // Width - 12.
                int ax = Width - 12, ay = Height / 2 - 1;
                using (Brush b = new SolidBrush(color))
                    g.FillPolygon(b, new Point[] { new Point(ax - 3, ay), new Point(ax + 4, ay), new Point(ax, ay + 4) });
            }
        }
    }
}
