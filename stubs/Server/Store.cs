// Stand-in for the backend's database and file bucket (the backend can't be had here): what is seeded and what is posted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace SunHouse.Server
{
    public class StoredFile
    {
        public byte[] Data;
        public string ContentType;
    }

    /// <summary>
    /// Everything the server knows, in memory: the seed (seed.json and the files folder beside it)
    /// and whatever the client posts. Route handlers lock Sync while they read or change it.
    /// Licence checks stay in force: the seeded accounts are expired, the registry knows no
    /// company and the order server's days are spent. Only a test's own in-process call
    /// (ExtendAccount, ExtendErpAccount) changes the accounts; the registry always refuses.
    /// </summary>
    public class Store
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public readonly object Sync = new object();

        public List<Organization> Organizations = new List<Organization>();
        public List<DistributorRow> Distributors = new List<DistributorRow>();
        public List<Account> Accounts = new List<Account>();
        public List<Colour> Colours = new List<Colour>();
        public List<Picture> Pictures = new List<Picture>();
        public List<Province> Provinces = new List<Province>();
        public List<KeyValue> AppConfigs = new List<KeyValue>();
        public List<Banner> Banners = new List<Banner>();
        public List<House> Houses = new List<House>();
        public List<Share> Shares = new List<Share>();
        public List<WindowTemplate> Windows = new List<WindowTemplate>();
        public List<Customer> Customers = new List<Customer>();
        /// <summary>Login tokens of the API host: token to account id.</summary>
        public Dictionary<string, int> Tokens = new Dictionary<string, int>();

        public List<ErpUser> ErpUsers = new List<ErpUser>();
        public List<ErpCatalogue> ErpProducts = new List<ErpCatalogue>();
        public List<ErpOrder> ErpOrders = new List<ErpOrder>();
        public List<UcenterAccount> UcenterAccounts = new List<UcenterAccount>();
        public List<Domain> Domains = new List<Domain>();
        public List<ErpColour> ErpColours = new List<ErpColour>();
        /// <summary>Account-server tokens: access token to ucenter account id.</summary>
        public Dictionary<string, int> UcenterTokens = new Dictionary<string, int>();
        /// <summary>Paths the CC designer reported to the host application's export port.</summary>
        public List<string> Exports = new List<string>();

        /// <summary>The bucket behind every file host, by path ("/SunHouse/Records/x.jpg").</summary>
        public Dictionary<string, StoredFile> Files = new Dictionary<string, StoredFile>(StringComparer.Ordinal);
        /// <summary>OSS buckets created through the OSS host.</summary>
        public HashSet<string> Buckets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private int nextId = 1;

        /// <summary>Loads seed.json and the files folder (path = the file's path under it).</summary>
        public static Store Load(string seedPath, string filesDir)
        {
            Store s = new Store();
            SeedData seed = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(seedPath), Web.JsonOptions);
            s.Organizations = seed.organizations ?? s.Organizations;
            s.Distributors = seed.distributors ?? s.Distributors;
            s.Accounts = seed.users ?? s.Accounts;
            s.Colours = seed.colors ?? s.Colours;
            s.Pictures = seed.pictures ?? s.Pictures;
            s.Provinces = seed.provinces ?? s.Provinces;
            s.AppConfigs = seed.app_configs ?? s.AppConfigs;
            s.Banners = seed.banners ?? s.Banners;
            s.ErpUsers = seed.erp_users ?? s.ErpUsers;
            s.ErpProducts = seed.erp_products ?? s.ErpProducts;
            s.UcenterAccounts = seed.ucenter_users ?? s.UcenterAccounts;
            s.Domains = seed.domains ?? s.Domains;
            s.ErpColours = seed.erp_colors ?? s.ErpColours;
            IEnumerable<int> ids = s.Organizations.Select(o => o.id).Concat(s.Distributors.Select(d => d.id))
                .Concat(s.Accounts.Select(a => a.id)).Concat(s.Colours.Select(c => c.id)).Concat(s.Pictures.Select(p => p.id))
                .Concat(s.Banners.Select(b => b.id)).Concat(s.ErpUsers.Select(u => u.id)).Concat(s.Domains.Select(d => d.id))
                .Concat(s.ErpColours.Select(c => c.id)).Concat(s.UcenterAccounts.Select(u => u.id));
            s.nextId = ids.DefaultIfEmpty(0).Max() + 1;
            if (filesDir != null && Directory.Exists(filesDir))
            {
                foreach (string f in Directory.GetFiles(filesDir, "*", SearchOption.AllDirectories))
                {
                    string rel = "/" + Path.GetRelativePath(filesDir, f).Replace('\\', '/');
                    s.Files[rel] = new StoredFile { Data = File.ReadAllBytes(f), ContentType = ContentTypeOf(rel) };
                }
            }
            return s;
        }

        /// <summary>A new id, unique across the store (callers hold Sync).</summary>
        public int NewId()
        {
            return nextId++;
        }

        public string Now()
        {
            return DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        public static DateTime? ParseDate(string s)
        {
            DateTime d;
            if (!string.IsNullOrEmpty(s) && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                return d;
            }
            return null;
        }

        /// <summary>The date an account runs to: recharged_at for a paid account, else expired_at.</summary>
        public static string AccountEnd(Account a)
        {
            return a.recharged_at ?? a.expired_at;
        }

        /// <summary>True when the account's end date has passed.</summary>
        public bool IsExpired(Account a)
        {
            DateTime? end = ParseDate(AccountEnd(a));
            return end.HasValue && end.Value < DateTime.Now;
        }

        /// <summary>Whole days left on an order-server account (0 or less: spent).</summary>
        public int SoftDays(ErpUser u)
        {
            DateTime? end = ParseDate(u.expire);
            if (!end.HasValue)
            {
                return 0;
            }
            return (int)Math.Floor((end.Value - DateTime.Now).TotalDays);
        }

        public Account AccountById(int id)
        {
            return Accounts.FirstOrDefault(a => a.id == id);
        }

        public static string ContentTypeOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".json": return "application/json; charset=utf-8";
                case ".txt": return "text/plain; charset=utf-8";
                case ".png": return "image/png";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".dxf": return "application/dxf";
                case ".html": return "text/html; charset=utf-8";
                default: return "application/octet-stream";
            }
        }

        // ---- The test's own calls (in-process only; no route reaches them). ----

        /// <summary>Extends a sunroom account to the given date (a test's own call).</summary>
        public void ExtendAccount(string username, DateTime until)
        {
            lock (Sync)
            {
                Account a = Accounts.First(x => x.username == username);
                string end = until.ToString(DateFormat, CultureInfo.InvariantCulture);
                if (a.recharged_at != null)
                {
                    a.recharged_at = end;
                }
                else
                {
                    a.expired_at = end;
                }
            }
        }

        /// <summary>Extends an order-server account to the given date (a test's own call).</summary>
        public void ExtendErpAccount(string name, DateTime until)
        {
            lock (Sync)
            {
                ErpUsers.First(x => x.name == name).expire = until.ToString(DateFormat, CultureInfo.InvariantCulture);
            }
        }
    }
}
