// Stand-in for the game's web server (not rebuilt), written from the game's calls: runs it alone.
// dotnet run --project stubs/GameServer [-- PORT]   (else env GAMESERVER_PORT, else 7788; 0 = a free port)
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port;
            string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAMESERVER_PORT");
            if (!int.TryParse(p, out port)) port = 7788;
            Server server = Server.Start(port);
            Console.WriteLine(server.BaseUrl);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
        }
    }
}
