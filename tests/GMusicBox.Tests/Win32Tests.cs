/*
 * Checks that a HotKey bound to a form's handle raises its event, and reports the message as
 * handled, only when the message's WParam equals the id that RegisterHotkey returned.
 */
using System;
using System.Windows.Forms;
using GMusicBox.Core;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>The first commit's Windows API callers, run through stubs/win32 under Xvfb.</summary>
    public class Win32Tests
    {
        [Fact]
        public void HotKeyRaisesOnlyForItsId()
        {
            using (Form f = new Form())
            {
                HotKey hk = new HotKey(f.Handle);
                int got = 0;
                hk.OnHotKey += id => got = id;
                int key = hk.RegisterHotkey(Keys.F9, HotKey.KeyFlags.MOD_CONTROL | HotKey.KeyFlags.MOD_ALT);

                // key + 1 is an id other than the registered one, so the filter should pass this
                // message on and leave got unchanged.
                Message m = Message.Create(f.Handle, 0x0312, new IntPtr(key + 1), IntPtr.Zero);
                Assert.False(hk.PreFilterMessage(ref m));
                Assert.Equal(0, got);
                m.WParam = new IntPtr(key);
                Assert.True(hk.PreFilterMessage(ref m));
                Assert.Equal(key, got);
                hk.UnregisterHotkeys();
            }
        }
    }
}
