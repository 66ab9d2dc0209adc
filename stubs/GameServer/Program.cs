// Stand-in for the game's server: the console start (dotnet run --project stubs/GameServer [--replies FILE]).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = FindRepoRoot();
            if (root == null)
            {
                Console.Error.WriteLine("GameServer: can't find the repo (a folder with data/ and stubs/GameServer/)");
                return 1;
            }
            string replies = Path.Combine(root, "stubs", "GameServer", "replies", "default.txt");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--replies" && i + 1 < args.Length)
                    replies = FindReplyFile(root, args[++i]);
            }
            if (!File.Exists(replies))
            {
                Console.Error.WriteLine("GameServer: no reply file " + replies);
                return 1;
            }

            using (GameServerStandIn server = new GameServerStandIn(Path.Combine(root, "data"), replies))
            {
                try
                {
                    server.Start();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: can't start (is another one running?): " + e.Message);
                    return 1;
                }
                Console.WriteLine("GameServer: running, Ctrl+C stops");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); }))
                    stop.WaitOne();
            }
            return 0;
        }

        /// <summary>FILE as given, else under stubs/GameServer/replies/.</summary>
        static string FindReplyFile(string root, string name)
        {
            if (File.Exists(name))
                return Path.GetFullPath(name);
            string p = Path.Combine(root, "stubs", "GameServer", "replies", name);
            return File.Exists(p) ? p : Path.GetFullPath(name);
        }

        /// <summary>The first folder, from the current one or the program's one upwards, that holds data/ and stubs/GameServer/.</summary>
        static string FindRepoRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (Directory.Exists(Path.Combine(d.FullName, "data")) && Directory.Exists(Path.Combine(d.FullName, "stubs", "GameServer")))
                        return d.FullName;
                }
            }
            return null;
        }
    }
}
