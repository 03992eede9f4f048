using System;
using System.Collections.Generic;

namespace GMusicBox.Core
{
    /// <summary>
    /// 表示演唱或表演歌曲的一位艺术家
    /// </summary>
    public sealed class Artist
    {
        /// <summary>
        /// 创建 Artist 类的新实例
        /// </summary>
        public Artist()
            : this("", "")
        {
        }

        /// <summary>
        /// 用 Id 和名称创建 Artist 类的新实例
        /// </summary>
        public Artist(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// 获取艺术家的 Id
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// 获取艺术家的名称
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// 返回以分隔符分隔开的艺术家名称
        /// </summary>
        public static string GetArtistsString(Artist[] artists)
        {
            List<string> names = new List<string>();
            foreach (Artist a in artists)
                names.Add(a.Name);
            return string.Join("、", names.ToArray());
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
