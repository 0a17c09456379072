// Stand-in for the account server (ucenter.account.example), the ERP colour card (sunr.vendor.example) and the company registry (registry.example) (they can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SunHouse.Server
{
    /// <summary>
    /// The account server gives an access token for a user name and password (the client id and
    /// secret the client sends are placeholders and are not checked) and lists the user's domains;
    /// the colour card lists a domain's ERP colours for a valid token. The registry, a licence
    /// server, refuses every company code (id "0").
    /// </summary>
    public static class AccountServer
    {
        public static Router Routes()
        {
            Router r = new Router();
            r.Map("POST", "/api/oauth/accessToken", AccessToken);
            r.Map("GET", "/api/user/domain", UserDomains);
            return r;
        }

        public static Router VendorRoutes()
        {
            return new Router().Map("GET", "/api/sunroom/colorcard", ColourCard);
        }

        public static Router RegistryRoutes()
        {
            return new Router().Map("GET", "/appindex", Register);
        }

        private static Task AccessToken(Call c)
        {
            // Only the password grant is taken, and the refresh_token handed out below is not
            // kept, so a token cannot be renewed here; an OAuth 2.0 server accepts the refresh
            // tokens it issues under the refresh_token grant.
            if (c.Field("grant_type") != "password")
            {
                return c.Json(400, new { code = 1, message = "unsupported_grant_type", data = (object)null });
            }
            lock (c.Store.Sync)
            {
                UcenterAccount u = c.Store.UcenterAccounts.FirstOrDefault(x => x.username == c.Field("username"));
                if (u == null || u.password != c.Field("password"))
                {
                    return c.Json(401, new { code = 1, message = "invalid_credentials", data = (object)null });
                }
                string token = Guid.NewGuid().ToString("N");
                // The token is kept for as long as the store lives, though expires_in 7200 tells
                // the client, in OAuth 2.0's seconds, that it lasts two hours.
                c.Store.UcenterTokens[token] = u.id;
                return c.Json(200, new
                {
                    code = 0,
                    message = "",
                    data = new { access_token = token, token_type = "Bearer", expires_in = 7200, refresh_token = Guid.NewGuid().ToString("N") },
                });
            }
        }

        private static UcenterAccount ByToken(Call c)
        {
            int id;
            string token = c.Query("access_token");
            return token != null && c.Store.UcenterTokens.TryGetValue(token, out id) ? c.Store.UcenterAccounts.FirstOrDefault(x => x.id == id) : null;
        }

        private static Task UserDomains(Call c)
        {
            lock (c.Store.Sync)
            {
                UcenterAccount u = ByToken(c);
                if (u == null)
                {
                    return c.Json(401, new { code = 1, message = "invalid_token", data = (object)null });
                }
                Dictionary<string, Domain> data = new Dictionary<string, Domain>();
                foreach (Domain d in c.Store.Domains.Where(d => u.domains != null && u.domains.Contains(d.id)))
                {
                    data[d.id.ToString()] = d;
                }
                return c.Json(200, new { code = 0, message = "", data = data });
            }
        }

        private static Task ColourCard(Call c)
        {
            lock (c.Store.Sync)
            {
                UcenterAccount u = ByToken(c);
                if (u == null)
                {
                    return c.Json(401, new { code = 1, message = "invalid_token" });
                }
                int domain;
                if (!int.TryParse(c.Query("domain_id"), out domain) || u.domains == null || !u.domains.Contains(domain))
                {
                    return c.Json(403, new { code = 1, message = "no access to this domain" });
                }
                List<ErpColour> list = c.Store.ErpColours.Where(x => x.domain_id == domain).ToList();
                return c.Json(200, new { code = 0, message = "", jsonData = (string)null, data = (object)null, dataList = list });
            }
        }

        private static Task Register(Call c)
        {
            if (c.Query("r") != "register/confirm")
            {
                return c.Text(404, "Not Found");
            }
            return c.Json(200, new { id = "0", wincc_url = "", wincc_path = "" });
        }
    }
}
