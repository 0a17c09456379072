// Stand-in for the sunroom API host (http://sunroom.example, its test twin) (the backend can't be had here); routes and shapes from the client's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SunHouse.Server
{
    /// <summary>
    /// The API host's routes. Answers are {code, message, data}; lists list what is stored and
    /// paged routes page it (15 a page). Everything but login, now, app-configs, banners and
    /// provinces wants the bearer token login gave. Login refuses an expired account with the
    /// codes the client handles: HTTP 400, code 1 for a trial account (data.ucenter_id null: a
    /// sunroom trial, else a design trial), code 2 for a paid one.
    /// The record routes the client takes from the cloud config (Api.*) are the paths the seed's
    /// app configs name.
    /// </summary>
    public static class SunroomApi
    {
        public static Router Routes()
        {
            Router r = new Router();
            r.Map("GET", "/api/app-configs", c => { lock (c.Store.Sync) { return c.Ok(c.Store.AppConfigs.ToList()); } });
            r.Map("GET", "/api/banners", c => { lock (c.Store.Sync) { return c.Ok(c.Store.Banners.OrderBy(b => b.order).ToList()); } });
            r.Map("GET", "/api/now", c => c.Ok(c.Store.Now()));
            r.Map("GET", "/api/provinces", c => { lock (c.Store.Sync) { return c.Ok(c.Store.Provinces.ToList()); } });
            r.Map("POST", "/api/login", Login);
            r.Map("GET", "/api/user/i", Auth((c, me) => c.Ok(UserInfo(c.Store, me))));

            r.Map("GET", "/api/official/colors", Auth((c, me) => c.Ok(c.Store.Colours.Where(x => x.owner_type == "official").ToList())));
            r.Map("GET", "/api/organizations/{id}/colors", Auth((c, me) => Owned(c, me, "organization", (t, i) => c.Ok(c.Store.Colours.Where(x => x.owner_type == t && x.owner_id == i).ToList()))));
            r.Map("GET", "/api/distributors/{id}/colors", Auth((c, me) => Owned(c, me, "distributor", (t, i) => c.Ok(c.Store.Colours.Where(x => x.owner_type == t && x.owner_id == i).ToList()))));
            r.Map("GET", "/api/official/pictures", Auth((c, me) => c.Ok(c.Page(Pictures(c.Store, "official", 0)))));
            r.Map("GET", "/api/organizations/{id}/pictures", Auth((c, me) => Owned(c, me, "organization", (t, i) => c.Ok(c.Page(Pictures(c.Store, t, i))))));
            r.Map("GET", "/api/distributors/{id}/pictures", Auth((c, me) => Owned(c, me, "distributor", (t, i) => c.Ok(c.Page(Pictures(c.Store, t, i))))));

            // Records (houses).
            r.Map("GET", "/api/distributors/{id}/houses", Auth((c, me) => Owned(c, me, "distributor", (t, i) => c.Ok(HousesOf(c, me, t, i)))));
            r.Map("GET", "/api/organizations/{id}/houses", Auth((c, me) => Owned(c, me, "organization", (t, i) => c.Ok(HousesOf(c, me, t, i)))));
            r.Map("POST", "/api/houses", Auth(CreateHouse));
            r.Map("PATCH", "/api/houses/{id}", Auth(UpdateHouse));
            r.Map("DELETE", "/api/houses/{id}", Auth(DeleteHouse));
            r.Map("POST", "/api/houses/{id}/raw-materials", Auth(RawMaterials));
            r.Map("POST", "/api/houses/{id}/reports", Auth(Reports));
            r.Map("POST", "/api/houses/{id}/read", Auth(ReadHouse));
            r.Map("POST", "/api/houses/{id}/send-to-organization", Auth(SendToOrganization));
            r.Map("GET", "/api/houses/{id}/send-histories", Auth((c, me) => Histories(c, me, true)));
            r.Map("GET", "/api/houses/{id}/receive-histories", Auth((c, me) => Histories(c, me, false)));
            r.Map("POST", "/api/house-shares", Auth(SendToFriend));
            r.Map("GET", "/api/user/received-houses", Auth(ReceivedHouses));
            r.Map("GET", "/api/user/received-houses/unread", Auth(FriendUnread));
            r.Map("GET", "/api/users/{id}/friends", Auth(Friends));
            r.Map("GET", "/api/organizations/{id}/distributors", Auth((c, me) => OwnOrganization(c, me, org =>
                c.Ok(c.Page(c.Store.Distributors.Where(d => d.organization_id == org && d.deleted_at == null).Select(d => DistributorInfo(c.Store, d)).ToList())))));
            r.Map("GET", "/api/organizations/{org}/distributors/{id}/houses", Auth(DistributorHouses));
            r.Map("GET", "/api/organization/{id}/sub-units/houses", Auth((c, me) => OwnOrganization(c, me, org =>
            {
                HashSet<int> ds = new HashSet<int>(c.Store.Distributors.Where(d => d.organization_id == org).Select(d => d.id));
                return c.Ok(c.Page(Records(c, me, c.Store.Houses.Where(h => h.owner_type == "distributor" && ds.Contains(h.owner_id)))));
            })));
            r.Map("GET", "/api/organization/{id}/sub-units/unread", Auth(DistributorUnread));

            // Window templates.
            r.Map("GET", "/api/distributors/{id}/windows", Auth((c, me) => Owned(c, me, "distributor", (t, i) => c.Ok(c.Page(WindowsOf(c.Store, t, i))))));
            r.Map("GET", "/api/organizations/{id}/windows", Auth((c, me) => Owned(c, me, "organization", (t, i) => c.Ok(c.Page(WindowsOf(c.Store, t, i))))));
            r.Map("GET", "/api/windows", Auth((c, me) => { Tuple<string, int> o = OwnerOf(me); return c.Ok(c.Page(WindowsOf(c.Store, o.Item1, o.Item2))); }));
            r.Map("POST", "/api/windows/bulk", Auth((c, me) => CreateWindows(c, me, Web.Rows(c.Fields, "resources"))));
            r.Map("DELETE", "/api/windows/{id}", Auth(DeleteWindow));

            // Customers.
            r.Map("GET", "/api/distributors/{id}/customers", Auth((c, me) => Owned(c, me, "distributor", (t, i) =>
                c.Ok(c.Page(c.Store.Customers.Where(x => x.distributor_id == i).OrderByDescending(x => x.id).Select(x => CustomerInfo(c.Store, x)).ToList())))));
            r.Map("POST", "/api/distributors/{id}/customers", Auth(CreateCustomer));
            r.Map("PATCH", "/api/customers/{id}", Auth(UpdateCustomer));
            r.Map("DELETE", "/api/customers/{id}", Auth(DeleteCustomer));
            return r;
        }

        // ---- Accounts ----

        private static Task Login(Call c)
        {
            string username = (c.Field("username") ?? "").Trim();
            string password = c.Field("password") ?? "";
            lock (c.Store.Sync)
            {
                Account a = c.Store.Accounts.FirstOrDefault(x => x.username == username);
                if (a == null || a.password != password)
                {
                    return c.Fail(401, -1, "帐号或密码错误");
                }
                if (c.Store.IsExpired(a))
                {
                    bool trial = a.recharged_at == null;
                    object data = new { expired_at = Store.AccountEnd(a), ucenter_id = a.ucenter_id?.ToString() };
                    return c.Fail(400, trial ? 1 : 2, trial ? "试用已到期" : "账号已到期", data);
                }
                string token = Guid.NewGuid().ToString("N");
                c.Store.Tokens[token] = a.id;
                return c.Ok(token);
            }
        }

        /// <summary>Runs the handler with the caller's account (under the store's lock), or answers 401.</summary>
        private static Func<Call, Task> Auth(Func<Call, Account, Task> handler)
        {
            return c =>
            {
                lock (c.Store.Sync)
                {
                    string token = c.Bearer();
                    int id;
                    Account me = token != null && c.Store.Tokens.TryGetValue(token, out id) ? c.Store.AccountById(id) : null;
                    if (me == null)
                    {
                        return c.Json(401, new { message = "Unauthenticated." });
                    }
                    return handler(c, me);
                }
            };
        }

        public static object UserInfo(Store s, Account a)
        {
            if (a == null)
            {
                return null;
            }
            DistributorRow d = a.distributor_id.HasValue ? s.Distributors.FirstOrDefault(x => x.id == a.distributor_id.Value) : null;
            int? orgId = a.organization_id;
            Organization o = orgId.HasValue ? s.Organizations.FirstOrDefault(x => x.id == orgId.Value) : null;
            return new
            {
                a.id,
                a.username,
                a.expired_at,
                a.ucenter_id,
                a.recharged_at,
                a.account_type,
                organization = OrganizationInfo(o),
                distributor = d == null ? null : DistributorInfo(s, d),
                a.cc_order_enabled,
            };
        }

        private static object OrganizationInfo(Organization o)
        {
            return o == null ? null : new { o.id, o.name, o.cc_distributor_id };
        }

        private static object DistributorInfo(Store s, DistributorRow d)
        {
            return new
            {
                d.id,
                d.organization_id,
                d.name,
                organization = OrganizationInfo(s.Organizations.FirstOrDefault(o => o.id == d.organization_id)),
                d.cc_distributor_id,
                d.deleted_at,
                d.created_at,
            };
        }

        /// <summary>The owner a user's records, windows and colours belong to.</summary>
        private static Tuple<string, int> OwnerOf(Account me)
        {
            if (me.account_type == "distributor" && me.distributor_id.HasValue)
            {
                return Tuple.Create("distributor", me.distributor_id.Value);
            }
            if (me.account_type == "organization" && me.organization_id.HasValue)
            {
                return Tuple.Create("organization", me.organization_id.Value);
            }
            return Tuple.Create("user", me.id);
        }

        /// <summary>May the caller read what this owner holds (its own, its organization's, or its distributors')?</summary>
        private static bool CanSee(Store s, Account me, string type, int id)
        {
            Tuple<string, int> own = OwnerOf(me);
            if (own.Item1 == type && own.Item2 == id)
            {
                return true;
            }
            if (type == "organization" && me.account_type == "distributor")
            {
                DistributorRow d = s.Distributors.FirstOrDefault(x => x.id == me.distributor_id);
                return d != null && d.organization_id == id;
            }
            if (type == "distributor" && me.account_type == "organization")
            {
                return s.Distributors.Any(x => x.id == id && x.organization_id == me.organization_id);
            }
            return false;
        }

        private static Task Owned(Call c, Account me, string type, Func<string, int, Task> then)
        {
            int id = c.RouteInt("id");
            if (!CanSee(c.Store, me, type, id))
            {
                return c.Fail(403, 403, "This action is unauthorized.");
            }
            return then(type, id);
        }

        private static Task OwnOrganization(Call c, Account me, Func<int, Task> then)
        {
            int id = c.RouteInt(c.Route.ContainsKey("org") ? "org" : "id");
            if (me.account_type != "organization" || me.organization_id != id)
            {
                return c.Fail(403, 403, "This action is unauthorized.");
            }
            return then(id);
        }

        // ---- Colours and pictures ----

        private static List<object> Pictures(Store s, string type, int id)
        {
            return s.Pictures.Where(p => p.owner_type == type && (type == "official" || p.owner_id == id)).Select(p => (object)new
            {
                p.id,
                p.name,
                p.content,
                width = p.width.ToString(),
                height = p.height.ToString(),
                p.owner_type,
                owner_id = p.owner_id.ToString(),
                p.created_at,
                p.updated_at,
            }).ToList();
        }

        // ---- Records ----

        private static object Record(Store s, Account me, House h)
        {
            Customer cu = h.customer_id.HasValue ? s.Customers.FirstOrDefault(x => x.id == h.customer_id.Value) : null;
            return new
            {
                h.id,
                h.name,
                h.content,
                h.owner_type,
                creator = UserInfo(s, s.AccountById(h.creator_id)),
                h.owner_id,
                unread_house_shared_count = s.Shares.Count(x => x.house_id == h.id && x.user_id == me.id && x.read_at == null),
                h.created_at,
                h.updated_at,
                customer = cu,
                h.customer_id,
                h.web_resource_uri,
            };
        }

        private static List<object> Records(Call c, Account me, IEnumerable<House> houses)
        {
            return houses.OrderByDescending(h => h.updated_at).ThenByDescending(h => h.id).Select(h => Record(c.Store, me, h)).ToList();
        }

        private static List<object> HousesOf(Call c, Account me, string type, int id)
        {
            return Records(c, me, c.Store.Houses.Where(h => h.owner_type == type && h.owner_id == id));
        }

        private static Task DistributorHouses(Call c, Account me)
        {
            return OwnOrganization(c, me, org =>
            {
                int d = c.RouteInt("id");
                if (!c.Store.Distributors.Any(x => x.id == d && x.organization_id == org))
                {
                    return c.NotFound();
                }
                return c.Ok(c.Page(Records(c, me, c.Store.Houses.Where(h => h.owner_type == "distributor" && h.owner_id == d))));
            });
        }

        /// <summary>Checks the customer_id field: empty or a customer of the caller's distributor.</summary>
        private static string CustomerError(Store s, Account me, string value, out int? customerId)
        {
            customerId = null;
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            int id;
            if (!int.TryParse(value, out id) || !s.Customers.Any(x => x.id == id && x.distributor_id == me.distributor_id))
            {
                return "The selected customer id is invalid.";
            }
            customerId = id;
            return null;
        }

        private static Task CreateHouse(Call c, Account me)
        {
            Dictionary<string, string[]> errors = new Dictionary<string, string[]>();
            if (string.IsNullOrWhiteSpace(c.Field("name")))
            {
                errors["name"] = new[] { "The name field is required." };
            }
            if (string.IsNullOrWhiteSpace(c.Field("content")))
            {
                errors["content"] = new[] { "The content field is required." };
            }
            int? customerId;
            string ce = CustomerError(c.Store, me, c.Field("customer_id"), out customerId);
            if (ce != null)
            {
                errors["customer_id"] = new[] { ce };
            }
            if (errors.Count > 0)
            {
                return c.Invalid(errors);
            }
            Tuple<string, int> owner = OwnerOf(me);
            string now = c.Store.Now();
            House h = new House
            {
                id = c.Store.NewId(),
                name = c.Field("name"),
                content = c.Field("content"),
                web_resource_uri = c.Field("web_resource_uri"),
                owner_type = owner.Item1,
                owner_id = owner.Item2,
                creator_id = me.id,
                customer_id = customerId,
                created_at = now,
                updated_at = now,
            };
            c.Store.Houses.Add(h);
            return c.Ok(Record(c.Store, me, h));
        }

        /// <summary>The house of the route's id if the caller owns it; else answers and gives null.</summary>
        private static House OwnHouse(Call c, Account me, out Task answer)
        {
            answer = null;
            int id = c.RouteInt("id");
            House h = c.Store.Houses.FirstOrDefault(x => x.id == id);
            if (h == null)
            {
                answer = c.NotFound();
                return null;
            }
            Tuple<string, int> owner = OwnerOf(me);
            if (h.owner_type != owner.Item1 || h.owner_id != owner.Item2)
            {
                answer = c.Fail(403, 403, "This action is unauthorized.");
                return null;
            }
            return h;
        }

        private static Task UpdateHouse(Call c, Account me)
        {
            Task answer;
            House h = OwnHouse(c, me, out answer);
            if (h == null)
            {
                return answer;
            }
            Dictionary<string, string[]> errors = new Dictionary<string, string[]>();
            if (c.HasField("name") && string.IsNullOrWhiteSpace(c.Field("name")))
            {
                errors["name"] = new[] { "The name field is required." };
            }
            if (c.HasField("content") && string.IsNullOrWhiteSpace(c.Field("content")))
            {
                errors["content"] = new[] { "The content field is required." };
            }
            int? customerId = h.customer_id;
            if (c.HasField("customer_id"))
            {
                string ce = CustomerError(c.Store, me, c.Field("customer_id"), out customerId);
                if (ce != null)
                {
                    errors["customer_id"] = new[] { ce };
                }
            }
            if (errors.Count > 0)
            {
                return c.Invalid(errors);
            }
            h.name = c.HasField("name") ? c.Field("name") : h.name;
            h.content = c.HasField("content") ? c.Field("content") : h.content;
            h.web_resource_uri = c.HasField("web_resource_uri") ? c.Field("web_resource_uri") : h.web_resource_uri;
            h.customer_id = customerId;
            h.updated_at = c.Store.Now();
            return c.Ok(Record(c.Store, me, h));
        }

        private static Task DeleteHouse(Call c, Account me)
        {
            Task answer;
            House h = OwnHouse(c, me, out answer);
            if (h == null)
            {
                return answer;
            }
            c.Store.Houses.Remove(h);
            c.Store.Shares.RemoveAll(x => x.house_id == h.id);
            return c.Ok(null, "deleted");
        }

        private static Task RawMaterials(Call c, Account me)
        {
            Task answer;
            House h = OwnHouse(c, me, out answer);
            if (h == null)
            {
                return answer;
            }
            if (string.IsNullOrWhiteSpace(c.Field("raw")))
            {
                return c.Invalid(new Dictionary<string, string[]> { { "raw", new[] { "The raw field is required." } } });
            }
            h.raw = c.Field("raw");
            return c.Ok(new { house_id = h.id, raw = h.raw });
        }

        private static Task Reports(Call c, Account me)
        {
            Task answer;
            House h = OwnHouse(c, me, out answer);
            if (h == null)
            {
                return answer;
            }
            List<Dictionary<string, string>> metas = Web.Rows(c.Fields, "metas");
            if (metas.Count == 0 || metas.Any(m => !m.ContainsKey("name") || !m.ContainsKey("image")))
            {
                return c.Invalid(new Dictionary<string, string[]> { { "metas", new[] { "Each report page needs a name and an image." } } });
            }
            h.reports = metas;
            return c.Ok(metas);
        }

        // ---- Sharing ----

        private static object History(Store s, Share x)
        {
            return new
            {
                x.id,
                x.house_id,
                x.user_id,
                user = UserInfo(s, s.AccountById(x.user_id)),
                sender = UserInfo(s, s.AccountById(x.sender_id)),
                x.read_at,
                x.sender_id,
                x.created_at,
            };
        }

        private static Share NewShare(Call c, House h, int sender, int receiver)
        {
            Share x = new Share { id = c.Store.NewId(), house_id = h.id, user_id = receiver, sender_id = sender, created_at = c.Store.Now() };
            c.Store.Shares.Add(x);
            return x;
        }

        private static Task SendToFriend(Call c, Account me)
        {
            int userId, houseId;
            Dictionary<string, string[]> errors = new Dictionary<string, string[]>();
            if (!int.TryParse(c.Field("user_id"), out userId) || me.friends == null || !me.friends.Contains(userId) || c.Store.AccountById(userId) == null)
            {
                errors["user_id"] = new[] { "The selected user id is invalid." };
            }
            House h = int.TryParse(c.Field("house_id"), out houseId) ? c.Store.Houses.FirstOrDefault(x => x.id == houseId) : null;
            if (h == null || !CanSee(c.Store, me, h.owner_type, h.owner_id))
            {
                errors["house_id"] = new[] { "The selected house id is invalid." };
            }
            if (errors.Count > 0)
            {
                return c.Invalid(errors);
            }
            return c.Ok(History(c.Store, NewShare(c, h, me.id, userId)));
        }

        private static Task SendToOrganization(Call c, Account me)
        {
            Task answer;
            House h = OwnHouse(c, me, out answer);
            if (h == null)
            {
                return answer;
            }
            DistributorRow d = me.account_type == "distributor" ? c.Store.Distributors.FirstOrDefault(x => x.id == me.distributor_id) : null;
            List<Account> receivers = d == null ? new List<Account>()
                : c.Store.Accounts.Where(a => a.account_type == "organization" && a.organization_id == d.organization_id).ToList();
            if (receivers.Count == 0)
            {
                return c.Fail(400, 1, "没有可发送的厂家");
            }
            foreach (Account a in receivers)
            {
                NewShare(c, h, me.id, a.id);
            }
            return c.Ok(null, "发送成功");
        }

        private static Task ReadHouse(Call c, Account me)
        {
            int id = c.RouteInt("id");
            if (!c.Store.Houses.Any(h => h.id == id))
            {
                return c.NotFound();
            }
            string now = c.Store.Now();
            int n = 0;
            foreach (Share x in c.Store.Shares.Where(x => x.house_id == id && x.user_id == me.id && x.read_at == null))
            {
                x.read_at = now;
                n++;
            }
            return c.Ok(null, n + " read");
        }

        private static Task Histories(Call c, Account me, bool sent)
        {
            int id = c.RouteInt("id");
            if (!c.Store.Houses.Any(h => h.id == id))
            {
                return c.NotFound();
            }
            return c.Ok(c.Store.Shares.Where(x => x.house_id == id && (sent ? x.sender_id == me.id : x.user_id == me.id))
                .OrderByDescending(x => x.id).Select(x => History(c.Store, x)).ToList());
        }

        private static Task ReceivedHouses(Call c, Account me)
        {
            int sender;
            bool bySender = int.TryParse(c.Query("sender_id"), out sender);
            List<int> ids = c.Store.Shares.Where(x => x.user_id == me.id && (!bySender || x.sender_id == sender))
                .OrderByDescending(x => x.id).Select(x => x.house_id).Distinct().ToList();
            List<object> records = ids.Select(i => c.Store.Houses.FirstOrDefault(h => h.id == i)).Where(h => h != null)
                .Select(h => Record(c.Store, me, h)).ToList();
            return c.Ok(c.Page(records));
        }

        private static Task FriendUnread(Call c, Account me)
        {
            return c.Ok(c.Store.Shares.Where(x => x.user_id == me.id && x.read_at == null).GroupBy(x => x.sender_id)
                .Select(g => new { sender_id = g.Key, unread_count = g.Count() }).ToList());
        }

        private static Task DistributorUnread(Call c, Account me)
        {
            return OwnOrganization(c, me, org =>
            {
                var rows = c.Store.Shares.Where(x => x.user_id == me.id && x.read_at == null)
                    .Select(x => c.Store.AccountById(x.sender_id))
                    .Where(a => a != null && a.account_type == "distributor" && a.distributor_id.HasValue)
                    .Where(a => c.Store.Distributors.Any(d => d.id == a.distributor_id.Value && d.organization_id == org))
                    .GroupBy(a => a.distributor_id.Value)
                    .Select(g => new { distributor_id = g.Key, unread_count = g.Count() }).ToList();
                return c.Ok(rows);
            });
        }

        private static Task Friends(Call c, Account me)
        {
            if (c.RouteInt("id") != me.id)
            {
                return c.Fail(403, 403, "This action is unauthorized.");
            }
            if (me.friends == null)
            {
                return c.Fail(400, 1, "好友功能未开放");
            }
            return c.Ok(c.Page(me.friends.Select(i => UserInfo(c.Store, c.Store.AccountById(i))).Where(u => u != null).ToList()));
        }

        // ---- Window templates ----

        private static List<WindowTemplate> WindowsOf(Store s, string type, int id)
        {
            return s.Windows.Where(w => w.owner_type == type && w.owner_id == id).OrderByDescending(w => w.id).ToList();
        }

        private static Task CreateWindows(Call c, Account me, List<Dictionary<string, string>> rows)
        {
            Dictionary<string, string[]> errors = new Dictionary<string, string[]>();
            if (rows.Count == 0)
            {
                // Every save posts the bulk request, with no rows when no new window was kept: nothing to add.
                return c.Ok(new List<WindowTemplate>());
            }
            for (int i = 0; i < rows.Count; i++)
            {
                string p = "resources." + i + ".";
                string v;
                int n;
                if (!rows[i].TryGetValue("name", out v) || string.IsNullOrWhiteSpace(v))
                {
                    errors[p + "name"] = new[] { "The name field is required." };
                }
                if (!rows[i].TryGetValue("content", out v) || string.IsNullOrWhiteSpace(v))
                {
                    errors[p + "content"] = new[] { "The content field is required." };
                }
                if (!rows[i].TryGetValue("vertexes_count", out v) || !int.TryParse(v, out n) || n < 0)
                {
                    errors[p + "vertexes_count"] = new[] { "The vertexes count must be an integer." };
                }
            }
            if (errors.Count > 0)
            {
                return c.Invalid(errors);
            }
            Tuple<string, int> owner = OwnerOf(me);
            string now = c.Store.Now();
            List<WindowTemplate> made = rows.Select(row => new WindowTemplate
            {
                id = c.Store.NewId(),
                name = row["name"],
                content = row["content"],
                vertexes_count = int.Parse(row["vertexes_count"]),
                owner_type = owner.Item1,
                owner_id = owner.Item2,
                created_at = now,
                updated_at = now,
            }).ToList();
            c.Store.Windows.AddRange(made);
            return c.Ok(made);
        }

        private static Task DeleteWindow(Call c, Account me)
        {
            int id = c.RouteInt("id");
            WindowTemplate w = c.Store.Windows.FirstOrDefault(x => x.id == id);
            if (w == null)
            {
                return c.NotFound();
            }
            Tuple<string, int> owner = OwnerOf(me);
            if (w.owner_type != owner.Item1 || w.owner_id != owner.Item2)
            {
                return c.Fail(403, 403, "This action is unauthorized.");
            }
            c.Store.Windows.Remove(w);
            return c.Ok(null, "deleted");
        }

        // ---- Customers ----

        private static object CustomerInfo(Store s, Customer x)
        {
            Province p = s.Provinces.FirstOrDefault(v => v.id == x.province_id);
            City city = p?.cities?.FirstOrDefault(v => v.id == x.city_id);
            return new
            {
                x.id,
                x.distributor_id,
                x.name,
                x.tel,
                x.province_id,
                x.city_id,
                x.address,
                x.created_at,
                x.updated_at,
                province = p == null ? null : new { p.id, p.name },
                city,
            };
        }

        /// <summary>Validates the customer form: name and tel required, the province and its city known.</summary>
        private static Dictionary<string, string[]> CustomerErrors(Call c, bool partial)
        {
            Dictionary<string, string[]> errors = new Dictionary<string, string[]>();
            foreach (string f in new[] { "name", "tel" })
            {
                if ((!partial || c.HasField(f)) && string.IsNullOrWhiteSpace(c.Field(f)))
                {
                    errors[f] = new[] { "The " + f + " field is required." };
                }
            }
            int pid, cid;
            bool hasP = c.HasField("province_id"), hasC = c.HasField("city_id");
            if (hasP || hasC || !partial)
            {
                Province p = int.TryParse(c.Field("province_id"), out pid) ? c.Store.Provinces.FirstOrDefault(v => v.id == pid) : null;
                if (p == null)
                {
                    errors["province_id"] = new[] { "The selected province id is invalid." };
                }
                else if (!int.TryParse(c.Field("city_id"), out cid) || p.cities == null || !p.cities.Any(v => v.id == cid))
                {
                    errors["city_id"] = new[] { "The selected city id is invalid." };
                }
            }
            return errors;
        }

        private static Task CreateCustomer(Call c, Account me)
        {
            return Owned(c, me, "distributor", (t, id) =>
            {
                if (me.account_type != "distributor" || me.distributor_id != id)
                {
                    return c.Fail(403, 403, "This action is unauthorized.");
                }
                Dictionary<string, string[]> errors = CustomerErrors(c, false);
                if (errors.Count > 0)
                {
                    return c.Invalid(errors);
                }
                string now = c.Store.Now();
                Customer x = new Customer
                {
                    id = c.Store.NewId(),
                    distributor_id = id,
                    name = c.Field("name").Trim(),
                    tel = c.Field("tel").Trim(),
                    province_id = int.Parse(c.Field("province_id")),
                    city_id = int.Parse(c.Field("city_id")),
                    address = c.Field("address") ?? "",
                    created_at = now,
                    updated_at = now,
                };
                c.Store.Customers.Add(x);
                return c.Ok(CustomerInfo(c.Store, x));
            });
        }

        private static Customer OwnCustomer(Call c, Account me, out Task answer)
        {
            answer = null;
            int id = c.RouteInt("id");
            Customer x = c.Store.Customers.FirstOrDefault(v => v.id == id);
            if (x == null)
            {
                answer = c.NotFound();
                return null;
            }
            if (me.account_type != "distributor" || me.distributor_id != x.distributor_id)
            {
                answer = c.Fail(403, 403, "This action is unauthorized.");
                return null;
            }
            return x;
        }

        private static Task UpdateCustomer(Call c, Account me)
        {
            Task answer;
            Customer x = OwnCustomer(c, me, out answer);
            if (x == null)
            {
                return answer;
            }
            Dictionary<string, string[]> errors = CustomerErrors(c, true);
            if (errors.Count > 0)
            {
                return c.Invalid(errors);
            }
            x.name = c.HasField("name") ? c.Field("name").Trim() : x.name;
            x.tel = c.HasField("tel") ? c.Field("tel").Trim() : x.tel;
            x.address = c.HasField("address") ? c.Field("address") : x.address;
            x.province_id = c.HasField("province_id") ? int.Parse(c.Field("province_id")) : x.province_id;
            x.city_id = c.HasField("city_id") ? int.Parse(c.Field("city_id")) : x.city_id;
            x.updated_at = c.Store.Now();
            return c.Ok(CustomerInfo(c.Store, x));
        }

        private static Task DeleteCustomer(Call c, Account me)
        {
            Task answer;
            Customer x = OwnCustomer(c, me, out answer);
            if (x == null)
            {
                return answer;
            }
            c.Store.Customers.Remove(x);
            foreach (House h in c.Store.Houses.Where(h => h.customer_id == x.id))
            {
                h.customer_id = null;
            }
            return c.Ok(null, "deleted");
        }
    }
}
