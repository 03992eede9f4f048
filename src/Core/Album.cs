/*
 * Represents one album whose fields start empty and are filled by GetAlbumData. It reads XML from
 * a web address built from Id and copies the artist, name and thumbnail from the info nodes. The
 * whole document then goes to Song.GetSongList for the track list, so Id must be set before that
 * call.
 */
using System;
using System.Xml;

namespace GMusicBox.Core
{
	/// <summary>
	/// Album 类用于表示一张谷歌音乐专辑。
	/// 请先设置 Id 属性，再执行 GetAlbumData 函数（从云端获取专辑信息）。
	/// </summary>
	public sealed class Album
	{
		private Artist artist;
		private string id;
		private string name;
		private Song[] songList;
		private string thumbnailLink;
		
		/// <summary>
		/// Every field starts empty rather than null, so an unloaded album still reads safely.
		/// </summary>
		public Album()
		{
			this.Artist = new Artist();
			this.Id = "";
			this.Name = "";
			this.Song = new Song[0];
			this.ThumbnailLink = "";
		}
		
		public Album(string id, string name) : this()
		{
			this.Id = id;
			this.Name = name;
		}
		
		/// <summary>
		/// 获取表示此专辑的表演者。
		/// </summary>
		public Artist Artist {
			get {
				return this.artist;
			}
			internal set {
				this.artist = value;
			}
		}
		
		/// <summary>
		/// 获取或设置谷歌音乐用于识别此专辑的唯一值。此专辑信息将基于此项而从云端查询。
		/// </summary>
		public string Id {
			get {
				return this.id;
			}
			set {
				this.id = value;
			}
		}
		
		/// <summary>
		/// 获取专辑播放列表的名称。
		/// </summary>
		public string Name {
			get {
				return this.name;
			}
			internal set {
				this.name = value;
			}
		}
		
		/// <summary>
		/// 获取专辑播放列表中的歌曲列表。
		/// </summary>
		public Song[] Song {
			get {
				return this.songList;
			}
			internal set {
				this.songList = value;
			}
		}
		
		/// <summary>
		/// 获取专辑的封面图片的相对路径。要获取绝对路径，请使用绝对路径符号“http://www.google.com/music/image？id=”
		/// 并附加此处读取的属性值（这是一个相对路径）。如下：
		/// 
		/// Dim ThumbnailLink As String = "" ' 假设此属性值为 "m/Al54vxa2f3u9qibaow6xyio56sc"
		/// Dim ImageFile As String = "http://www.google.com/music/image?id=" + ThumbnailLink ' = "http://www.google.com/music/image?id=m/Al54vxa2f3u9qibaow6xyio56sc"
		/// </summary>
		public string ThumbnailLink {
			get {
				return this.thumbnailLink;
			}
			internal set {
				this.thumbnailLink = value;
			}
		}
		
		/// <summary>
		/// 请先设置 Id 属性。此函数用于从云端获取专辑信息并填充此类（从云端获取数据时可能会出现异常，这取决于网络状况)。
		/// </summary>
		public void GetAlbumData()
		{
			try {
				// An empty Id stops the call before any network request is made.
				if (this.Id == "") {
					throw new ArgumentNullException("专辑Id未指定，请先设置Id属性，再执行 GetAlbumData 函数。");
				}

				XmlDocument xml = new XmlDocument();
				XmlReaderSettings settings = new XmlReaderSettings();
				// Ignoring the DTD lets a response with a DOCTYPE load, where the default setting
				// would throw.
				settings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader reader = XmlReader.Create("http://www.google.cn/music/album?id=" + this.Id + "&output=xml", settings)) {
					xml.Load(reader);
				}
				XmlNodeList xmlnlist = xml.SelectNodes("results/playlist/info");

				// If several info nodes exist, the last one wins; if none exist, the earlier
				// values stay. A missing child element throws NullReferenceException.
				foreach (XmlNode xmlnode in xmlnlist) {
					this.Artist = new Artist(xmlnode.SelectSingleNode("artistId").InnerText, xmlnode.SelectSingleNode("artist").InnerText);
					this.Name = xmlnode.SelectSingleNode("name").InnerText;
					this.ThumbnailLink = xmlnode.SelectSingleNode("thumbnailLink").InnerText;
				}

				// The song path is resolved from the document root, not from the info node.
				this.Song = GMusicBox.Core.Song.GetSongList(xml, "results/playlist/songList/song");

			} catch {
				throw;
			}

		}

		
		/// <summary>
		/// Returns an empty string until a name is given by the constructor or loaded.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
		
	}
}
