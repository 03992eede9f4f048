// Stand-in for the online music service http://www.google.cn/music/, which no longer exists
// (see Program.cs): part of the small server that answers the program from catalog.xml.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace MusicServer
{
    /// <summary>
    /// The music service stand-in's catalogue (catalog.xml) and every answer computed from it.
    /// </summary>
    public sealed class Catalog
    {
        /// <summary>
        /// The service's own address: every address it hands out is on it.
        /// </summary>
        public const string Base = "http://www.google.cn/music/";

        /// <summary>
        /// One MP3 frame: MPEG-1 Layer III, 32 kbps, 48 kHz, mono, 96 bytes, 1152 samples (24 ms).
        /// All-zero side information and main data decode to silence.
        /// </summary>
        static readonly byte[] FrameHeader = { 0xFF, 0xFB, 0x14, 0xC0 };
        const int FrameSize = 96;
        const double FrameSeconds = 0.024;

        readonly XElement root;
        readonly List<XElement> songs;

        public Catalog(string path)
        {
            root = XDocument.Load(path).Root;
            songs = root.Elements("album").Elements("song").ToList();
        }

        static string Attr(XElement e, string name)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? "" : a.Value;
        }

        XElement Find(string element, string id)
        {
            return root.Descendants(element).FirstOrDefault(e => Attr(e, "id") == id);
        }

        IEnumerable<XElement> Artists(XElement song)
        {
            return Attr(song, "artists").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(id => Find("artist", id));
        }

        /// <summary>
        /// A song element in the form the program's Song.ToXML writes and Song.GetSongList reads.
        /// </summary>
        XElement SongXml(XElement s)
        {
            XElement x = new XElement("song", new XElement("id", Attr(s, "id")), new XElement("name", Attr(s, "name")));
            foreach (XElement a in Artists(s))
                x.Add(new XElement("artist", Attr(a, "name")), new XElement("artistId", Attr(a, "id")));
            x.Add(new XElement("album", Attr(s.Parent, "name")),
                new XElement("albumId", Attr(s.Parent, "id")),
                new XElement("duration", Attr(s, "duration")),
                new XElement("canBeDownloaded", Attr(s, "download") == "true" ? "True" : "False"),
                new XElement("hasFullLyrics", s.Element("lyric") != null ? "True" : "False"),
                new XElement("ringtoneUrl", Attr(s, "ringtone")));
            return x;
        }

        static bool Contains(string text, string keyword)
        {
            return text.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Songs whose name, artist or album contain the keyword (case-insensitive), count of them
        /// from start; estimatedResultCount is the total.
        /// </summary>
        public XElement Search(string keyword, int start, int count)
        {
            List<XElement> hits = songs.Where(s => Contains(Attr(s, "name"), keyword) || Contains(Attr(s.Parent, "name"), keyword)
                || Artists(s).Any(a => Contains(Attr(a, "name"), keyword))).ToList();
            return new XElement("results", new XElement("estimatedResultCount", hits.Count),
                new XElement("songList", hits.Skip(start).Take(count).Select(SongXml)));
        }

        /// <summary>
        /// results/playlist/info (artistId, artist, name, thumbnailLink) and the album's songs;
        /// null for an unknown album.
        /// </summary>
        public XElement Album(string id)
        {
            XElement al = Find("album", id);
            if (al == null) return null;
            XElement artist = Find("artist", Attr(al, "artist"));
            // The thumbnail link is relative: Base + "image?id=" + link gives the cover.
            return new XElement("results", new XElement("playlist",
                new XElement("info", new XElement("artistId", Attr(artist, "id")), new XElement("artist", Attr(artist, "name")),
                    new XElement("name", Attr(al, "name")), new XElement("thumbnailLink", Attr(al, "cover") == "" ? "" : "m/" + id)),
                new XElement("songList", al.Elements("song").Select(SongXml))));
        }

        /// <summary>
        /// A named song list (results/listname, results/songList/song) from space-separated ids.
        /// </summary>
        XElement List(XElement list)
        {
            return new XElement("results", new XElement("listname", Attr(list, "name")),
                new XElement("songList", Attr(list, "songs").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(id => SongXml(Find("song", id)))));
        }

        /// <summary>
        /// A chart; null for an unknown one.
        /// </summary>
        public XElement Chart(string id)
        {
            XElement c = Find("chart", id);
            return c == null ? null : List(c);
        }

        /// <summary>
        /// A topic's list; null for an unknown one.
        /// </summary>
        public XElement Topic(string id)
        {
            XElement t = Find("topic", id);
            return t == null ? null : List(t);
        }

        /// <summary>
        /// The topic directory: each topic's id and name.
        /// </summary>
        public XElement TopicDirectory()
        {
            return new XElement("results", new XElement("listname", "专题列表"),
                new XElement("topicList", root.Elements("topic").Select(t =>
                    new XElement("topic", new XElement("id", Attr(t, "id")), new XElement("name", Attr(t, "name"))))));
        }

        /// <summary>
        /// The song's file, lyric and cover addresses (empty when it has no lyric or no cover);
        /// null for an unknown song.
        /// </summary>
        public XElement Streaming(string id)
        {
            XElement s = Find("song", id);
            if (s == null) return null;
            return new XElement("results", new XElement("songStreaming",
                new XElement("id", id),
                new XElement("songUrl", Base + "file?id=" + id),
                new XElement("lyricsUrl", s.Element("lyric") == null ? "" : Base + "lyric?id=" + id),
                new XElement("albumThumbnailLink", Attr(s.Parent, "cover") == "" ? "" : Base + "image?id=m/" + Attr(s.Parent, "id"))));
        }

        /// <summary>
        /// The download page: a link to the song's file through top100/url for a downloadable
        /// song, none for the others; null for an unknown song.
        /// </summary>
        public string DownloadPage(string id)
        {
            XElement s = Find("song", id);
            if (s == null) return null;
            string title = Attr(s, "name") + " - " + string.Join("、", Artists(s).Select(a => Attr(a, "name")));
            string body;
            if (Attr(s, "download") == "true")
            {
                // q keeps ':' and '/' unescaped: the program cuts the link from "url?q=http://".
                string q = Uri.EscapeDataString(Base + "file?id=" + id).Replace("%3A", ":").Replace("%2F", "/");
                body = "<a href=\"/music/top100/url?q=" + q + "\"><img src=\"/music/images/download.gif\" alt=\"下载\"></a>";
            }
            else body = "<p>抱歉，此歌曲暂不提供下载。</p>";
            // The album cover below, as an image link of its own.
            string album = Attr(s.Parent, "id");
            return "<html><head><meta charset=\"utf-8\"><title>" + System.Security.SecurityElement.Escape(title)
                + "</title></head><body><p>" + System.Security.SecurityElement.Escape(title) + "</p>" + body
                + "<a href=\"/music/album?id=" + album + "\"><img src=\"/music/image?id=m/" + album + "\"></a></body></html>";
        }

        /// <summary>
        /// The song's file: silent MP3 frames for its duration; null for an unknown song.
        /// </summary>
        public byte[] SongFile(string id)
        {
            XElement s = Find("song", id);
            if (s == null) return null;
            int frames = (int)Math.Ceiling(double.Parse(Attr(s, "duration"), System.Globalization.CultureInfo.InvariantCulture) / FrameSeconds);
            byte[] data = new byte[frames * FrameSize];
            for (int i = 0; i < frames; i++) Buffer.BlockCopy(FrameHeader, 0, data, i * FrameSize, FrameHeader.Length);
            return data;
        }

        /// <summary>
        /// The song's LRC text in UTF-8; null when it has none.
        /// </summary>
        public byte[] Lyric(string id)
        {
            XElement s = Find("song", id);
            if (s == null || s.Element("lyric") == null) return null;
            IEnumerable<string> lines = s.Element("lyric").Value.Split('\n').Select(l => l.Trim()).Where(l => l != "");
            return Encoding.UTF8.GetBytes(string.Join("\r\n", lines) + "\r\n");
        }

        /// <summary>
        /// The cover of the album a thumbnail link ("m/" + album id) names: a blank 90x90 JPEG in
        /// the album's colour; null when it has none.
        /// </summary>
        public byte[] Cover(string link)
        {
            XElement al = link.StartsWith("m/") ? Find("album", link.Substring(2)) : null;
            if (al == null || Attr(al, "cover") == "") return null;
            using (Bitmap b = new Bitmap(90, 90))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(ColorTranslator.FromHtml(Attr(al, "cover")));
                b.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }
    }
}
