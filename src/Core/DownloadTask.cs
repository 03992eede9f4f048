using System;

namespace GMusicBox.Core
{
    /// <summary>
    /// 下载管理器中的一项任务：一首歌曲或它的歌词
    /// </summary>
    public class DownloadTask
    {
        public DownloadTask(Song song)
        {
            this.Song = song;
            this.FileName = "";
        }

        /// <summary>
        /// 要下载的歌曲
        /// </summary>
        public Song Song { get; private set; }

        /// <summary>
        /// 保存到的文件
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 是否下载歌词而不是歌曲
        /// </summary>
        public bool IsLyrics { get; set; }

        /// <summary>
        /// 是否已完成（出错的任务也标为完成）
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// 是否正在下载
        /// </summary>
        public bool IsDownloading { get; set; }

        /// <summary>
        /// 生成 Downloads.xml 中的 download 元素
        /// </summary>
        /// <param name="Indent">缩进的 Tab 数量</param>
        internal string ToXML(int Indent)
        {
            string tabStr = new string('\t', Indent);
            string str = tabStr + "<download>\r\n";
            str += string.Format("{0}\t<id>{1}</id>\r\n", tabStr, Helper.ReplaceXMLchars(this.Song.Id));
            str += string.Format("{0}\t<saveto>{1}</saveto>\r\n", tabStr, Helper.ReplaceXMLchars(this.FileName));
            str += string.Format("{0}\t<iscomplete>{1}</iscomplete>\r\n", tabStr, this.IsCompleted);
            str += string.Format("{0}\t<isLyrics>{1}</isLyrics>\r\n", tabStr, this.IsLyrics);
            str += tabStr + "</download>\r\n";
            return str;
        }
    }
}
