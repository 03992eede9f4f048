using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GMusicBox.Core.Setting
{
    /// <summary>
    /// A set of named string values kept in one XML file. A key that was never set reads as "".
    /// </summary>
    public class Settings
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// 程序保存设置、列表和缓存的文件夹
        /// </summary>
        public static string SettingSavePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GMusicBox");
            }
        }

        /// <summary>
        /// Loads the file when it exists; otherwise every key starts unset.
        /// </summary>
        public Settings(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            XmlDocument xd = new XmlDocument();
            xd.Load(fileName);
            foreach (XmlNode node in xd.SelectNodes("Settings/Setting"))
                values[node.Attributes["Name"].Value] = node.Attributes["Value"].Value;
        }

        public string this[string key]
        {
            get
            {
                string v;
                return values.TryGetValue(key, out v) ? v : "";
            }
            set
            {
                values[key] = value;
            }
        }

        /// <summary>
        /// Writes every value to the file, creating its folder first.
        /// </summary>
        public void WriteAllSettings(string fileName)
        {
            Helper.CreateDirectory(fileName);
            XmlDocument xd = new XmlDocument();
            xd.AppendChild(xd.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = xd.CreateElement("Settings");
            xd.AppendChild(root);
            foreach (KeyValuePair<string, string> kv in values)
            {
                XmlElement e = xd.CreateElement("Setting");
                e.SetAttribute("Name", kv.Key);
                e.SetAttribute("Value", kv.Value);
                root.AppendChild(e);
            }
            xd.Save(fileName);
        }
    }
}
