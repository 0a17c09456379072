// Stand-in for the application's backend and file hosts (they can't be had here): the program that runs ServerApp.
using System;

namespace SunHouse.Server
{
    /// <summary>
    /// Usage: dotnet run --project stubs/Server [-- port]
    /// Listens on 127.0.0.1:port (5599 by default) as the client's HTTP proxy, on 127.0.0.1:8089
    /// as the legacy order server and on 127.0.0.1:9527 as the host application's export port;
    /// the client runs with HTTP_PROXY=http://127.0.0.1:port (and, for the https account server,
    /// HTTPS_PROXY=http://127.0.0.1:port SSL_CERT_FILE=/tmp/sunhouse-backend-ca.pem).
    /// </summary>
    public static class Program
    {
        /// <summary>Where the https authority's PEM goes, for the program's SSL_CERT_FILE.</summary>
        public static readonly string CaFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sunhouse-backend-ca.pem");

        public static int Main(string[] args)
        {
            int port = ServerApp.DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SunHouse.Server [port]");
                return 2;
            }
            using (ServerApp app = ServerApp.Start(port, true, null, CaFile))
            {
                Console.WriteLine("SunHouse backend stand-in on http://127.0.0.1:" + app.Port + " (proxy), http://127.0.0.1:" + ServerApp.OrderServerPort + " (order server) and http://127.0.0.1:" + ServerApp.ExportPort + " (export port)");
                Console.WriteLine("Run the program with HTTP_PROXY=http://127.0.0.1:" + app.Port + " HTTPS_PROXY=http://127.0.0.1:" + app.Port + " SSL_CERT_FILE=" + app.CaFile);
                app.Wait();
            }
            return 0;
        }
    }
}
