using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace GMusicBox.Core
{
    /// <summary>
    /// 歌曲列表：我的列表、音乐榜单或专题列表
    /// </summary>
    public sealed class MusicList
    {
        private string url;

        /// <summary>
        /// 创建一个空的歌曲列表
        /// </summary>
        public MusicList()
            : this("", "")
        {
        }

        /// <summary>
        /// 用列表地址和名称创建歌曲列表
        /// </summary>
        /// <param name="url">云端列表地址，我的列表为空字符串</param>
        /// <param name="name">列表名称</param>
        public MusicList(string url, string name)
        {
            this.url = url;
            this.Name = name;
            this.Songs = new List<Song>();
        }

        /// <summary>
        /// 获取或设置列表名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 获取列表中的歌曲
        /// </summary>
        public List<Song> Songs { get; private set; }

        /// <summary>
        /// 获取列表中指定序号的歌曲
        /// </summary>
        public Song this[int index]
        {
            get { return this.Songs[index]; }
        }

        /// <summary>
        /// 从文件读取列表
        /// </summary>
        /// <param name="path">列表文件路径</param>
        public void Load(string path)
        {
            XmlDocument xd = new XmlDocument();
            // A missing file or invalid XML throws from here to the caller.
            xd.Load(path);
            this.Read(xd);
        }

        /// <summary>
        /// 把列表保存到文件（results/listname 和 results/songList/song）
        /// </summary>
        /// <param name="path">列表文件路径</param>
        public void Save(string path)
        {
            StringBuilder sb = new StringBuilder();
            // The XML is built by hand, so the name must be escaped by ReplaceXMLchars. ToXML(2)
            // indents the songs two tabs deep, under songList.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<results>\r\n");
            sb.Append("\t<listname>" + Helper.ReplaceXMLchars(this.Name) + "</listname>\r\n\t<songList>\r\n");
            foreach (Song s in this.Songs) sb.Append(s.ToXML(2));
            sb.Append("\t</songList>\r\n</results>\r\n");
            // WriteAllText writes UTF-8 without a BOM, which matches the encoding in the
            // declaration.
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// 从列表地址获取榜单或专题的名称和歌曲
        /// </summary>
        public void GetChartData()
        {
            XmlDocument xd = new XmlDocument();
            // The list is fetched synchronously, which blocks the calling thread until it has
            // loaded.
            xd.Load(this.url);
            this.Read(xd);
        }

        /// <summary>
        /// 获取全部专题列表及其歌曲
        /// </summary>
        /// <returns>专题列表，获取失败时返回空值</returns>
        public static MusicList[] GetTopiclistings()
        {
            // Any failure, including one in a single topic, throws away all the lists and returns
            // null.
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load("http://www.google.cn/music/topiclistingdir?output=xml");
                List<MusicList> lists = new List<MusicList>();
                foreach (XmlNode node in xd.SelectNodes("results/topicList/topic"))
                {
                    MusicList ml = new MusicList("http://www.google.cn/music/topiclisting?id=" +
                        node.SelectSingleNode("id").InnerText + "&output=xml", node.SelectSingleNode("name").InnerText);
                    // Each topic costs one more request, made one after another.
                    ml.GetChartData();
                    lists.Add(ml);
                }
                return lists.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 从列表文档读取名称和歌曲
        /// </summary>
        private void Read(XmlDocument xd)
        {
            // If listname is missing, SelectSingleNode returns null and InnerText throws before
            // the songs are touched.
            this.Name = xd.SelectSingleNode("results/listname").InnerText;
            // The list is cleared first, so reading again replaces the songs rather than appending
            // to them.
            this.Songs.Clear();
            this.Songs.AddRange(Song.GetSongList(xd, "results/songList/song"));
        }
    }
}
