// Stand-in backend's plumbing (the backend can't be had here): a small router, request fields, JSON answers and paging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace SunHouse.Server
{
    /// <summary>One request as a route handler sees it.</summary>
    public class Call
    {
        public HttpContext Http;
        public Store Store;
        public Dictionary<string, string> Route = new Dictionary<string, string>();
        /// <summary>Form fields (urlencoded or multipart) or the top-level members of a JSON object body.</summary>
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public byte[] Body = new byte[0];

        /// <summary>The request's method; a POST carrying a _method field (Laravel's method spoofing) counts as that method.</summary>
        public string Method { get { return Http.Request.Method == "POST" && Field("_method") != null ? Field("_method").ToUpperInvariant() : Http.Request.Method.ToUpperInvariant(); } }

        public int RouteInt(string name)
        {
            int v;
            return int.TryParse(Route[name], out v) ? v : -1;
        }

        public string Query(string name)
        {
            return Http.Request.Query.ContainsKey(name) ? Http.Request.Query[name].ToString() : null;
        }

        public string Field(string name)
        {
            string v;
            return Fields.TryGetValue(name, out v) ? v : null;
        }

        public bool HasField(string name)
        {
            return Fields.ContainsKey(name);
        }

        /// <summary>The bearer token of the Authorization header, or null.</summary>
        public string Bearer()
        {
            string h = Http.Request.Headers["Authorization"].ToString();
            if (h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                string t = h.Substring(7).Trim();
                return t.Length == 0 ? null : t;
            }
            return null;
        }

        /// <summary>This host's base address as the client named it (scheme and Host header).</summary>
        public string BaseUrl()
        {
            return Http.Request.Scheme + "://" + Http.Request.Host.Value;
        }

        public Task Json(int status, object body)
        {
            Http.Response.StatusCode = status;
            Http.Response.ContentType = "application/json; charset=utf-8";
            return Http.Response.WriteAsync(JsonSerializer.Serialize(body, Web.JsonOptions), Encoding.UTF8);
        }

        /// <summary>The envelope the API host answers with: {code, message, data}.</summary>
        public Task Ok(object data, string message = "")
        {
            return Json(200, new Envelope { code = 0, message = message, data = data });
        }

        public Task Fail(int status, int code, string message, object data = null)
        {
            return Json(status, new Envelope { code = code, message = message, data = data });
        }

        /// <summary>A validation failure in the Laravel form the client expects (HTTP 422).</summary>
        public Task Invalid(Dictionary<string, string[]> errors)
        {
            return Json(422, new { message = "The given data was invalid.", errors = errors });
        }

        public Task Text(int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            Http.Response.StatusCode = status;
            Http.Response.ContentType = contentType;
            return Http.Response.WriteAsync(text, Encoding.UTF8);
        }

        public Task NotFound()
        {
            return Fail(404, 404, "Not Found");
        }

        /// <summary>
        /// One page (of 15, Laravel's default) of a list, with the page links the client follows
        /// (next_page_url while to &lt; total). The page number is the query's page, 1 by default.
        /// An empty page has from and to 0 (the client's classes hold them as int).
        /// </summary>
        public Paged<T> Page<T>(IList<T> all, int perPage = 15)
        {
            int page;
            if (!int.TryParse(Query("page"), out page) || page < 1)
            {
                page = 1;
            }
            int total = all.Count;
            int last = Math.Max(1, (total + perPage - 1) / perPage);
            List<T> items = all.Skip((page - 1) * perPage).Take(perPage).ToList();
            string path = BaseUrl() + Http.Request.Path.Value;
            // Laravel's paginator gives null for from and to on an empty page, but this stub gives
            // 0 for both.
            Paged<T> p = new Paged<T>
            {
                current_page = page,
                data = items,
                first_page_url = PageUrl(path, 1),
                from = items.Count == 0 ? 0 : (page - 1) * perPage + 1,
                last_page = last,
                last_page_url = PageUrl(path, last),
                next_page_url = page < last ? PageUrl(path, page + 1) : null,
                path = path,
                per_page = perPage,
                prev_page_url = page > 1 ? PageUrl(path, page - 1) : null,
                to = items.Count == 0 ? 0 : (page - 1) * perPage + items.Count,
                total = total,
            };
            return p;
        }

        private string PageUrl(string path, int page)
        {
            Dictionary<string, string> q = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in Http.Request.Query)
            {
                if (kv.Key != "page")
                {
                    q[kv.Key] = kv.Value.ToString();
                }
            }
            q["page"] = page.ToString();
            return QueryHelpers.AddQueryString(path, q);
        }
    }

    public class Envelope
    {
        public int code { get; set; }
        public string message { get; set; }
        public object data { get; set; }
    }

    public class Paged<T>
    {
        public int current_page { get; set; }
        public List<T> data { get; set; }
        public string first_page_url { get; set; }
        public int from { get; set; }
        public int last_page { get; set; }
        public string last_page_url { get; set; }
        public string next_page_url { get; set; }
        public string path { get; set; }
        public int per_page { get; set; }
        public string prev_page_url { get; set; }
        public int to { get; set; }
        public int total { get; set; }
    }

    /// <summary>Routes "METHOD /path/{param}" patterns to handlers, first match wins.</summary>
    public class Router
    {
        private readonly List<Tuple<string, string[], Func<Call, Task>>> routes = new List<Tuple<string, string[], Func<Call, Task>>>();

        public Router Map(string method, string pattern, Func<Call, Task> handler)
        {
            routes.Add(Tuple.Create(method.ToUpperInvariant(), Split(pattern), handler));
            return this;
        }

        /// <summary>Runs the matching handler; false when no route matches the path.</summary>
        public async Task<bool> Dispatch(Call call, string path)
        {
            string[] segs = Split(path);
            bool pathMatched = false;
            foreach (Tuple<string, string[], Func<Call, Task>> r in routes)
            {
                Dictionary<string, string> values = Match(r.Item2, segs);
                if (values == null)
                {
                    continue;
                }
                pathMatched = true;
                if (r.Item1 != call.Method && !(r.Item1 == "GET" && call.Method == "HEAD"))
                {
                    continue;
                }
                foreach (KeyValuePair<string, string> kv in values)
                {
                    call.Route[kv.Key] = kv.Value;
                }
                await r.Item3(call);
                return true;
            }
            if (pathMatched)
            {
                await call.Fail(405, 405, "Method Not Allowed");
                return true;
            }
            return false;
        }

        private static string[] Split(string path)
        {
            return (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
        }

        private static Dictionary<string, string> Match(string[] pattern, string[] segs)
        {
            if (pattern.Length != segs.Length)
            {
                return null;
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            for (int i = 0; i < pattern.Length; i++)
            {
                string p = pattern[i];
                if (p.StartsWith("{") && p.EndsWith("}"))
                {
                    values[p.Substring(1, p.Length - 2)] = Uri.UnescapeDataString(segs[i]);
                }
                else if (!string.Equals(p, segs[i], StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }
            return values;
        }
    }

    public static class Web
    {
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>Reads the body and its fields: urlencoded and multipart forms, or a JSON object.</summary>
        public static async Task Read(Call call)
        {
            HttpRequest req = call.Http.Request;
            using (MemoryStream ms = new MemoryStream())
            {
                await req.Body.CopyToAsync(ms);
                call.Body = ms.ToArray();
            }
            if (call.Body.Length == 0)
            {
                return;
            }
            string type = req.ContentType ?? "";
            if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                req.Body = new MemoryStream(call.Body);
                IFormCollection form = await req.ReadFormAsync();
                foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in form)
                {
                    call.Fields[kv.Key] = kv.Value.ToString();
                }
                return;
            }
            string text = Encoding.UTF8.GetString(call.Body);
            string trimmed = text.TrimStart();
            if (trimmed.StartsWith("{"))
            {
                try
                {
                    JsonObject obj = JsonNode.Parse(trimmed) as JsonObject;
                    if (obj != null)
                    {
                        foreach (KeyValuePair<string, JsonNode> kv in obj)
                        {
                            call.Fields[kv.Key] = kv.Value == null ? null
                                : kv.Value.GetValueKind() == JsonValueKind.String ? kv.Value.GetValue<string>() : kv.Value.ToJsonString();
                        }
                    }
                    return;
                }
                catch (JsonException)
                {
                }
            }
            // The client sends its fields urlencoded, whatever Content-Type header it set.
            foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in QueryHelpers.ParseQuery(text))
            {
                call.Fields[kv.Key] = kv.Value.ToString();
            }
        }

        /// <summary>Collects "prefix[i][key]" fields into rows in index order.</summary>
        public static List<Dictionary<string, string>> Rows(Dictionary<string, string> fields, string prefix)
        {
            SortedDictionary<int, Dictionary<string, string>> rows = new SortedDictionary<int, Dictionary<string, string>>();
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("^" + System.Text.RegularExpressions.Regex.Escape(prefix) + @"\[(\d+)\]\[([^\]]+)\]$");
            foreach (KeyValuePair<string, string> kv in fields)
            {
                System.Text.RegularExpressions.Match m = re.Match(kv.Key);
                if (!m.Success)
                {
                    continue;
                }
                int i = int.Parse(m.Groups[1].Value);
                if (!rows.ContainsKey(i))
                {
                    rows[i] = new Dictionary<string, string>();
                }
                rows[i][m.Groups[2].Value] = kv.Value;
            }
            return rows.Values.ToList();
        }
    }
}
