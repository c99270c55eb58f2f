// Stand-in for the head-office server's till Web API (see PosApiServer.cs):
//   mono PosApiStandIn.exe --port PORT [--root DIR]
// (DIR, default the current folder: the POS update files 018 fetches, the settings.txt that
// GetDBSystemValue reads, the upload.txt of 020's other queries, and UpLoad/, where the uploads of
// 020 are kept)
// prints "READY <port>" once listening on 127.0.0.1 and serves until stopped.
using System;
using System.Threading;

namespace PosApiStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = 18080;
            string root = ".";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--root") root = args[i + 1];
            }
            using (new PosApiServer(port, root))
            {
                Console.WriteLine("READY " + port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
