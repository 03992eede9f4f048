// Stand-in for the online music service http://www.google.cn/music/, which no longer exists
// (see Program.cs): part of the small server that answers the program from catalog.xml.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace MusicServer
{
    /// <summary>
    /// A small HTTP/1.1 server on a loopback port that answers the music service's requests from
    /// the catalogue. It is the program's HTTP proxy: requests come in proxy form
    /// ("GET http://www.google.cn/music/search?... HTTP/1.1") or origin form and are routed by
    /// path, whatever the host. Every answer ends with Connection: close and Proxy-Connection: close.
    /// </summary>
    public sealed class MusicService
    {
        readonly Catalog catalog;
        TcpListener listener;
        volatile bool stopped;
        int rate;

        /// <summary>
        /// A service answering from the catalogue file at catalogPath.
        /// </summary>
        public MusicService(string catalogPath)
        {
            catalog = new Catalog(catalogPath);
        }

        /// <summary>
        /// The port it listens on (the one picked when Start was given 0).
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Called with one line for each request answered, when set.
        /// </summary>
        public Action<string> Log { get; set; }

        /// <summary>
        /// Listens on 127.0.0.1:port (0: a free port) and sends song files at bytesPerSecond.
        /// </summary>
        public void Start(int port, int bytesPerSecond)
        {
            rate = bytesPerSecond;
            stopped = false;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start(listener);
        }

        /// <summary>
        /// Stops listening and ends the transfers under way.
        /// </summary>
        public void Stop()
        {
            stopped = true;
            listener.Stop();
        }

        void Accept(object l)
        {
            while (!stopped)
            {
                TcpClient c;
                try { c = ((TcpListener)l).AcceptTcpClient(); }
                catch { return; }
                new Thread(Serve) { IsBackground = true }.Start(c);
            }
        }

        /// <summary>
        /// One answer: status, content and extra header lines.
        /// </summary>
        sealed class Reply
        {
            public int Status = 200;
            public string Type = "text/plain; charset=utf-8";
            public byte[] Body = new byte[0];
            public int Offset;
            public int Count = -1;
            public string Headers = "";
            public bool Throttled;
        }

        void Serve(object state)
        {
            using (TcpClient c = (TcpClient)state)
            {
                try
                {
                    NetworkStream ns = c.GetStream();
                    string[] head = ReadHead(ns);
                    string target = head[0].Split(' ')[1];
                    // Proxy form: drop the scheme and host.
                    if (!target.StartsWith("/"))
                    {
                        int i = target.IndexOf('/', target.IndexOf("://") + 3);
                        target = i < 0 ? "/" : target.Substring(i);
                    }
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 1; i < head.Length; i++)
                    {
                        int colon = head[i].IndexOf(':');
                        if (colon > 0) headers[head[i].Substring(0, colon).Trim()] = head[i].Substring(colon + 1).Trim();
                    }
                    Reply r;
                    try { r = Answer(target, headers); }
                    catch (Exception ex) { r = Text(400, ex.Message); }
                    if (Log != null) Log(head[0] + " -> " + r.Status);
                    Send(ns, r);
                }
                catch
                {
                    // A client that went away or sent no request.
                }
            }
        }

        /// <summary>
        /// Reads the request line and header lines up to the empty line.
        /// </summary>
        static string[] ReadHead(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                sb.Append((char)b);
                if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") break;
            }
            return sb.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> q = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) q[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return q;
        }

        static string Get(Dictionary<string, string> q, string key, string fallback)
        {
            string v;
            return q.TryGetValue(key, out v) ? v : fallback;
        }

        static Reply Text(int status, string text)
        {
            return new Reply { Status = status, Body = Encoding.UTF8.GetBytes(text) };
        }

        static Reply Xml(XElement x)
        {
            if (x == null) return Text(404, "Not Found");
            return new Reply { Type = "text/xml; charset=utf-8", Body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" + x) };
        }

        static Reply Data(string type, byte[] body)
        {
            return body == null ? Text(404, "Not Found") : new Reply { Type = type, Body = body };
        }

        /// <summary>
        /// Routes a request by its path under /music/.
        /// </summary>
        Reply Answer(string target, Dictionary<string, string> headers)
        {
            int qm = target.IndexOf('?');
            string path = qm < 0 ? target : target.Substring(0, qm);
            Dictionary<string, string> q = ParseQuery(qm < 0 ? "" : target.Substring(qm + 1));
            if (!path.StartsWith("/music/")) return Text(404, "Not Found");
            string id = Get(q, "id", "");
            switch (path.Substring(7))
            {
                case "search":
                    // A page of 20 from start; num asks for that many from the first instead.
                    int start = int.Parse(Get(q, "start", "0"));
                    int count = int.Parse(Get(q, "num", "20"));
                    return Xml(catalog.Search(Get(q, "q", ""), start, count));
                case "album":
                    return Xml(catalog.Album(id));
                case "chartlisting":
                    return Xml(catalog.Chart(Get(q, "q", "")));
                case "topiclistingdir":
                    return Xml(catalog.TopicDirectory());
                case "topiclisting":
                    return Xml(catalog.Topic(id));
                case "songstreaming":
                    return Xml(catalog.Streaming(id));
                case "top100/musicdownload":
                    string page = catalog.DownloadPage(id);
                    return page == null ? Text(404, "Not Found") : Data("text/html; charset=utf-8", Encoding.UTF8.GetBytes(page));
                case "top100/url":
                    Reply moved = Text(302, "Found");
                    moved.Headers = "Location: " + Get(q, "q", "") + "\r\n";
                    return moved;
                case "lyric":
                    return Data("text/plain; charset=utf-8", catalog.Lyric(id));
                case "image":
                    return Data("image/jpeg", catalog.Cover(id));
                case "file":
                    Reply r = Data("audio/mpeg", catalog.SongFile(id));
                    if (r.Status == 200) Range(r, Get(headers, "Range", null));
                    return r;
                default:
                    return Text(404, "Not Found");
            }
        }

        /// <summary>
        /// Applies a "bytes=N-" or "bytes=N-M" range to a song file and sends it throttled.
        /// </summary>
        void Range(Reply r, string range)
        {
            int length = r.Body.Length;
            r.Throttled = true;
            r.Headers = "Accept-Ranges: bytes\r\n";
            if (range == null || !range.StartsWith("bytes=")) return;
            string[] p = range.Substring(6).Split('-');
            int from = int.Parse(p[0]);
            int to = p[1] == "" ? length - 1 : Math.Min(int.Parse(p[1]), length - 1);
            if (from > to)
            {
                r.Status = 416;
                r.Count = 0;
                r.Headers += "Content-Range: bytes */" + length + "\r\n";
                return;
            }
            r.Status = 206;
            r.Offset = from;
            r.Count = to - from + 1;
            r.Headers += "Content-Range: bytes " + from + "-" + to + "/" + length + "\r\n";
        }

        static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 206: return "Partial Content";
                case 302: return "Found";
                case 404: return "Not Found";
                case 416: return "Range Not Satisfiable";
                default: return "Bad Request";
            }
        }

        void Send(Stream s, Reply r)
        {
            int count = r.Count < 0 ? r.Body.Length - r.Offset : r.Count;
            // Through a proxy, Mono's client goes by Proxy-Connection: without it, it sometimes sent
            // the next request (a redirect's) on this closed connection and failed (ReceiveFailure).
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + r.Status + " " + Reason(r.Status) + "\r\nContent-Type: " + r.Type
                + "\r\nContent-Length: " + count + "\r\n" + r.Headers + "Connection: close\r\nProxy-Connection: close\r\n\r\n");
            s.Write(head, 0, head.Length);
            if (!r.Throttled)
            {
                s.Write(r.Body, r.Offset, count);
                return;
            }
            // At most rate bytes a second, in twentieths of a second.
            int chunk = Math.Max(1, rate / 20);
            Stopwatch sw = Stopwatch.StartNew();
            for (int sent = 0; sent < count && !stopped;)
            {
                int n = Math.Min(chunk, count - sent);
                s.Write(r.Body, r.Offset + sent, n);
                sent += n;
                long wait = sent * 1000L / rate - sw.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }
        }
    }
}
