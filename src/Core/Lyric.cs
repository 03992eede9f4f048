using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace GMusicBox.Core
{
    /// <summary>
    /// 歌词，由 LRC 文件解析而来。
    /// Texts and Times are parallel and Times ascend: entry 0 is an empty line at 0 s (the view
    /// shows the song title there), then the timed lines, then one empty closing entry whose time
    /// LyricShow stretches to the song's end.
    /// </summary>
    public class Lyric
    {
        /// <summary>
        /// The line shown when no lyric can be read; LyricShow.RefreshDesktopLyric looks for it.
        /// </summary>
        internal const string NoLyricText = "抱歉，无法获取歌词内容或不存在此歌曲的歌词";

        private static readonly Regex tag = new Regex(@"^\[([^\]]*)\]");
        private static readonly Regex timeTag = new Regex(@"^(\d+):(\d+(?:\.\d+)?)$");

        public Lyric()
        {
            this.Texts = new List<string>();
            this.Times = new List<double>();
        }

        public Lyric(string path)
            : this()
        {
            this.GetLyric(path, Encoding.UTF8);
        }

        /// <summary>
        /// 歌词每一行的文字
        /// </summary>
        public List<string> Texts { get; set; }

        /// <summary>
        /// 歌词每一行开始的时间（秒）
        /// </summary>
        public List<double> Times { get; set; }

        /// <summary>
        /// 是否没有歌词（歌词显示只显示文字）
        /// </summary>
        public bool IsNull { get; set; }

        /// <summary>
        /// 歌词文件的路径
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 读取并解析歌词文件；文件不存在或无法读取时得到一行提示。
        /// </summary>
        public void GetLyric(string path, Encoding encoding)
        {
            this.Source = path;
            this.Texts.Clear();
            this.Times.Clear();
            List<KeyValuePair<double, string>> lines = new List<KeyValuePair<double, string>>();
            try
            {
                foreach (string raw in File.ReadAllLines(path, encoding))
                {
                    // A line may carry several time tags, e.g. "[00:12.00][01:30.50]text"; other
                    // tags such as [ti:...] are metadata and give no line.
                    string s = raw.Trim();
                    List<double> times = new List<double>();
                    Match m;
                    while ((m = tag.Match(s)).Success)
                    {
                        Match t = timeTag.Match(m.Groups[1].Value.Trim());
                        if (t.Success)
                            times.Add(int.Parse(t.Groups[1].Value) * 60 + double.Parse(t.Groups[2].Value, CultureInfo.InvariantCulture));
                        s = s.Substring(m.Length);
                    }
                    foreach (double time in times)
                        lines.Add(new KeyValuePair<double, string>(time, s.Trim()));
                }
            }
            catch
            {
                lines.Clear();
                lines.Add(new KeyValuePair<double, string>(0, NoLyricText));
            }
            // A stable sort keeps lines of equal time in file order.
            List<KeyValuePair<double, string>> sorted = new List<KeyValuePair<double, string>>();
            foreach (KeyValuePair<double, string> l in lines)
            {
                int i = sorted.Count;
                while (i > 0 && sorted[i - 1].Key > l.Key) i--;
                sorted.Insert(i, l);
            }
            this.Texts.Add("");
            this.Times.Add(0);
            foreach (KeyValuePair<double, string> l in sorted)
            {
                this.Texts.Add(l.Value);
                this.Times.Add(l.Key);
            }
            // The closing entry gives the last line an end until the song's duration is known.
            this.Texts.Add("");
            this.Times.Add(this.Times[this.Times.Count - 1] + 5);
        }
    }
}
