/*
 * Shows a bitmap as a per-pixel-alpha layered window. The CreateParams override adds WS_EX_LAYERED
 * outside the designer, which UpdateLayeredWindow requires. SetBitmap selects a GDI copy of the
 * bitmap into a memory DC compatible with the screen and passes it to UpdateLayeredWindow at the
 * form's current top-left corner. It then frees every GDI object it created in its finally block.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GMusicBox
{
    public class PerPixelAlphaBlendForm : Form
    {
        #region 传说中的代码
        /// <summary>
        /// Uses a constant alpha of 255, so only the bitmap's own per-pixel alpha decides
        /// transparency.
        /// </summary>
        public virtual void SetBitmap(Bitmap bitmap)
        {
            this.SetBitmap(bitmap, 255);
        }

        /// <summary>
        /// The opacity value scales the alpha of every pixel. For example, 128 roughly halves a
        /// pixel whose own alpha is 255. The method does nothing in the designer, where
        /// CreateParams leaves the layered style off.
        /// </summary>
        public virtual void SetBitmap(Bitmap bitmap, byte opacity)
        {
            if (this.DesignMode)
                return;
            IntPtr screenDc = Win32.GetDC(IntPtr.Zero);
            IntPtr memDc = Win32.CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr oldBitmap = IntPtr.Zero;
            try
            {
                // This creates a GDI bitmap handle that this method owns and deletes in the
                // finally block.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                oldBitmap = Win32.SelectObject(memDc, hBitmap);

                Win32.Size size = new Win32.Size(bitmap.Width, bitmap.Height);
                Win32.Point pointSource = new Win32.Point(0, 0);
                Win32.Point topPos = new Win32.Point(this.Left, this.Top);
                Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
                blend.BlendOp = Win32.AC_SRC_OVER;
                blend.BlendFlags = Win32.AC_SRC_OVER;
                blend.SourceConstantAlpha = opacity;
                blend.AlphaFormat = (byte)Win32.AC_SRC_ALPHA;

                Win32.UpdateLayeredWindow(this.Handle, screenDc,
                           ref topPos, ref size, memDc,
                           ref pointSource, 0, ref blend,
                           Win32.ULW_ALPHA);
            }
            finally
            {
                Win32.ReleaseDC(IntPtr.Zero, screenDc);
                // The old bitmap is selected back into memDc before hBitmap is deleted, because a
                // GDI object should not be deleted while it is still selected into a DC.
                if (hBitmap != IntPtr.Zero)
                {
                    Win32.SelectObject(memDc, oldBitmap);
                    Win32.DeleteObject(hBitmap);
                }
                Win32.DeleteDC(memDc);
            }
        }

        /// <summary>
        /// UpdateLayeredWindow works only on windows that have the WS_EX_LAYERED extended style.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                if (this.DesignMode)
                    return base.CreateParams;
                const int WS_EX_LAYERED = 0x00080000;
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_LAYERED;
                return cp;
            }
        }
    } 
    #endregion
}
