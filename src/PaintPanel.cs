/*
 * Exists only to set Panel's protected DoubleBuffered flag when constructed.
 */
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// 双缓冲的面板，自绘时不闪烁
    /// </summary>
    public class PaintPanel : Panel
    {
        public PaintPanel()
        {
            DoubleBuffered = true;
        }
    }
}
