/*
 * Downloads an installer package on a worker thread and delivers progress on the main thread.
 * DownloadApkAsync starts Download through Task.Run. Download streams the body to disk in 64 KB
 * chunks, optionally checks the MD5, and calls Report after each chunk and once at the end. Report
 * only queues a closure under _lock; Update drains that queue each frame and invokes
 * progressCallback, so subscribers run on the main thread in the order the reports were made. The
 * component must be active and enabled for queued reports to be delivered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace Assets.House.Scripts.Net.Message
{
    /// <summary>
    /// 下载新版本安装包。下载在后台进行，进度在 Update 里（主线程）经 progressCallback 报告：
    /// 已下载字节、总字节、速度(字节/秒)、状态。
    /// </summary>
    public class CCVersionUpdater : MonoBehaviour
    {
        public delegate void ProgressCallback(long curr, long length, float rate, DownloadState state);

        public event ProgressCallback progressCallback;

        /// <summary>
        /// _lock guards _pending, which the worker thread fills and Update empties.
        /// </summary>
        private readonly object _lock = new object();
        private readonly Queue<Action> _pending = new Queue<Action>();

        /// <summary>
        /// url 下载到 savePath/fileName。md5 不为空时，下载完校验文件的 MD5，不一致报 ERROR。
        /// </summary>
        public void DownloadApkAsync(string url, string md5, string savePath, string fileName)
        {
            string filePath = Path.Combine(savePath, fileName);
            // The task is not awaited; Download catches its own exceptions and ends with a single
            // ERROR or FINISHED report.
            Task.Run(() => Download(url, md5, savePath, filePath));
        }

        private async Task Download(string url, string md5, string savePath, string filePath)
        {
            long curr = 0;
            long length = 0;
            DateTime start = DateTime.Now;
            try
            {
                Directory.CreateDirectory(savePath);
                // ResponseHeadersRead returns once the headers arrive, so the body is read as a
                // stream instead of being buffered whole.
                using (var client = new HttpClient())
                using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    // A non-success status throws here, and the catch reports ERROR.
                    response.EnsureSuccessStatusCode();
                    // Without a Content-Length header, length is 0; the reports use
                    // Math.Max(length, curr) so the total never falls below the bytes read, for
                    // example 0 and 65536 give 65536.
                    length = response.Content.Headers.ContentLength ?? 0;
                    using (var input = await response.Content.ReadAsStreamAsync())
                    using (var output = File.Create(filePath))
                    {
                        byte[] buffer = new byte[64 * 1024];
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            curr += read;
                            // There is one report per chunk read, so a 1 MB file gives at least 16
                            // DOWNLOADING reports, each queued for a later Update.
                            Report(curr, Math.Max(length, curr), Rate(curr, start), DownloadState.DOWNLOADING);
                        }
                    }
                }
                // The check runs after the file stream is disposed, so the whole file is on disk;
                // the comparison ignores case, matching FileMd5's upper-case hex.
                if (!string.IsNullOrEmpty(md5) && !string.Equals(FileMd5(filePath), md5, StringComparison.OrdinalIgnoreCase))
                {
                    Debug.LogError("安装包校验失败 " + filePath);
                    Report(curr, Math.Max(length, curr), Rate(curr, start), DownloadState.ERROR);
                    // On a mismatch the file stays on disk and ERROR is the final report.
                    return;
                }
                Report(curr, Math.Max(length, curr), Rate(curr, start), DownloadState.FINISHED);
            }
            catch (Exception e)
            {
                // curr and length keep the values reached before the failure, so the ERROR report
                // shows how far the download got.
                Debug.LogError("下载安装包出错 " + url + " " + e.Message);
                Report(curr, Math.Max(length, curr), Rate(curr, start), DownloadState.ERROR);
            }
        }

        private static float Rate(long curr, DateTime start)
        {
            // This is the average over the whole download, not the last chunk; for example,
            // 2,000,000 bytes after 4 s gives 500,000 bytes/s. Zero elapsed time gives 0 instead
            // of dividing by zero.
            double seconds = (DateTime.Now - start).TotalSeconds;
            return seconds > 0 ? (float)(curr / seconds) : 0f;
        }

        private static string FileMd5(string path)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                // BitConverter joins byte pairs with dashes; removing them leaves 32 upper-case
                // hex digits.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        private void Report(long curr, long length, float rate, DownloadState state)
        {
            // This runs on the worker thread; the arguments are captured in the closure, so each
            // report keeps its own numbers.
            lock (_lock)
            {
                _pending.Enqueue(() =>
                {
                    if (progressCallback != null)
                    {
                        // The event is read when the action runs on the main thread, so a
                        // subscriber added after a report was queued still receives it.
                        progressCallback(curr, length, rate, state);
                    }
                });
            }
        }

        private void Update()
        {
            while (true)
            {
                Action action;
                // The lock is held only while dequeuing; the callback runs outside it, so a slow
                // subscriber does not stop the worker from queuing.
                lock (_lock)
                {
                    if (_pending.Count == 0)
                    {
                        return;
                    }
                    action = _pending.Dequeue();
                }
                action();
            }
        }
    }
}
