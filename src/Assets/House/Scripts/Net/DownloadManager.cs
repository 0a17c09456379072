/*
 * Downloads files with BestHTTP and writes them to disk, reporting through optional callbacks.
 * Download sends one request whose completion handler checks the response, creates the target
 * folder, writes the bytes, and then calls onProgress(1) and onComplete; its finally block runs
 * onFinally on every path through the handler. DownloadAll chains these downloads. DownloadNext
 * starts the file at index, and that download's onFinally reports progress and starts index + 1.
 * The files therefore go one at a time, in order, and onComplete fires once after the last.
 */
using System;
using System.IO;
using BestHTTP;
using UnityEngine;

namespace Assets.House.Scripts.Net
{
    /// <summary>
    /// 下载文件到本地路径。回调都在主线程上执行（经 BestHTTP 的回调）。
    /// onError(消息, 异常) 在请求失败或写文件失败时调用；onComplete(保存路径) 在文件写好后调用。
    /// </summary>
    public static class DownloadManager
    {
        /// <summary>
        /// onProgress 收到 0..1；onFinally 不论成败最后调用。
        /// </summary>
        public static void Download(string url, string savePath, Action<float> onProgress = null,
            Action<string, Exception> onError = null, Action<string> onComplete = null, Action onFinally = null)
        {
            // The handler runs once when the request ends; a null res is treated as a failure that
            // has no status code.
            HTTPRequest request = new HTTPRequest(new Uri(url), (req, res) =>
            {
                try
                {
                    if (res == null || !res.IsSuccess)
                    {
                        // The message includes the status code only when a response exists; a null
                        // response gives just the prefix and the url.
                        string msg = res == null ? "下载失败 " + url : "下载失败 " + res.StatusCode + " " + url;
                        Debug.LogError(msg);
                        if (onError != null)
                        {
                            onError(msg, null);
                        }
                        // Returning here still runs the finally block, so onFinally fires after
                        // onError.
                        return;
                    }

                    try
                    {
                        string dir = Path.GetDirectoryName(savePath);
                        // An empty directory part means a bare file name, which is written
                        // relative to the working directory; only a missing folder is created.
                        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                        // WriteAllBytes overwrites any file already at savePath.
                        File.WriteAllBytes(savePath, res.Data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("保存下载文件出错 " + savePath + " " + e.Message);
                        if (onError != null)
                        {
                            onError(e.Message, e);
                        }
                        return;
                    }

                    // Progress is reported only once, as 1 after the write; no intermediate
                    // fractions are sent here.
                    if (onProgress != null)
                    {
                        onProgress(1f);
                    }
                    if (onComplete != null)
                    {
                        onComplete(savePath);
                    }
                }
                finally
                {
                    if (onFinally != null)
                    {
                        onFinally();
                    }
                }
            });
            request.Send();
        }

        /// <summary>
        /// 依次下载 urls[i] 到 paths[i]。onProgress(已完成数, 总数)；全部结束后 onComplete(成功的路径, 失败的地址)，
        /// 每个失败的文件另调 onError。
        /// </summary>
        public static void DownloadAll(string[] urls, string[] paths, Action<int, int> onProgress = null,
            Action<string[], string[]> onComplete = null, Action<string, Exception> onError = null)
        {
            // Mismatched lengths throw before any request starts.
            if (urls.Length != paths.Length)
            {
                throw new ArgumentException("urls 和 paths 数量不一致");
            }
            // done and failed are shared by every step of the chain and are turned into arrays
            // only when the chain ends.
            var done = new System.Collections.Generic.List<string>();
            var failed = new System.Collections.Generic.List<string>();
            DownloadNext(urls, paths, 0, done, failed, onProgress, onComplete, onError);
        }

        private static void DownloadNext(string[] urls, string[] paths, int index,
            System.Collections.Generic.List<string> done, System.Collections.Generic.List<string> failed,
            Action<int, int> onProgress, Action<string[], string[]> onComplete, Action<string, Exception> onError)
        {
            // Past the last index the chain stops; with empty arrays, onComplete receives two
            // empty arrays at once and no progress call is made.
            if (index >= urls.Length)
            {
                if (onComplete != null)
                {
                    onComplete(done.ToArray(), failed.ToArray());
                }
                return;
            }
            // No per-file progress is passed, because DownloadAll reports finished counts instead.
            Download(urls[index], paths[index], null, (msg, e) =>
            {
                // index is captured per call, so each failure records its own url.
                failed.Add(urls[index]);
                if (onError != null)
                {
                    onError(msg, e);
                }
            }, path =>
            {
                done.Add(path);
            }, () =>
            {
                // This runs after success or failure, so the count covers both; for example, three
                // files report (1,3), (2,3), (3,3), and then onComplete fires.
                if (onProgress != null)
                {
                    onProgress(index + 1, urls.Length);
                }
                // The next download starts inside the previous request's callback, so only one
                // request is in flight at a time.
                DownloadNext(urls, paths, index + 1, done, failed, onProgress, onComplete, onError);
            });
        }
    }
}
