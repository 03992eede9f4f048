using System;

namespace GMusicBox.Core.Setting
{
    /// <summary>
    /// Static holder for the options of the settings dialog. Each getter falls back to a built-in
    /// default when its key reads as an empty string.
    /// </summary>
    public class StandardSetting
    {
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
                return Settings.SettingSavePath + "\\Config\\Configs\\Standard.xml";
            }
        }
        public static void Update()
        {
            Data = new Settings(FileName);
        }
        public static void Save()
        {
            Data.WriteAllSettings(FileName);
        }
        /// <summary>
        /// Starts playing the last song when the program starts.
        /// </summary>
        public static bool AutoStart
        {
            get
            {
                string a = Data["AutoStart"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["AutoStart"] = value.ToString();
            }
        }
        /// <summary>
        /// Largest size of the song cache in MB.
        /// </summary>
        public static int CacheMax
        {
            get
            {
                string a = Data["CacheMax"];
                if (a == "") return 200;
                return int.Parse(a);
            }
            set
            {
                Data["CacheMax"] = value.ToString();
            }
        }
        /// <summary>
        /// What closing the main window does: 0 asks, 1 hides it to the tray, 2 exits.
        /// </summary>
        public static int CloseEvent
        {
            get
            {
                string a = Data["CloseEvent"];
                if (a == "") return 0;
                return int.Parse(a);
            }
            set
            {
                Data["CloseEvent"] = value.ToString();
            }
        }
        /// <summary>
        /// Slides the list expanders instead of moving them at once.
        /// </summary>
        public static bool ExpanderAnimation
        {
            get
            {
                string a = Data["ExpanderAnimation"];
                if (a == "") return true;
                return bool.Parse(a);
            }
            set
            {
                Data["ExpanderAnimation"] = value.ToString();
            }
        }
        /// <summary>
        /// Registers the global hotkeys of HotKeys.
        /// </summary>
        public static bool HotKey
        {
            get
            {
                string a = Data["HotKey"];
                if (a == "") return true;
                return bool.Parse(a);
            }
            set
            {
                Data["HotKey"] = value.ToString();
            }
        }
        /// <summary>
        /// '|'-separated "ctrl,shift,alt,keycode" entries for the slots 0 show/hide, 1 play/pause, 2 previous,
        /// 3 next, 4 mute, 5 volume up, 6 volume down; by default Ctrl+Alt with W, F5, Left, Right, M, Up
        /// and Down.
        /// </summary>
        public static string HotKeys
        {
            get
            {
                string a = Data["HotKeys"];
                if (a == "") return "True,False,True,87|True,False,True,116|True,False,True,37|True,False,True,39|True,False,True,77|True,False,True,38|True,False,True,40";
                return a;
            }
            set
            {
                Data["HotKeys"] = value;
            }
        }
        /// <summary>
        /// Minimizing hides the window to the tray.
        /// </summary>
        public static bool MinimizeToTray
        {
            get
            {
                string a = Data["MinimizeToTray"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["MinimizeToTray"] = value.ToString();
            }
        }
        /// <summary>
        /// Registers the play/pause, previous and next keys of a multimedia keyboard.
        /// </summary>
        public static bool MultimediaKeyboard
        {
            get
            {
                string a = Data["MultimediaKeyboard"];
                if (a == "") return true;
                return bool.Parse(a);
            }
            set
            {
                Data["MultimediaKeyboard"] = value.ToString();
            }
        }
        /// <summary>
        /// Shows the advertisement strip under the main window.
        /// </summary>
        public static bool ShowAd
        {
            get
            {
                string a = Data["ShowAd"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["ShowAd"] = value.ToString();
            }
        }
        /// <summary>
        /// Shows the now-playing tip when a song starts.
        /// </summary>
        public static bool ShowNowPlaying
        {
            get
            {
                string a = Data["ShowNowPlaying"];
                if (a == "") return true;
                return bool.Parse(a);
            }
            set
            {
                Data["ShowNowPlaying"] = value.ToString();
            }
        }
        /// <summary>
        /// Scrolls the song name in the title bar.
        /// </summary>
        public static bool Subtitle
        {
            get
            {
                string a = Data["Subtitle"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["Subtitle"] = value.ToString();
            }
        }
        /// <summary>
        /// Keeps the windows above other windows.
        /// </summary>
        public static bool TopMost
        {
            get
            {
                string a = Data["TopMost"];
                if (a == "") return false;
                return bool.Parse(a);
            }
            set
            {
                Data["TopMost"] = value.ToString();
            }
        }
    }
}
