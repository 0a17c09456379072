// Stand-in for the legacy ERP/CC order server (http://{ServerIP}:8089/{ServerName}) (it can't be had here); routes and shapes from the client's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace SunHouse.Server
{
    /// <summary>
    /// The order server answers on port 8089 under any server name (the path's first segment, as
    /// the registry would give it). Login reports the account's soft_days (the days left); every
    /// seeded account's days are spent, and an order for an agency whose accounts are all spent is
    /// refused. Posted orders are kept: each design becomes a child order with its status and its
    /// content, and the image a design carries is served back as its confirmation image.
    /// </summary>
    public static class OrderServer
    {
        public static Router Routes()
        {
            Router r = new Router();
            r.Map("GET", "/api/Users/AuthenticateUserForMobileCC", Authenticate);
            r.Map("GET", "/api/product/byagent/{agency}", Products);
            r.Map("POST", "/api/OrderFromForKS/PostPendingOrderbyKS", PostOrder);
            r.Map("GET", "/api/OrderFromForKS/GetOrderGroupImage", OrderImages);
            r.Map("GET", "/api/OrderFromForKS/GetOrderStatus", OrderStatus);
            r.Map("GET", "/api/consumer/script/{product}/money/by/{agency}", AgentPrice);
            r.Map("GET", "/OrderImages/{order}/{file}", Image);
            return r;
        }

        /// <summary>Strips the server name (the first path segment unless it is "api") and dispatches.</summary>
        public static async Task Serve(Call c, Router routes, string path)
        {
            string[] segs = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            string serverName = segs.Length > 0 && segs[0] != "api" && segs[0] != "OrderImages" ? segs[0] : "";
            string rest = "/" + string.Join("/", serverName.Length > 0 ? segs.Skip(1) : segs);
            c.Route["server"] = serverName;
            if (!await routes.Dispatch(c, rest))
            {
                await c.Json(404, new { Message = "No HTTP resource was found that matches the request URI.", StatusCode = 404 });
            }
        }

        private static int AgencyOf(ErpUser u)
        {
            int id;
            return string.IsNullOrEmpty(u.customer_id) ? u.id : int.TryParse(u.customer_id, out id) ? id : 0;
        }

        private static Task Authenticate(Call c)
        {
            string name = c.Query("name") ?? "";
            string password = c.Query("password") ?? "";
            lock (c.Store.Sync)
            {
                ErpUser u = c.Store.ErpUsers.FirstOrDefault(x => x.name == name);
                if (u == null || u.password != password)
                {
                    return c.Json(401, new { Message = "用户名或密码错误", StatusCode = 401 });
                }
                return c.Json(200, new
                {
                    Company = u.company ?? new JsonObject(),
                    User = new
                    {
                        Agency = u.agency,
                        u.id,
                        username = u.name,
                        u.role,
                        user_type = "agency",
                        expire = u.expire,
                        cmCode = c.Query("cmcode"),
                        u.customer_id,
                        u.ucenter_id,
                        login_time = c.Store.Now(),
                    },
                    Agency = u.agency,
                    PrivilegeActionList = u.privileges ?? new List<JsonObject>(),
                    u.role,
                    u.id,
                    u.name,
                    Parameters = u.parameters ?? new JsonObject(),
                    soft_days = c.Store.SoftDays(u),
                });
            }
        }

        private static Task Products(Call c)
        {
            int agency;
            int.TryParse(c.Route["agency"], out agency);
            lock (c.Store.Sync)
            {
                ErpCatalogue cat = c.Store.ErpProducts.FirstOrDefault(x => x.agency_id == agency);
                return c.Json(200, new { ProductInfoList = cat == null ? new List<JsonObject>() : cat.products });
            }
        }

        private static Task Rtn(Call c, string info, List<KeyValuePair<string, string>> orders, List<KeyValuePair<string, string>> mains)
        {
            return c.Json(200, new
            {
                rtnCode = info == "success" ? "0" : "1",
                rtnInfo = info,
                custorderGuid = (orders ?? new List<KeyValuePair<string, string>>()).Select(p => new { key = p.Key, value = p.Value }).ToList(),
                custGuid = (mains ?? new List<KeyValuePair<string, string>>()).Select(p => new { key = p.Key, value = p.Value }).ToList(),
            });
        }

        private static string Str(JsonNode n, string name)
        {
            JsonNode v = n?[name];
            return v == null ? null : v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
        }

        /// <summary>A byte[] as JsonUtility writes it (an array of numbers) or as base64 text.</summary>
        private static byte[] Bytes(JsonNode n)
        {
            if (n is JsonArray a)
            {
                return a.Select(x => (byte)x.GetValue<int>()).ToArray();
            }
            if (n != null && n.GetValueKind() == JsonValueKind.String)
            {
                try
                {
                    return Convert.FromBase64String(n.GetValue<string>());
                }
                catch (FormatException)
                {
                }
            }
            return null;
        }

        private static Task PostOrder(Call c)
        {
            JsonNode body;
            try
            {
                body = JsonNode.Parse(Encoding.UTF8.GetString(c.Body));
            }
            catch (JsonException)
            {
                return Rtn(c, "fail: the body is not JSON", null, null);
            }
            JsonNode data = body?["CustomerOrderData"];
            JsonArray designs = body?["CustomerDesignList"] as JsonArray;
            string guid = Str(data, "guid");
            int agency;
            if (data == null || string.IsNullOrEmpty(guid) || !int.TryParse(Str(data, "agency_id"), out agency))
            {
                return Rtn(c, "fail: CustomerOrderData needs a guid and an agency_id", null, null);
            }
            if (designs == null || designs.Count == 0 || designs.Any(d => string.IsNullOrEmpty(Str(d, "guid"))))
            {
                return Rtn(c, "fail: every design needs a guid", null, null);
            }
            lock (c.Store.Sync)
            {
                if (!c.Store.ErpUsers.Any(u => AgencyOf(u) == agency && c.Store.SoftDays(u) > 0))
                {
                    return Rtn(c, "fail: 当前账户已过期", null, null);
                }
                ErpOrder order = c.Store.ErpOrders.FirstOrDefault(o => o.guid == guid);
                if (order == null)
                {
                    order = new ErpOrder { id = c.Store.NewId().ToString(), guid = guid, created_at = c.Store.Now() };
                    c.Store.ErpOrders.Add(order);
                }
                order.agency_id = agency;
                order.customer_name = Str(data, "customer_name");
                order.customer_phone = Str(data, "customer_phone");
                order.customer_addr = Str(data, "customer_addr");
                order.handler = Str(data, "handler");
                List<KeyValuePair<string, string>> children = new List<KeyValuePair<string, string>>();
                foreach (JsonNode d in designs)
                {
                    string dg = Str(d, "guid");
                    ErpDesign design = order.designs.FirstOrDefault(x => x.guid == dg);
                    if (design == null)
                    {
                        design = new ErpDesign { guid = dg, child_id = order.id + "-" + (order.designs.Count + 1), status = "待审核" };
                        order.designs.Add(design);
                    }
                    int count;
                    design.name = Str(d, "name");
                    design.count = int.TryParse(Str(d, "count"), out count) ? count : 1;
                    design.content = Str(d, "JsonContent");
                    design.image = Bytes(d["ContentImage"]) ?? design.image;
                    children.Add(new KeyValuePair<string, string>(design.guid, design.child_id));
                }
                return Rtn(c, "success", children, new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(order.guid, order.id) });
            }
        }

        private static ErpOrder OrderOf(Call c)
        {
            string id = c.Query("ids");
            return c.Store.ErpOrders.FirstOrDefault(o => o.id == id);
        }

        private static Task OrderImages(Call c)
        {
            lock (c.Store.Sync)
            {
                ErpOrder o = OrderOf(c);
                if (o == null)
                {
                    return Rtn(c, "fail: no such order", null, null);
                }
                string prefix = c.BaseUrl() + (c.Route["server"].Length > 0 ? "/" + c.Route["server"] : "") + "/OrderImages/" + o.id + "/";
                List<KeyValuePair<string, string>> images = o.designs.Where(d => d.image != null && d.image.Length > 0)
                    .Select(d => new KeyValuePair<string, string>(d.guid, prefix + d.guid + ".png")).ToList();
                return images.Count == 0 ? Rtn(c, "fail: no confirmation image yet", null, null) : Rtn(c, "success", images, null);
            }
        }

        private static Task OrderStatus(Call c)
        {
            lock (c.Store.Sync)
            {
                ErpOrder o = OrderOf(c);
                if (o == null)
                {
                    return Rtn(c, "fail: no such order", null, null);
                }
                return Rtn(c, "success", o.designs.Select(d => new KeyValuePair<string, string>(d.child_id, d.status)).ToList(), null);
            }
        }

        private static Task AgentPrice(Call c)
        {
            int product, agency;
            int.TryParse(c.Route["product"], out product);
            int.TryParse(c.Route["agency"], out agency);
            lock (c.Store.Sync)
            {
                JsonObject p = c.Store.ErpProducts.Where(x => x.agency_id == agency).SelectMany(x => x.products)
                    .FirstOrDefault(x => (int?)x["Id"] == product);
                if (p == null)
                {
                    return c.Json(200, new { code = "1", message = "没有该产品", data = new List<JsonNode>() });
                }
                List<JsonNode> rows = (p["ScriptMoneyEndusers"] as JsonArray ?? new JsonArray())
                    .Where(x => (int?)x["customer_id"] == agency).ToList();
                return c.Json(200, new { code = "0", message = "", data = rows });
            }
        }

        private static Task Image(Call c)
        {
            lock (c.Store.Sync)
            {
                string id = c.Route["order"];
                string guid = c.Route["file"].EndsWith(".png") ? c.Route["file"].Substring(0, c.Route["file"].Length - 4) : c.Route["file"];
                ErpDesign d = c.Store.ErpOrders.Where(o => o.id == id).SelectMany(o => o.designs).FirstOrDefault(x => x.guid == guid);
                if (d == null || d.image == null)
                {
                    return c.Text(404, "Not Found");
                }
                c.Http.Response.ContentType = "image/png";
                return c.Http.Response.Body.WriteAsync(d.image, 0, d.image.Length);
            }
        }
    }
}
