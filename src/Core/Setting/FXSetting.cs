using System;

namespace GMusicBox.Core.Setting
{
    /// <summary>
    /// Static holder for the sound effect settings the equalizer window edits.
    /// </summary>
    public class FXSetting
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
                return Settings.SettingSavePath + "\\Config\\Configs\\FX.xml";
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
        /// Names of the effects switched on, '|'-separated in the file; none by default.
        /// </summary>
        public static string[] EnabledDsp
        {
            get
            {
                string a = Data["EnabledDsp"];
                if (a == "") return new string[0];
                return a.Split('|');
            }
            set
            {
                Data["EnabledDsp"] = string.Join("|", value);
            }
        }
        /// <summary>
        /// Gain in dB of each equalizer band, comma-separated in the file; all 0 by default.
        /// </summary>
        public static float[] EQ
        {
            get
            {
                string a = Data["EQ"];
                if (a == "") return new float[10];
                return Array.ConvertAll(a.Split(','), float.Parse);
            }
            set
            {
                Data["EQ"] = string.Join(",", Array.ConvertAll(value, f => f.ToString()));
            }
        }
    }
}
