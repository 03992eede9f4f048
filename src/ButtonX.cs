using System;
using System.Drawing;
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// 图片按钮：普通、鼠标经过、按下时各显示一张图片
    /// </summary>
    public class ButtonX : PictureBox
    {
        private Image normalImage;

        /// <summary>
        /// 普通状态的图片，设置后立即显示
        /// </summary>
        public Image NormalImage
        {
            get { return normalImage; }
            set
            {
                normalImage = value;
                // The image is shown right away, even while the mouse is over the button or
                // pressing it.
                Image = value;
            }
        }

        /// <summary>
        /// 鼠标经过时的图片
        /// </summary>
        public Image EnterImage { get; set; }

        /// <summary>
        /// 鼠标按下时的图片
        /// </summary>
        public Image DowningImage { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            Image = EnterImage;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving always restores the normal image, even in the middle of a press.
            Image = NormalImage;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button switches to the pressed image; other buttons keep the current
            // one.
            if (e.Button == MouseButtons.Left) Image = DowningImage;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // 在按钮上松开时回到经过状态，否则回到普通状态
            Image = ClientRectangle.Contains(e.Location) ? EnterImage : NormalImage;
            base.OnMouseUp(e);
        }
    }
}
