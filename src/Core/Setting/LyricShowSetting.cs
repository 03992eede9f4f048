/*
 * Keeps lyric display preferences as string entries in one shared Settings object, which is loaded
 * from and written to an XML file under Settings.SettingSavePath. Every property indexes the
 * static Data, so Update (or the Data setter) must run before any property is used; until then
 * Data is null and every access throws. Each getter reads its key and returns a built-in default
 * when the stored text is empty, otherwise it parses the text, so malformed stored values throw.
 * Setters change only the in-memory Settings, and nothing reaches disk until Save runs.
 */
using System;
using System.Drawing;

namespace GMusicBox.Core.Setting
{
    public class LyricShowSetting
    {
        /// <summary>
        /// One instance shared by all properties; Update replaces it whole, so setter changes not
        /// yet saved are lost on reload.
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
                // The fixed relative path with backslash separators is appended to the save path
                // on every read, so it follows any change to SettingSavePath.
                return Settings.SettingSavePath + "\\Config\\Configs\\LyricShow.xml";
            }
        }
        public static void Update()
        {
            // Builds a fresh Settings from FileName, dropping any edits made through setters since
            // the last Save.
            Data = new Settings(FileName);
        }
        public static void Save()
        {
            // Writes the current in-memory values to FileName; with Data still null this throws.
            Data.WriteAllSettings(FileName);
        }
        public static Color DBackColor
        {
            get
            {
                string a = Data["DBackColor"];
                // An empty string means the key is unset; colors go through the
                // Helper.String2Color and Color2String pair, so stored text must be in the format
                // that pair uses.
                if (a == "") return Color.FromArgb(128, 128, 128);
                return Helper.String2Color(a);
            }
            set
            {
                Data["DBackColor"] = Helper.Color2String(value);
            }
        }
        public static Color DBorderColor
        {
            get
            {
                string a = Data["DBorderColor"];
                if (a == "") return Color.FromArgb(0, 0, 0);
                return Helper.String2Color(a);
            }
            set
            {
                Data["DBorderColor"] = Helper.Color2String(value);
            }
        }
        public static string DFont
        {
            get
            {
                string a = Data["DFont"];
                // Font settings are returned and stored as raw text, with no parsing or validation
                // here.
                if (a == "") return "幼圆,25,1";
                return a;
            }
            set
            {
                Data["DFont"] = value;
            }
        }
        public static bool DKalaOK
        {
            get
            {
                string a = Data["DKalaOK"];
                if (a == "") return true;
                // bool.Parse accepts "True" or "False" in any letter case, which covers what
                // bool.ToString writes in the setter; any other text throws FormatException.
                return bool.Parse(a);
            }
            set
            {
                Data["DKalaOK"] = value.ToString();
            }
        }
        public static int DLinearMode
        {
            get
            {
                string a = Data["DLinearMode"];
                if (a == "") return 0;
                // int.Parse uses the current culture, and non-numeric text throws FormatException.
                return int.Parse(a);
            }
            set
            {
                Data["DLinearMode"] = value.ToString();
            }
        }
        public static Color DHTextColor
        {
            get
            {
                string a = Data["DHTextColor"];
                if (a == "") return Color.FromArgb(255, 255, 0);
                return Helper.String2Color(a);
            }
            set
            {
                Data["DHTextColor"] = Helper.Color2String(value);
            }
        }
        public static Color DHTextColor1
        {
            get
            {
                string a = Data["DHTextColor1"];
                if (a == "") return Color.FromArgb(255, 232, 137);
                // Parsed here instead of through Helper: the text is split on commas and the first
                // three parts become red, green and blue, so "255,232,137" gives that opaque
                // color; fewer than three parts throws IndexOutOfRangeException and further parts
                // are ignored.
                string[] b = a.Split(',');
                return Color.FromArgb(int.Parse(b[0]), int.Parse(b[1]), int.Parse(b[2]));
            }
            set
            {
                Data["DHTextColor1"] = Helper.Color2String(value);
            }
        }
        public static double DOpacity
        {
            get
            {
                string a = Data["DOpacity"];
                if (a == "") return 1d;
                // Accepts either a percentage or a plain number: "80%" drops the sign and gives 80
                // / 100 = 0.8, while "0.8" gives 0.8 directly; the setter always writes the plain
                // number.
                if (a[a.Length - 1] == '%')
                {
                    a = a.Substring(0, a.Length - 1);
                    return double.Parse(a) / 100d;
                }
                return double.Parse(a);
            }
            set
            {
                // double.ToString and double.Parse both use the current culture, so a value saved
                // under one decimal separator may not parse under another.
                Data["DOpacity"] = value.ToString();
            }
        }
        public static Color DTextColor
        {
            get
            {
                string a = Data["DTextColor"];
                if (a == "") return Color.FromArgb(144, 210, 248);
                return Helper.String2Color(a);
            }
            set
            {
                Data["DTextColor"] = Helper.Color2String(value);
            }
        }
        public static Color DTextColor1
        {
            get
            {
                string a = Data["DTextColor1"];
                if (a == "") return Color.FromArgb(55, 137, 221);
                return Helper.String2Color(a);
            }
            set
            {
                Data["DTextColor1"] = Helper.Color2String(value);
            }
        }
        public static Color LBackColor
        {
            get
            {
                // The L-prefixed properties follow the same pattern with their own defaults,
                // separate from the D-prefixed ones.
                string a = Data["LBackColor"];
                if (a == "") return Color.FromArgb(255, 255, 255);
                return Helper.String2Color(a);
            }
            set
            {
                Data["LBackColor"] = Helper.Color2String(value);
            }
        }
        public static bool LFade
        {
            get
            {
                string a = Data["LFade"];
                if (a == "") return true;
                return bool.Parse(a);
            }
            set
            {
                Data["LFade"] = value.ToString();
            }
        }
        public static string LFont
        {
            get
            {
                string a = Data["LFont"];
                if (a == "") return "宋体,9,0";
                return a;
            }
            set
            {
                Data["LFont"] = value;
            }
        }
        public static Color LHTextColor
        {
            get
            {
                string a = Data["LHTextColor"];
                if (a == "") return Color.FromArgb(0, 0, 0);
                return Helper.String2Color(a);
            }
            set
            {
                Data["LHTextColor"] = Helper.Color2String(value);
            }
        }
        public static Color LTextColor
        {
            get
            {
                string a = Data["LTextColor"];
                if (a == "") return Color.FromArgb(153, 153, 153);
                return Helper.String2Color(a);
            }
            set
            {
                Data["LTextColor"] = Helper.Color2String(value);
            }
        }
    }
}
