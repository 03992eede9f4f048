/*
 * Extends the WinForms ListView so that, on its first paint message (0x0f), it applies the
 * Explorer visual theme and, on Windows 6.0 or later outside the designer, swaps the font. While
 * the control is in Details view and NeverShowHScrollBar is true, every message first calls
 * ShowScrollBar with bar 0 and show 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace GMusicBox
{
    public class ListView : System.Windows.Forms.ListView
    {
        private bool themeApplied = false;
        private bool neverShowHScrollBar = true;

        [DefaultValue(true)]
        public bool NeverShowHScrollBar { get { return neverShowHScrollBar; } set { neverShowHScrollBar = value; } }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x0f && !themeApplied)
            {
                if (Environment.OSVersion.Version.Major >= 6 && !DesignMode)
                {
                    Font = new Font("微软雅黑", 9f);
                }

                GMusicBox.Core.NativeMethods.SetWindowTheme(Handle, "explorer", null);
                // Set only after theming, so this setup runs once per control.
                themeApplied = true;
            }
            if (View == System.Windows.Forms.View.Details && NeverShowHScrollBar) GMusicBox.Core.NativeMethods.ShowScrollBar(Handle, 0, 0);
            base.WndProc(ref m);
        }
    }
}
