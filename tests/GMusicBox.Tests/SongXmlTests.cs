/*
 * Saves a MusicList to XML in the temporary settings folder and loads it into a new list. It
 * checks that the name and each song's fields come back unchanged, including text with '<', '&'
 * and quotes, a song with no artists, and one known only by its id.
 */
using System.IO;
using GMusicBox.Core;
using Xunit;

namespace GMusicBox.Tests
{
    public class SongXmlTests
    {
        [Fact]
        public void SavedListLoadsBackWithItsNameAndSongs()
        {
            MusicList ml = new MusicList("", "我的 <列表> & 1");
            // The two true flags read back as CanBeDownloaded and HasFullLyrics; 215.5 is the
            // duration.
            ml.Songs.Add(Song.Create("s1", "Rock & <Roll>", new Artists(new[] { new Artist("a1", "甲"), new Artist("a2", "O'Neil") }),
                new Album("al1", "专辑 \"一\""), 215.5, true, true, "http://ring.example/1"));
            ml.Songs.Add(Song.Create("s2", "第二首", new Artists(), new Album("al2", "B"), 30, false, false, null));
            // Known by its id alone, as a saved download is.
            ml.Songs.Add(Song.Create("s3"));
            string path = Path.Combine(TestEnv.Init(), "list.xml");
            ml.Save(path);

            MusicList back = new MusicList();
            back.Load(path);
            Song[] s = back.Songs.ToArray();
            Assert.Equal("我的 <列表> & 1", back.Name);
            Assert.Equal(3, s.Length);
            Assert.Equal("甲、O'Neil - Rock & <Roll>", s[0].ToString());
            Assert.Equal("a2", s[0].Artist.Items[1].Id);
            Assert.Equal("专辑 \"一\"", s[0].Album.Name);
            Assert.Equal("al1", s[0].Album.Id);
            Assert.Equal(215.5, s[0].Duration);
            Assert.True(s[0].CanBeDownloaded);
            Assert.True(s[0].HasFullLyrics);
            Assert.Equal("http://ring.example/1", s[0].RingtoneUrl);
            Assert.Empty(s[1].Artist.Items);
            Assert.False(s[1].CanBeDownloaded);
            // A null ringtone is saved and loads back as an empty string, not null.
            Assert.Equal("", s[1].RingtoneUrl);
            // A song known only by its id has no artist and no title, so ToString gives just the
            // separator.
            Assert.Equal(" - ", s[2].ToString());
            Assert.Equal("s3", s[2].Id);
        }
    }
}
