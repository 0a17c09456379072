// Stand-in for the application's backend and file hosts (they can't be had here): one ASP.NET program on 127.0.0.1 answering each host the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace SunHouse.Server
{
    /// <summary>
    /// The running server. The client reaches it as its HTTP proxy (HTTP_PROXY), so every request
    /// arrives in absolute form with the host it was meant for; the server answers by that host:
    /// the API host (sunroom.example, test.sunroom.example), the file hosts (records, oss,
    /// cc-records, media, notice, storage, files, dxf-storage) and the OSS upload target
    /// (*.aliyuncs.com), which share one bucket, the account server (ucenter.account.example),
    /// the ERP colour card (sunr.vendor.example), the registry (registry.example), the legacy
    /// order server (any host on port 8089) and the host application the CC designer reports its
    /// exports to (http://127.0.0.1:9527/?path=...). For the last two it also listens on
    /// 127.0.0.1:8089 and 127.0.0.1:9527 itself, since clients bypass the proxy for loopback
    /// addresses. An https host (the account server) is reached through HTTPS_PROXY pointing at
    /// the same port: see TlsTunnel.
    /// </summary>
    public sealed class ServerApp : IDisposable
    {
        public const int DefaultPort = 5599;
        public const int OrderServerPort = 8089;
        public const int ExportPort = 9527;

        private static readonly string[] FileHosts =
        {
            "records.example", "oss.example", "cc-records.example", "media.example", "notice.sunroom.example",
            "storage.example", "files.example", "dxf-storage.example",
        };

        private readonly WebApplication app;
        private readonly bool loopbackPorts;
        private readonly TlsTunnel tunnel;
        private readonly bool ownCaFile;
        private readonly Router api;
        private readonly Router account;
        private readonly Router vendor;
        private readonly Router registry;
        private readonly Router orders;

        public Store Store { get; private set; }

        /// <summary>The proxy port actually bound (useful when started on port 0).</summary>
        public int Port { get; private set; }

        /// <summary>The PEM file of the authority the https hosts' certificates are signed by (for SSL_CERT_FILE).</summary>
        public string CaFile { get { return tunnel.CaFile; } }

        private ServerApp(Store store, int port, bool loopbackPorts, string caFile)
        {
            Store = store;
            this.loopbackPorts = loopbackPorts;
            ownCaFile = caFile == null;
            tunnel = new TlsTunnel(caFile ?? Path.Combine(Path.GetTempPath(), "sunhouse-backend-ca-" + Guid.NewGuid().ToString("N") + ".pem"));
            api = SunroomApi.Routes();
            account = AccountServer.Routes();
            vendor = AccountServer.VendorRoutes();
            registry = AccountServer.RegistryRoutes();
            orders = OrderServer.Routes();

            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = new string[0] });
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(k =>
            {
                k.Listen(IPAddress.Loopback, port, listen => listen.Use(next => c => tunnel.Run(c, next)));
                if (loopbackPorts)
                {
                    k.Listen(IPAddress.Loopback, OrderServerPort);
                    k.Listen(IPAddress.Loopback, ExportPort);
                }
                k.Limits.MaxRequestBodySize = null;
            });
            app = builder.Build();
            app.Run(Handle);
        }

        /// <summary>Starts the server on 127.0.0.1:port with the seed beside the program.</summary>
        public static ServerApp Start(int port)
        {
            return Start(port, false, null, null);
        }

        /// <summary>
        /// Starts the server on 127.0.0.1:port (0 picks a free port), and on 127.0.0.1:8089 and
        /// 127.0.0.1:9527 when loopbackPorts is set. seedDir holds seed.json and files/; null
        /// means the program's folder. caFile is where the https authority's PEM goes; null means
        /// a fresh temporary file, removed on Dispose.
        /// </summary>
        public static ServerApp Start(int port, bool loopbackPorts, string seedDir, string caFile)
        {
            string dir = seedDir ?? AppContext.BaseDirectory;
            Store store = Store.Load(Path.Combine(dir, "seed.json"), Path.Combine(dir, "files"));
            ServerApp s = new ServerApp(store, port, loopbackPorts, caFile);
            s.app.StartAsync().GetAwaiter().GetResult();
            IServerAddressesFeature addresses = s.app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>();
            s.Port = addresses.Addresses.Select(a => new Uri(a).Port).FirstOrDefault(p => p != OrderServerPort && p != ExportPort);
            return s;
        }

        public void Wait()
        {
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
            if (ownCaFile)
            {
                File.Delete(CaFile);
            }
        }

        /// <summary>
        /// The host application's export endpoint: GET /?path=P records P (the exported file's
        /// path without its extension, or "null" when nothing was exported) and answers 200.
        /// </summary>
        private static Task Export(Call call, string path)
        {
            string exported = call.Query("path");
            if (path != "/" || call.Method != "GET" || exported == null)
            {
                return call.Text(404, "Not Found");
            }
            lock (call.Store.Sync)
            {
                call.Store.Exports.Add(exported);
            }
            return call.Text(200, "ok");
        }

        private async Task Handle(HttpContext http)
        {
            Call call = new Call { Http = http, Store = Store };
            string host = (http.Request.Host.Host ?? "").ToLowerInvariant();
            int? hostPort = http.Request.Host.Port;
            string path = http.Request.Path.Value ?? "/";
            try
            {
                await Web.Read(call);
                int local = http.Connection.LocalPort;
                if (hostPort == OrderServerPort || (loopbackPorts && local == OrderServerPort))
                {
                    await OrderServer.Serve(call, orders, path);
                    return;
                }
                if (hostPort == ExportPort || (loopbackPorts && local == ExportPort))
                {
                    await Export(call, path);
                    return;
                }
                if (host == "sunroom.example" || host == "test.sunroom.example")
                {
                    if (!await api.Dispatch(call, path))
                    {
                        await call.NotFound();
                    }
                    return;
                }
                if (FileHosts.Contains(host))
                {
                    await FileServer.Serve(call, path);
                    return;
                }
                if (host.EndsWith(".aliyuncs.com"))
                {
                    await FileServer.Oss(call, host, path);
                    return;
                }
                Router site = host == "ucenter.account.example" ? account
                    : host == "sunr.vendor.example" ? vendor
                    : host == "registry.example" ? registry
                    : null;
                if (site == null || !await site.Dispatch(call, path))
                {
                    await call.Text(404, "No such host or route here: " + host + path);
                }
            }
            catch (Exception ex)
            {
                if (!http.Response.HasStarted)
                {
                    await call.Fail(500, 500, ex.Message);
                }
            }
        }
    }
}
