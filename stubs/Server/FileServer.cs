// Stand-in for the file hosts (records, oss, cc-records, media, notice, storage, files, dxf-storage) and the Aliyun OSS upload target (they can't be had here).
using System;
using System.Threading.Tasks;

namespace SunHouse.Server
{
    /// <summary>
    /// The file hosts are names for one bucket: a file put through the OSS host under
    /// "SunHouse/Records/x.json" is read back from any of them at "/SunHouse/Records/x.json".
    /// The query (such as the image-resize x-oss-process) is ignored: the stored bytes are served.
    /// The OSS host takes the bucket's virtual-host form (bucket.oss-....aliyuncs.com): HEAD / tells
    /// whether the bucket exists, PUT / creates it, PUT /key stores an object, GET /key reads it.
    /// Requests are not signed, so keys are not checked (the client sends placeholders).
    /// </summary>
    public static class FileServer
    {
        public static Task Serve(Call c, string path)
        {
            if (c.Method != "GET" && c.Method != "HEAD")
            {
                return c.Fail(405, 405, "Method Not Allowed");
            }
            return Read(c, path);
        }

        private static Task Read(Call c, string path)
        {
            StoredFile f;
            lock (c.Store.Sync)
            {
                c.Store.Files.TryGetValue(Uri.UnescapeDataString(path), out f);
            }
            if (f == null)
            {
                return c.Text(404, "NoSuchKey: " + path);
            }
            c.Http.Response.StatusCode = 200;
            c.Http.Response.ContentType = f.ContentType;
            c.Http.Response.ContentLength = f.Data.Length;
            if (c.Method == "HEAD")
            {
                return Task.CompletedTask;
            }
            return c.Http.Response.Body.WriteAsync(f.Data, 0, f.Data.Length);
        }

        public static Task Oss(Call c, string host, string path)
        {
            int dot = host.IndexOf('.');
            string bucket = dot > 0 && host.Substring(dot + 1).StartsWith("oss-") ? host.Substring(0, dot) : null;
            if (bucket == null)
            {
                return c.Text(400, "InvalidBucketName: use the bucket's own host name");
            }
            bool root = path == "/" || path.Length == 0;
            lock (c.Store.Sync)
            {
                bool exists = c.Store.Buckets.Contains(bucket);
                if (root)
                {
                    if (c.Method == "PUT")
                    {
                        c.Store.Buckets.Add(bucket);
                        return c.Text(200, "");
                    }
                    if (c.Method == "HEAD" || c.Method == "GET")
                    {
                        return exists ? c.Text(200, "") : c.Text(404, "NoSuchBucket");
                    }
                    return c.Text(405, "MethodNotAllowed");
                }
                if (!exists)
                {
                    return c.Text(404, "NoSuchBucket");
                }
                if (c.Method == "PUT")
                {
                    string key = Uri.UnescapeDataString(path);
                    c.Store.Files[key] = new StoredFile { Data = c.Body, ContentType = Store.ContentTypeOf(key) };
                    c.Http.Response.Headers["ETag"] = "\"" + Convert.ToHexString(System.Security.Cryptography.MD5.HashData(c.Body)) + "\"";
                    return c.Text(200, "");
                }
            }
            if (c.Method == "GET" || c.Method == "HEAD")
            {
                return Read(c, path);
            }
            return c.Text(405, "MethodNotAllowed");
        }
    }
}
