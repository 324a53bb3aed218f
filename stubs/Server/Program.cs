// The stand-in for the platform's servers (B bootstrap, Z lobby/login, W room/game, F family) and web
// service, as a console program: dotnet run --project stubs/Server -- <script> [--any-port]
// It prints the actual ports and one line per received message, and runs until stdin closes or Ctrl+C.
// It holds no game rules.
using System;
using System.Linq;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string path = args.FirstOrDefault(a => !a.StartsWith("--"));
            if (path == null)
            {
                Console.Error.WriteLine("usage: Server <script> [--any-port]");
                return 2;
            }
            using (StandInServer server = StandInServer.FromFile(path, args.Contains("--any-port")))
            {
                server.Log += Console.WriteLine;
                server.Start();
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                Thread input = new Thread(() =>
                {
                    while (Console.In.ReadLine() != null)
                    {
                    }
                    stop.Set();
                });
                input.IsBackground = true;
                input.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
