using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GMusicBox.Core
{
    class HotKey : IMessageFilter
    {
        #region p/Invoke

        public enum KeyFlags
        {
            MOD_NONE = 0x0,
            MOD_ALT = 0x1,
            MOD_CONTROL = 0x2,
            MOD_SHIFT = 0x4,
            MOD_WIN = 0x8
        }

        [DllImport("user32.dll")]
        public static extern uint RegisterHotKey(IntPtr hWnd, uint id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        public static extern uint UnregisterHotKey(IntPtr hWnd, uint id);

        [DllImport("kernel32.dll")]
        public static extern uint GlobalAddAtom(string lpString);

        [DllImport("kernel32.dll")]
        public static extern uint GlobalDeleteAtom(uint nAtom);

        #endregion

        /// <summary>
        /// Delegate for our event.
        /// </summary>
        public delegate void HotkeyEventHandler(int HotKeyID);
        /// <summary>
        /// Occurrs when a hotkey is pressed.
        /// </summary>
        public event HotkeyEventHandler OnHotKey;

        Hashtable keyIDs = new Hashtable();
        private IntPtr hWnd;

        public HotKey(IntPtr hWnd)
        {
            this.hWnd = hWnd;
        }

        /// <summary>
        /// Registers a hot key with the system.
        /// </summary>
        /// <param name="Key">The Key itself that is associated with the hot key.</param>
        /// <param name="keyflags">A combination of Flags that must be pressed in combination with the Key.</param>
        public int RegisterHotkey(Keys Key, KeyFlags keyflags)
        {
            string IDString = Guid.NewGuid().ToString();
            // Each registration gets a fresh global atom from a new GUID string, so ids never
            // collide with other registrations.
            uint id = GlobalAddAtom(IDString);
            RegisterHotKey(hWnd, id, (uint)keyflags, (uint)Key);
            keyIDs.Add(id, id);
            return (int)id;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void UnregisterHotkeys()
        {
            foreach (uint keyID in keyIDs.Values)
            {
                UnregisterHotKey(this.hWnd, keyID);
                // The atom is deleted after unregistering, since the id came from GlobalAddAtom.
                GlobalDeleteAtom(keyID);
            }
            keyIDs.Clear();
        }

        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message m)
        {
            // 0x0312 is WM_HOTKEY; WParam carries the id given to RegisterHotKey.
            if (m.Msg == 0x0312)
            {
                if (OnHotKey != null)
                {
                    foreach (uint keyID in keyIDs.Values)
                    {
                        if ((int)m.WParam == (int)keyID)
                        {
                            this.OnHotKey((int)m.WParam);
                            // Returning true consumes the message so it is not dispatched further;
                            // unknown ids pass through.
                            return true;
                        }
                    }
                }

            }
            return false;
        }

        #endregion

        internal static string GetHotKeyString(string data)
        {
            // 计算快捷键字符串
            string[] fields = data.Split(',');
            string modifiers = "";
            // data is four comma-separated fields: Ctrl, Shift and Alt flags parsed by
            // Convert.ToBoolean, then the key code as an integer; fewer fields throws.
            string keyName = ((Keys)int.Parse(fields[3])).ToString();
            // The digit keys' Keys names are "D0" to "D9"; dropping the first character leaves
            // "0" to "9".
            if (int.Parse(fields[3]) >= (int)Keys.D0 && int.Parse(fields[3]) <= (int)Keys.D9) keyName = keyName.Substring(1);

            if (Convert.ToBoolean(fields[0])) modifiers += "Ctrl + ";
            if (Convert.ToBoolean(fields[1])) modifiers += "Shift + ";
            if (Convert.ToBoolean(fields[2])) modifiers += "Alt + ";
            // A modifier key on its own is not shown as the main key, so "Ctrl + ControlKey"
            // becomes just the prefix.
            if (keyName == "ControlKey" || keyName == "ShiftKey" || keyName == "Menu") keyName = "";
            string text = modifiers + keyName;

            // A result ending in " + " has modifiers but no main key and is treated as no
            // shortcut, giving an empty string.
            if (text.EndsWith(" + ")) text = "";

            return text;

        }

    }
}
