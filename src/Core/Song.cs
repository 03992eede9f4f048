/*
 * Wraps a song's metadata and fetches it over HTTP. Search and GetSongList load an XmlDocument
 * from a URL and pass it to the internal GetSongList, which builds one Song per matched node.
 * GetDownloadUrl instead scrapes a link out of an HTML page. ToXML writes a song as a song element
 * whose child names are the ones GetSongList reads. Artists holds the performer list that both the
 * parser and ToXML walk. Properties have internal setters, so outside code gets songs only from
 * the Create factories or the parsers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Net;
using System.IO;

namespace GMusicBox.Core
{
    /// <summary>
    /// 用于封装歌曲件息和获取相关信息的类
    /// </summary>
    public sealed class Song
    {
        /// <summary>
        /// 创建 Song 类的新实例
        /// </summary>
        public Song()
        {
            // Album and Artist start non-null, so GetSongList can append to m.Artist.Items without
            // a check, and ToString and ToXML work on a default song.
            this.Album = new Album();
            this.Artist = new Artists();
            this.CanBeDownloaded = false;
            this.Duration = 0;
            this.Id = "";
            this.Name = "";
            // HasFullLyrics is not set and keeps the bool default of false, whereas Create(id)
            // passes true.
            this.RingtoneUrl = "";
        }

        /// <summary>
        /// 获取歌曲所属的专辑
        /// </summary>
        public Album Album { get; internal set; }

        /// <summary>
        /// 获取演唱或表演这首歌的艺术家列表
        /// </summary>
        public Artists Artist { get; internal set; }

        /// <summary>
        /// 获取一个值，该值指示此歌曲是否可被下载
        /// </summary>
        public bool CanBeDownloaded { get; internal set; }

        /// <summary>
        /// 获取歌曲的秒数
        /// </summary>
        public double Duration { get; internal set; }

        /// <summary>
        /// 获取一个值，指示是否具有完整的歌词
        /// </summary>
        public bool HasFullLyrics { get; internal set; }

        /// <summary>
        /// 获取歌曲的 Id
        /// </summary>
        public string Id { get; internal set; }
        
        /// <summary>
        /// 获取歌曲的名称
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// 未知，获取歌曲可用作手机铃声的地址
        /// </summary>
        public string RingtoneUrl { get; internal set; }

        /// <summary>
        /// 用已知的 id 创建一个 Song 实例
        /// </summary>
        /// <param name="id">要创建的歌曲 ID</param>
        /// <returns>歌曲实例</returns>
        public static Song Create(string id)
        {
            // Artist and album start empty, so ToString and ToXML work on the bare song.
            // Both download and lyrics flags default to true.
            return Song.Create(id, "", new Artists(), new Album(), 0, true, true, "");
        }

        /// <summary>
        /// 根据自定义信息创建一个Song的实例
        /// </summary>
        /// <param name="id">歌曲 Id</param>
        /// <param name="name">歌曲名</param>
        /// <param name="artist">歌手列表</param>
        /// <param name="album">专辑</param>
        /// <param name="duration">持续时间，以秒为单位记录</param>
        /// <param name="canBeDownloaded">是否允许下载</param>
        /// <param name="hasFullLyrics">是否有完整歌词</param>
        /// <param name="ringtoneUrl">手机铃声的地址</param>
        /// <returns>歌曲实例</returns>
        public static Song Create(string id, string name, Artists artist,
            Album album, double duration, bool canBeDownloaded, bool hasFullLyrics, string ringtoneUrl)
        {
            // The initializer runs after the constructor, so each value here overrides a default;
            // a null ringtoneUrl is turned into "" so RingtoneUrl keeps the empty-string default.
            return new Song()
            {
                Id = id,
                Name = name,
                Artist = artist,
                Album = album,
                Duration = duration,
                CanBeDownloaded = canBeDownloaded,
                HasFullLyrics = hasFullLyrics,
                RingtoneUrl = ringtoneUrl == null ? "" : ringtoneUrl
            };
        }

        /// <summary>
        /// 获取歌曲的下载链接以及最终链接
        /// </summary>
        /// <returns>如不允许下载则返回空值，如允许下载则返回歌曲实际的下载链接</returns>
        public string GetDownloadUrl()
        {
            // This throw sits outside the try below, so an empty Id reaches the caller as an
            // exception instead of null.
            if (this.Id == "")
                throw new ArgumentNullException("歌曲Id未指定，无法执行 GetDownloadUrl 函数。");

            // From here on, any failure, network errors included, lands in the catch and yields
            // null, the same result as a page without a download link.
            try
            {
                string html = "";
                string location = "";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                    "http://www.google.cn/music/top100/musicdownload?id=" + this.Id);
                request.Accept = "*/*";
                HttpWebResponse response = null;
                Stream s = null;
                StreamReader sr = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                    s = response.GetResponseStream();
                    // Encoding.Default decodes with the system's ANSI code page, not with a
                    // charset taken from the response.
                    sr = new StreamReader(s, System.Text.Encoding.Default);
                    html = sr.ReadToEnd();
                }
                finally
                {
                    // Reader, stream and response are closed in that order, each only if it was
                    // created, so a failure in GetResponse or mid-read still releases what was
                    // opened.
                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                    if (s != null)
                    {
                        s.Close();
                        s.Dispose();
                    }
                    if (response != null)
                        response.Close();
                }

                // The +9 skips the 9 characters of `<a href="`, so the cut starts at
                // "/music/top100/url?q=..." and gets the host prefixed. A page without the link
                // gives null; a bad range throws and ends in the catch, which returns null.
                int pos = html.IndexOf("<a href=\"/music/top100/url?q=http://",
                    StringComparison.CurrentCultureIgnoreCase);
                if (pos == -1) return null;
                pos += 9;
                int pos2 = html.IndexOf("\"><img src=\"", pos);
                string downloadUrl = "http://www.google.cn" + html.Substring(pos, pos2 - pos);
                downloadUrl = downloadUrl.Replace("%3A", ":").Replace("%2F", "/").Replace("&amp;", "&");
                return downloadUrl;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取搜索地址
        /// </summary>
        /// <param name="keyWord">关键字</param>
        /// <returns>搜索地址</returns>
        public static string GetSearchURL(string keyWord)
        {
            // 800 is passed as the default result count.
            return Song.GetSearchURL(keyWord, 800);
        }

        /// <summary>
        /// 获取搜索地址
        /// </summary>
        /// <param name="keyWord">關鍵字</param> 
        /// <param name="searchCount">所需结果数量（最多 800）</param>
        /// <returns>搜索地址</returns>
        public static string GetSearchURL(string keyWord, int searchCount)
        {
            // Zero or negative counts are rejected; any positive count is passed through as given.
            if (searchCount <= 0)
                throw new ArgumentException("搜索总数必须大于 0 且小于等于 800。", "searchCount");

            // The keyword is percent-escaped, so for "a b" and 20 the result ends in
            // search?q=a%20b&num=20&output=xml.
            return "http://www.google.cn/music/search?q=" + Uri.EscapeDataString(keyWord) +
                "&num=" + searchCount.ToString() + "&output=xml";
        }

        /// <summary>
        /// 获取歌曲列表名称
        /// </summary>
        /// <param name="url">歌曲列表地址</param>
        /// <returns>歌曲列表名称</returns>
        public static string GetSongListName(string url)
        {
            XmlDocument xd = new XmlDocument();
            // Load fetches and parses the URL with errors uncaught; without a results/listname
            // node, node is null and reading InnerText throws NullReferenceException.
            xd.Load(url);
            XmlNode node = xd.SelectSingleNode("results/listname");
            return node.InnerText;
        }

        /// <summary>
        /// 根据指定歌曲列表地址获取该列表内的所有歌曲信息
        /// </summary>
        /// <param name="url">music.google.com.hk上的歌曲列表地址</param>
        public static Song[] GetSongList(string url)
        {
            // Uses the same song path that Search reads.
            return Song.GetSongList(url, "results/songList/song");
        }

        /// <summary>
        /// 根据指定歌曲列表地址获取该列表内的所有歌曲信息
        /// </summary>
        /// <param name="url">music.google.com.hk上的歌曲列表地址</param>
        /// <param name="xpath">指定歌曲列表 Xpath</param>
        public static Song[] GetSongList(string url, string xpath)
        {
            // Load and parse errors propagate to the caller here, unlike in Search.
            XmlDocument xd = new XmlDocument();
            xd.Load(url);
            return Song.GetSongList(xd, xpath);
        }

        /// <summary>
        /// Builds one Song per node matched by xpath, in document order; no match gives an empty
        /// array. The children albumId, album, canBeDownloaded, duration, id and name must exist,
        /// or reading InnerText on the null node throws; hasFullLyrics and ringtoneUrl are
        /// optional.
        /// </summary>
        internal static Song[] GetSongList(XmlDocument xd, string xpath)
        {
            XmlNodeList xnl = xd.SelectNodes(xpath);
            List<Song> list = new List<Song>();
            foreach (XmlNode node in xnl)
            {
                // Flags go through Convert.ToBoolean, which accepts true or false in any letter
                // case, and duration through double.Parse in the current culture; other text
                // throws and aborts the whole list.
                Song m = new Song();
                //专辑名
                m.Album = new Album(node.SelectSingleNode("albumId").InnerText,
                    node.SelectSingleNode("album").InnerText);
                //是否可下载
                m.CanBeDownloaded = Convert.ToBoolean(node.SelectSingleNode("canBeDownloaded").InnerText);
                //歌曲持续时间
                m.Duration = double.Parse(node.SelectSingleNode("duration").InnerText);
                //获取一个值，指示是否具有完整歌词
                if (node.SelectSingleNode("hasFullLyrics") != null && node.SelectSingleNode("hasFullLyrics").InnerText != "")
                    m.HasFullLyrics = Convert.ToBoolean(node.SelectSingleNode("hasFullLyrics").InnerText);
                //歌曲Id
                m.Id = node.SelectSingleNode("id").InnerText;
                //歌曲名称
                m.Name = node.SelectSingleNode("name").InnerText;
                //铃声地址，未知
                if (node.SelectSingleNode("ringtoneUrl") != null)
                    m.RingtoneUrl = node.SelectSingleNode("ringtoneUrl").InnerText;

                //歌手分开储存
                XmlNodeList nlName = node.SelectNodes("artist");
                // Names and ids are paired by position, so the i-th artist takes the i-th
                // artistId; an empty name is skipped but still uses up its index.
                XmlNodeList nlId = node.SelectNodes("artistId");
                List<Artist> artistList = new List<Artist>();
                for (int i = 0; i < nlName.Count; i++)
                    if (nlName[i].InnerText != null && nlName[i].InnerText != "")
                        artistList.Add(new Artist(nlId[i].InnerText, nlName[i].InnerText));
                // The list is appended to the Artists object the constructor created, not put in
                // its place.
                m.Artist.Items.AddRange(artistList);

                list.Add(m);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 搜索歌曲实例
        /// </summary>
        /// <param name="keyWord">关键字</param>
        /// <param name="page">指定页数，从0开始</param>
        /// <param name="resultCount">返回搜索结果个数</param>
        /// <returns>歌曲对象数组</returns>
        public static Song[] Search(string keyWord, int page, out int resultCount)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                // Pages are 20 results apart: page 0 asks for start=0 and page 2 for start=40.
                xd.Load("http://www.google.cn/music/search?q=" + Uri.EscapeDataString(keyWord) +
                    "&start=" + (page * 20).ToString() + "&output=xml");

                // If there is no results root, SelectSingleNode returns null here and the next
                // call throws into the catch.
                XmlNode myNode = xd.SelectSingleNode("results").SelectSingleNode("estimatedResultCount");
                // Without estimatedResultCount the count falls back to 800.
                if (myNode == null) resultCount = 800;
                else resultCount = int.Parse(myNode.InnerText);
                return Song.GetSongList(xd, "results/songList/song");
            }
            catch
            {
                // Any failure, from loading to parsing a single song, gives 0 and null rather than
                // an empty array, so callers must check for null.
                resultCount = 0;
                return null;
            }
        }

        /// <summary>
        /// 返回该歌曲字符串的表现形式 Artist - Name
        /// </summary>
        /// <returns>表现形式</returns>
        public override string ToString()
        {
            // The artist part comes from Artists.ToString, so the separator between several
            // artists is chosen there.
            return this.Artist.ToString() + " - " + this.Name;
        }

        /// <summary>
        /// 生成xml源代码
        /// </summary>
        /// <param name="Indent">缩进的 Tab 数量</param>
        /// <returns>XML字符串</returns>
        internal string ToXML(int Indent)
        {
            string tabStr = "";//缩进
            string str = "";

            // Indent 2 gives two tabs before the song tag and three before each child.
            for (int i = 0; i < Indent; i++)
                tabStr += "\t";

            str += tabStr + "<song>\r\n";

            // Children get one extra tab, which the closing tag drops again.
            tabStr += "\t";
            str += string.Format("{0}<id>{1}</id>\r\n", tabStr, Helper.ReplaceXMLchars(this.Id));
            str += string.Format("{0}<name>{1}</name>\r\n", tabStr, Helper.ReplaceXMLchars(this.Name));
            // Each artist writes its name and then its id, the order GetSongList pairs by index
            // when reading back.
            foreach (Artist m in Artist.Items)
            {
                str += string.Format("{0}<artist>{1}</artist>\r\n", tabStr, Helper.ReplaceXMLchars(m.Name));
                str += string.Format("{0}<artistId>{1}</artistId>\r\n", tabStr, Helper.ReplaceXMLchars(m.Id));
            }
            str += string.Format("{0}<album>{1}</album>\r\n", tabStr, Helper.ReplaceXMLchars(Album.Name));
            str += string.Format("{0}<albumId>{1}</albumId>\r\n", tabStr, Helper.ReplaceXMLchars(Album.Id));
            // Duration and the flags are not escaped and are formatted with the current culture,
            // with flags as True or False, which double.Parse and Convert.ToBoolean accept when
            // read on the same culture.
            str += string.Format("{0}<duration>{1}</duration>\r\n", tabStr, this.Duration);
            str += string.Format("{0}<canBeDownloaded>{1}</canBeDownloaded>\r\n", tabStr, this.CanBeDownloaded);
            str += string.Format("{0}<hasFullLyrics>{1}</hasFullLyrics>\r\n", tabStr, this.HasFullLyrics);
            str += string.Format("{0}<ringtoneUrl>{1}</ringtoneUrl>\r\n", tabStr, Helper.ReplaceXMLchars(this.RingtoneUrl));

            // Cutting the last character removes the extra tab, so with Indent 0 tabStr is a
            // single tab and the closing tag starts at column zero.
            str += tabStr.Substring(0, tabStr.Length - 1) + "</song>\r\n";
            return str;
        }
    }

    /// <summary>
    /// 代表演唱或表演这首歌的艺术家集合
    /// </summary>
    public class Artists
    {

        /// <summary>
        /// 创建 Artists 类的新实例
        /// </summary>
        public Artists()
        {
            // Items starts empty rather than null, so Add, ToString and AddRange from the parser
            // work at once.
            this.Items = new List<Artist>();
        }

        /// <summary>
        /// 用艺术家数组初始化 Artists 类的新实例
        /// </summary>
        /// <param name="value">初始值</param>
        public Artists(Artist[] value)
        {
            this.Items = new List<Artist>();
            // AddRange copies the array's elements into the new list; a null array throws
            // ArgumentNullException.
            this.Items.AddRange(value);
        }

        /// <summary>
        /// 获取表示演唱或表演这首歌的艺术家的列表
        /// </summary>
        public List<Artist> Items { get; set; }

        /// <summary>
        /// 增加表示演唱或表演这首歌的艺术家
        /// </summary>
        /// <param name="value">表示演唱或表演这首歌的艺术家信息</param>
        public void Add(Artist value)
        {
            this.Items.Add(value);
        }

        /// <summary>
        /// 返回以分隔符分隔开的表示演唱或表演这首歌的艺术家列表
        /// </summary>
        /// <returns>表示演唱或表演这首歌的艺术家列表</returns>
        public override string ToString()
        {
            // Joining is done by Artist.GetArtistsString over an array copy of Items.
            return GMusicBox.Core.Artist.GetArtistsString(this.Items.ToArray());
        }
    }
}
