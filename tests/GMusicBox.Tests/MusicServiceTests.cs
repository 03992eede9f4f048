/*
 * Runs the library's search, album, download, streaming and list calls against a local
 * MusicService, which the fixture starts and installs as WebRequest.DefaultWebProxy so that
 * requests made through WebRequest and WebClient go to it. xUnit builds one MusicServiceFixture
 * for the whole class, passes it to each test's constructor and disposes it after the last test,
 * which restores the earlier proxy. Each test constructor also calls TestEnv.Init, so cache and
 * settings paths point into the temporary folder. Slowly swaps in a second, rate-limited service
 * for one body and puts the previous proxy back even when the body throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using GMusicBox.Core;
using MusicServer;
using Xunit;

namespace GMusicBox.Tests
{
    /// <summary>
    /// Starts the music service stand-in on a free loopback port as the default proxy.
    /// </summary>
    public sealed class MusicServiceFixture : IDisposable
    {
        /// <summary>
        /// The catalog file beside the test assembly holds the songs, albums and lists, so the ids
        /// and names the tests expect depend on it.
        /// </summary>
        public readonly MusicService Service = new MusicService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"));
        /// <summary>
        /// A field initializer runs before the constructor body, so this keeps the proxy that was
        /// in place before the constructor replaces it.
        /// </summary>
        readonly IWebProxy saved = WebRequest.DefaultWebProxy;

        public MusicServiceFixture()
        {
            // Songs take a moment to arrive, as over a network: frmMain.SetPlaying zeroes the
            // downloader's counts just after starting the load.
            Service.Start(0, 1000000);
            // Port is read only after Start, because Start was given 0 rather than a fixed port.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Service.Port);
        }

        public void Dispose()
        {
            // The proxy goes back before the service stops, so later code is not left pointed at a
            // closed port.
            WebRequest.DefaultWebProxy = saved;
            Service.Stop();
        }

        /// <summary>
        /// Runs the body with another music service stand-in, sending rate bytes a second, as the
        /// proxy.
        /// </summary>
        public static void Slowly(int rate, Action<MusicService> body)
        {
            MusicService slow = new MusicService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"));
            slow.Start(0, rate);
            IWebProxy saved = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", slow.Port);
            try
            {
                // The body gets the slow service so it can reach its Port or other state while it
                // is the proxy.
                body(slow);
            }
            finally
            {
                WebRequest.DefaultWebProxy = saved;
                slow.Stop();
            }
        }
    }

    public class MusicServiceTests : IClassFixture<MusicServiceFixture>
    {
        readonly MusicServiceFixture fx;

        public MusicServiceTests(MusicServiceFixture fx)
        {
            this.fx = fx;
            // The lyric cache path checked in the streaming test lies under the folder Init sets
            // up.
            TestEnv.Init();
        }

        static string[] Ids(Song[] songs)
        {
            return songs.Select(s => s.Id).ToArray();
        }

        [Fact]
        public void SearchReturnsTheMatchingSongsWithTheTotal()
        {
            int n;
            // Page 0 of the search, with n getting the total number of matches; here all eight fit
            // in the returned page.
            Song[] s = Song.Search("夜", 0, out n);
            Assert.Equal(8, n);
            Assert.Equal(new[] { "s17", "s18", "s19", "s20", "s21", "s22", "s23", "s25" }, Ids(s));
            // Index 5 is s23, and ToString joins its artists with '、' and then puts ' - ' before
            // the title.
            Assert.Equal("陈默、周遥、Lovebird Orchestra - 凌晨三点", s[5].ToString());
            Assert.Equal("城市夜航", s[5].Album.Name);
            Assert.Equal(268, s[5].Duration);
            Assert.True(s[5].HasFullLyrics);
            Assert.False(s[4].CanBeDownloaded);

            // The keyword is sent whole, '&' and all.
            Assert.Equal(new[] { "s31" }, Ids(Song.Search("Paper & Ink", 0, out n)));
            // Fetching the built search URL directly must give the same result as Search, so
            // GetSearchURL has to keep the '&' inside the keyword too.
            Assert.Equal(new[] { "s31" }, Ids(Song.GetSongList(Song.GetSearchURL("Paper & Ink"))));

            // A search with no match gives an empty array rather than null, and the total is 0.
            Assert.Empty(Song.Search("nosuchword", 0, out n));
            Assert.Equal(0, n);
        }

        [Fact]
        public void AlbumDataIsFilled()
        {
            // The album starts with only an id and an empty name, and GetAlbumData fills in the
            // name, artist, thumbnail and songs.
            Album a = new Album("al01", "");
            a.GetAlbumData();
            Assert.Equal("雨季来信", a.Name);
            Assert.Equal("林小雨", a.Artist.Name);
            Assert.Equal("m/al01", a.ThumbnailLink);
            Assert.Equal(new[] { "s01", "s02", "s03", "s04", "s05", "s06", "s07", "s08" }, Ids(a.Song));
            // Without an id the failure reaches the caller.
            Assert.Throws<ArgumentNullException>(() => new Album().GetAlbumData());
        }

        [Fact]
        public void DownloadUrlGivesTheSongFileOnlyWhenDownloadable()
        {
            // The address taken from the download page fetches the song's own file.
            string url = Song.Create("s24").GetDownloadUrl();
            // Compares the bytes with what the service's file address returns for the same id.
            Assert.Equal(new WebClient().DownloadData("http://www.google.cn/music/file?id=s24"), new WebClient().DownloadData(url));

            // s04 cannot be downloaded, so the call returns null instead of throwing.
            Assert.Null(Song.Create("s04").GetDownloadUrl());
        }

        [Fact]
        public void SongStreamingGivesAddressesAndCachesTheLyric()
        {
            SongStreaming ss = new SongStreaming("s25");
            // The address properties are read only after GetSongStreamingData has filled them.
            ss.GetSongStreamingData();
            Assert.NotNull(ss.SongUrl);
            Assert.NotNull(ss.AlbumThumbnailLink);
            string path = ss.DownloadLyrics();
            // DownloadLyrics saves to the Lyric cache under "<id>.lrc" and returns that path.
            Assert.Equal(Helper.GetCachePath(Helper.CacheType.Lyric, "s25.lrc"), path);
            Assert.Contains("[00:17.00][00:24.00]晚风轻轻唱 晚安 晚安", File.ReadAllText(path));

            // No lyric (s26); no cover (s17); an unknown song leaves everything null.
            ss = new SongStreaming("s26");
            ss.GetSongStreamingData();
            Assert.Null(ss.LyricsUrl);
            Assert.Null(ss.DownloadLyrics());
            ss = new SongStreaming("s17");
            ss.GetSongStreamingData();
            Assert.Null(ss.AlbumThumbnailLink);
            ss = new SongStreaming("nosuchsong");
            ss.GetSongStreamingData();
            // An unknown id does not throw, and the addresses stay null.
            Assert.Null(ss.SongUrl);
        }

        [Fact]
        public void ChartsAndTopicListsAreNamedListsOfSongs()
        {
            // The list starts with only its address, and GetChartData fills the name and songs.
            MusicList chart = new MusicList("http://www.google.cn/music/chartlisting?q=newsongs&output=xml", "");
            chart.GetChartData();
            Assert.Equal("新歌榜", chart.Name);
            Assert.Equal(10, chart.Songs.Count);
            Assert.Equal("Lovely Day Off", chart[0].Name);

            MusicList[] topics = MusicList.GetTopiclistings();
            Assert.Equal(new[] { "雨天听的歌", "Late Night Drive 深夜驾车", "一分钟以内的短曲" }, topics.Select(t => t.Name).ToArray());
            Assert.Equal(new[] { "s24", "s25", "s26" }, Ids(topics[2].Songs.ToArray()));

            // Nothing is expected to listen on port 1, so the request fails and GetTopiclistings
            // returns null instead of throwing.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            Assert.Null(MusicList.GetTopiclistings());
            // Points back at the shared service so later tests in this class still reach it.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", fx.Service.Port);
        }
    }
}
