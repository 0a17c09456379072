using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using SunHouse.Server;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// J14: after login the client caches GET /api/provinces (unescaped) as its address file and
    /// reads it with AddressData; here the reply comes from the backend stand-in, reached as the
    /// program reaches it, through the proxy setting.
    /// </summary>
    public class ProvinceCacheTests
    {
        [Fact]
        public void CachedProvinceReplyGivesCityNamesAndIds()
        {
            using (ServerApp server = ServerApp.Start(0))
            using (HttpClient http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + server.Port), UseProxy = true }))
            {
                string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                File.WriteAllText(path, Regex.Unescape(http.GetStringAsync("http://sunroom.example/api/provinces").Result));
                try
                {
                    AddressData data = AddressData.Create(path);
                    Assert.Equal(new[] { "201", "202", "203" }, data.GetShiIds(2));
                    Assert.Equal("青岛市", data.GetShiName(2, 202));
                    Assert.Equal(string.Empty, data.GetShiName(1, 202));
                    Assert.Null(data.GetShiNames(99));
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }
    }
}
