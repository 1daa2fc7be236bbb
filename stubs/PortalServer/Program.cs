// Stand-in of the publisher's web service, for running and testing the app here.
// Usage: dotnet run --project stubs/PortalServer -- <port> [data folder]
// Runs until Ctrl+C or the process is ended; it does not read standard input.
using System;
using System.Threading;

namespace PortalServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out int port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: PortalServer <port> [data folder]");
                return 2;
            }

            using (var server = new Server(port, args.Length > 1 ? args[1] : null))
            {
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();

                server.Start();
                Console.WriteLine("PortalServer listening on " + server.BaseUrl + " (data: " + server.DataFolder + ")");
                stop.WaitOne();
            }
            return 0;
        }
    }
}
