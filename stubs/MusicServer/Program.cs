// Stand-in for the online music service http://www.google.cn/music/, which no longer exists:
// a small HTTP server (and proxy) answering the program from its own catalogue, catalog.xml.
using System;
using System.IO;
using System.Threading;

namespace MusicServer
{
    /// <summary>
    /// Stand-in for the online music service the program asks (http://www.google.cn/music/...),
    /// which no longer exists. It answers search, album, chart, topic, streaming and download
    /// requests, song files (silent MP3 of the song's length), lyrics and covers from its own
    /// catalogue (catalog.xml beside it), and works as the program's HTTP proxy on 127.0.0.1.
    ///
    /// Usage: mono MusicServer.exe [--port 8321] [--rate 64000]
    ///   --port  loopback port to listen on (start the program with http_proxy=http://127.0.0.1:PORT)
    ///   --rate  bytes per second for song files (64000: a 4-minute song takes some 15 s)
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            int port = 8321, rate = 64000;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--rate") rate = int.Parse(args[i + 1]);
                else throw new ArgumentException("unknown option " + args[i]);
            }
            MusicService service = new MusicService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"));
            service.Log = line => Console.WriteLine(line);
            service.Start(port, rate);
            Console.WriteLine("MusicServer: 127.0.0.1:" + service.Port + ", song files at " + rate + " bytes/s");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
