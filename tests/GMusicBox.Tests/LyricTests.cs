/*
 * Checks how Lyric turns a file into matching Texts and Times lists, and what it gives when the
 * file cannot be read.
 */
using System.IO;
using System.Text;
using GMusicBox.Core;
using Xunit;

namespace GMusicBox.Tests
{
    public class LyricTests
    {
        [Fact]
        public void LrcLinesAreSortedBetweenTheOpeningAndClosingEntries()
        {
            string path = Path.Combine(TestEnv.Init(), "t.lrc");
            File.WriteAllText(path, "[ti:标题]\n[ar:歌手]\n[00:20.50]第三行\n[00:05.00][00:30.00]重复的一行\n[00:10.25]第二行\n无标签的一行\n", Encoding.UTF8);

            Lyric l = new Lyric(path);
            // Tag lines and the untagged line are dropped, and the lines are sorted by time. A
            // line with two stamps appears once per stamp, all between empty opening and closing
            // entries.
            Assert.Equal(new[] { "", "重复的一行", "第二行", "第三行", "重复的一行", "" }, l.Texts.ToArray());
            // The opening entry is at 0 and the closing one 5 s after the last stamp: 30 + 5 = 35.
            Assert.Equal(new[] { 0, 5, 10.25, 20.5, 30, 35 }, l.Times.ToArray());
            Assert.False(l.IsNull);
            Assert.Equal(path, l.Source);
        }

        [Fact]
        public void AMissingFileGivesTheMessageLine()
        {
            Lyric l = new Lyric();
            l.GetLyric(Path.Combine(TestEnv.Init(), "missing.lrc"), Encoding.UTF8);
            // The message sits between the empty opening and closing entries.
            Assert.Equal(new[] { "", "抱歉，无法获取歌词内容或不存在此歌曲的歌词", "" }, l.Texts.ToArray());
            Assert.Equal(3, l.Times.Count);
        }
    }
}
