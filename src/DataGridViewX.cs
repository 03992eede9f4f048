/*
 * Subclasses DataGridView only to set its protected DoubleBuffered flag in the constructor.
 */
using System.Windows.Forms;

namespace GMusicBox
{
    /// <summary>
    /// 双缓冲的 DataGridView，频繁刷新时不闪烁
    /// </summary>
    public class DataGridViewX : DataGridView
    {
        public DataGridViewX()
        {
            DoubleBuffered = true;
        }
    }
}
