/*
 * Remembers the main window's state between runs as text values in one XML file under the settings
 * folder, all kept in the shared static Data object. Update must run before any property is used,
 * because every getter and setter reads or writes through Data. Numbers and booleans are stored
 * through ToString, integer arrays as comma-joined lists and the lyric location as "X,Y". Setters
 * change only memory, so a change is lost unless Save runs before the program exits or Update runs
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GMusicBox.Core.Setting
{
    /// <summary>
    /// Static holder for the state the main window keeps between runs. Each getter falls back to a
    /// built-in default when its key reads as an empty string.
    /// </summary>
    public class MainSetting
    {
        /// <summary>
        /// One object serves every property below, so replacing it through the Data setter or
        /// Update swaps all values at once.
        /// </summary>
        static Settings data;
        public static GMusicBox.Core.Setting.Settings Data
        {
            get { return data; }
            set { data = value; }
        }
        public static string FileName
        {
            get
            {
                // Built with literal backslashes, giving
                // <SettingSavePath>\Config\Configs\Main.xml.
                return Settings.SettingSavePath + "\\Config\\Configs\\Main.xml";
            }
        }
        public static void Update()
        {
            // Reloads from disk and drops any value that was set but not saved; a missing file
            // gives an object where every key reads as empty.
            Data = new Settings(FileName);
        }
        public static void Save()
        {
            // Writes the whole in-memory set, including any keys loaded from the file that no
            // property here reads.
            Data.WriteAllSettings(FileName);
        }
        public static double Volume
        {
            get
            {
                string a = Data["Volume"];
                // Text that is not a number makes double.Parse throw rather than fall back to 0.5.
                if (a == "") return 0.5d;
                return double.Parse(a);
            }
            set
            {
                Data["Volume"] = value.ToString();
            }
        }
        public static bool Mute
        {
            get
            {
                string a = Data["Mute"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["Mute"] = value.ToString();
            }
        }
        /// <summary>
        /// 0 random, 1 list loop, 2 single loop.
        /// </summary>
        public static int LoopMode
        {
            get
            {
                string a = Data["LoopMode"];
                if (a == "") return 1;
                return int.Parse(a);
            }
            set
            {
                Data["LoopMode"] = value.ToString();
            }
        }
        /// <summary>
        /// {type, list, song} of the last song played, -1s when none.
        /// </summary>
        public static int[] LastPlay
        {
            get
            {
                string a = Data["LastPlay"];
                // Three -1 entries mean no song; a parsed array keeps whatever length the stored
                // text had.
                if (a == "") return new int[] { -1, -1, -1 };
                return ParseInts(a);
            }
            set
            {
                // For example {2, 0, 15} is stored as "2,0,15", the form ParseInts splits again.
                Data["LastPlay"] = string.Join(",", Array.ConvertAll(value, i => i.ToString()));
            }
        }
        /// <summary>
        /// {type, list} of the list last shown.
        /// </summary>
        public static int[] LastSelected
        {
            get
            {
                string a = Data["LastSelected"];
                if (a == "") return new int[] { 0, 0 };
                return ParseInts(a);
            }
            set
            {
                Data["LastSelected"] = string.Join(",", Array.ConvertAll(value, i => i.ToString()));
            }
        }
        /// <summary>
        /// The choice last made in the close dialog: 0 exit, 1 to the tray.
        /// </summary>
        public static int LastSelectedCloseEvent
        {
            get
            {
                string a = Data["LastSelectedCloseEvent"];
                if (a == "") return 0;
                return int.Parse(a);
            }
            set
            {
                Data["LastSelectedCloseEvent"] = value.ToString();
            }
        }
        public static bool LastDesktopLyricVisible
        {
            get
            {
                string a = Data["LastDesktopLyricVisible"];
                if (a == "") return true;
                return bool.Parse(a);
            }
            set
            {
                Data["LastDesktopLyricVisible"] = value.ToString();
            }
        }
        public static int LastDesktopLyricWidth
        {
            get
            {
                string a = Data["LastDesktopLyricWidth"];
                // This width also feeds the default location below, which centres a lyric window
                // of this width.
                if (a == "") return 800;
                return int.Parse(a);
            }
            set
            {
                Data["LastDesktopLyricWidth"] = value.ToString();
            }
        }
        /// <summary>
        /// Defaults to the bottom centre of the primary screen's working area.
        /// </summary>
        public static Point LastDesktopLyricLocation
        {
            get
            {
                string a = Data["LastDesktopLyricLocation"];
                if (a == "")
                {
                    Rectangle wa = Screen.PrimaryScreen.WorkingArea;
                    // For example a working area with Left 0, Width 1920 and Bottom 1040, and the
                    // default width 800, gives X = (1920 - 800) / 2 = 560 and Y = 920.
                    return new Point(wa.Left + (wa.Width - LastDesktopLyricWidth) / 2, wa.Bottom - 120);
                }
                // Only the first two numbers are used; text holding fewer than two makes the
                // indexing throw.
                int[] p = ParseInts(a);
                return new Point(p[0], p[1]);
            }
            set
            {
                // Saved as, for example, "560,920", which ParseInts turns back into two integers.
                Data["LastDesktopLyricLocation"] = value.X + "," + value.Y;
            }
        }
        public static bool LastDesktopLyricLock
        {
            get
            {
                string a = Data["LastDesktopLyricLock"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["LastDesktopLyricLock"] = value.ToString();
            }
        }
        public static bool LastDownloadLyric
        {
            get
            {
                string a = Data["LastDownloadLyric"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["LastDownloadLyric"] = value.ToString();
            }
        }
        /// <summary>
        /// File name rule without ".mp3"; see Helper.ReplaceDownloadStrings.
        /// </summary>
        public static string LastDownloadNameRules
        {
            get
            {
                string a = Data["LastDownloadNameRules"];
                // The ${name} and ${artist} placeholders stay literal here; nothing in this class
                // substitutes them.
                if (a == "") return "${name} - ${artist}";
                return a;
            }
            set
            {
                Data["LastDownloadNameRules"] = value;
            }
        }
        /// <summary>
        /// "" until a folder is chosen; AddTask then uses the Downloads folder under SettingSavePath.
        /// </summary>
        public static string LastDownloadSavePath
        {
            get
            {
                // No default is applied, so callers receive the empty string and must handle it
                // themselves.
                return Data["LastDownloadSavePath"];
            }
            set
            {
                Data["LastDownloadSavePath"] = value;
            }
        }
        private static int[] ParseInts(string s)
        {
            // "3,1,7" gives {3, 1, 7}; an empty piece, as in "3,,7", or any non-number makes
            // int.Parse throw.
            return Array.ConvertAll(s.Split(','), int.Parse);
        }
    }
}
