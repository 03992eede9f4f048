/*
 * A clickable header that draws its title, cut with an ellipsis, on the left and a filled triangle
 * near the right edge. A click only ever expands it; collapsing happens only when other code sets
 * Expanded to false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// 列表标题式的展开按钮：左边是标题文字，右边是展开/收起标记，单击时展开
    /// </summary>
    public class Expander : ButtonX
    {
        private bool expanded;

        /// <summary>
        /// 展开状态改变时发生
        /// </summary>
        public event EventHandler ExpandedChanged;

        /// <summary>
        /// 是否已展开
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                // Assigning the current value returns early, with no repaint and no
                // ExpandedChanged.
                if (expanded == value) return;
                expanded = value;
                Invalidate();
                if (ExpandedChanged != null) ExpandedChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Set before base.OnClick, so ExpandedChanged fires first and Click handlers already
            // see the expanded state.
            Expanded = true;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The text box spans x 8 to Width - 16, which keeps the mark around Width - 12 clear
            // of the text.
            TextRenderer.DrawText(pe.Graphics, Text, Font, new Rectangle(8, 0, Width - 24, Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            // 展开时三角形向下，收起时向右
            int x = Width - 12, y = Height / 2;
            Point[] mark = expanded
                ? new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) }
                : new Point[] { new Point(x - 2, y - 4), new Point(x + 2, y), new Point(x - 2, y + 4) };
            using (Brush b = new SolidBrush(ForeColor)) pe.Graphics.FillPolygon(b, mark);
        }
    }
}
