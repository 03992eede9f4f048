using System.IO;
using System.Net;
using System.Xml;

namespace GMusicBox.Core
{
    /// <summary>
    /// 用于获取歌曲在线播放信息（歌曲、歌词和专辑封面地址）的类
    /// </summary>
    public sealed class SongStreaming
    {
        private string id;

        /// <summary>
        /// 用歌曲 Id 创建 SongStreaming 类的新实例
        /// </summary>
        /// <param name="id">歌曲 Id</param>
        public SongStreaming(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// 获取歌曲文件的地址
        /// </summary>
        public string SongUrl { get; private set; }

        /// <summary>
        /// 获取歌词的地址，没有歌词时为空值
        /// </summary>
        public string LyricsUrl { get; private set; }

        /// <summary>
        /// 获取专辑封面图片的地址，没有封面时为空值
        /// </summary>
        public string AlbumThumbnailLink { get; private set; }

        /// <summary>
        /// 从云端获取歌曲的在线播放信息。获取失败时各地址保持空值
        /// </summary>
        public void GetSongStreamingData()
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load("http://www.google.cn/music/songstreaming?id=" + this.id + "&output=xml");
                XmlNode node = xd.SelectSingleNode("results/songStreaming");
                this.SongUrl = GetText(node, "songUrl");
                this.LyricsUrl = GetText(node, "lyricsUrl");
                this.AlbumThumbnailLink = GetText(node, "albumThumbnailLink");
            }
            catch
            {
                // A failed fetch leaves the addresses null, because the play worker must not
                // throw.
            }
        }

        /// <summary>
        /// 子节点的文本，缺少或为空时返回空值
        /// </summary>
        private static string GetText(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return (n == null || n.InnerText == "") ? null : n.InnerText;
        }

        /// <summary>
        /// 把歌词下载到歌词缓存中
        /// </summary>
        /// <returns>歌词文件的路径，没有歌词或下载失败时返回空值</returns>
        public string DownloadLyrics()
        {
            if (this.LyricsUrl == null) return null;
            try
            {
                string path = Helper.GetCachePath(Helper.CacheType.Lyric, this.id + ".lrc");
                using (WebClient wc = new WebClient())
                    File.WriteAllBytes(path, wc.DownloadData(this.LyricsUrl));
                return path;
            }
            catch
            {
                return null;
            }
        }
    }
}
