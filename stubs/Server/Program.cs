// Stand-in for the application's backend and file hosts (they can't be had here): the program that runs ServerApp.
using System;

namespace SunHouse.Server
{
    /// <summary>
    /// Usage: dotnet run --project stubs/Server [-- port]
    /// Listens on 127.0.0.1:port (5599 by default) as the client's HTTP proxy, on 127.0.0.1:8089
    /// as the legacy order server and on 127.0.0.1:9527 as the host application's export port;
    /// the client runs with HTTP_PROXY=http://127.0.0.1:port.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = ServerApp.DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SunHouse.Server [port]");
                return 2;
            }
            using (ServerApp app = ServerApp.Start(port, true, null))
            {
                Console.WriteLine("SunHouse backend stand-in on http://127.0.0.1:" + app.Port + " (proxy), http://127.0.0.1:" + ServerApp.OrderServerPort + " (order server) and http://127.0.0.1:" + ServerApp.ExportPort + " (export port)");
                Console.WriteLine("Run the program with HTTP_PROXY=http://127.0.0.1:" + app.Port);
                app.Wait();
            }
            return 0;
        }
    }
}
