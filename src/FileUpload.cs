/*
 * Each upload runs as a thread-pool task that checks the file, calls OssApi.UploadFile and queues
 * a callback. Update drains that queue on the main thread, so callbacks run only while this
 * component updates. _lock guards the queue shared by the tasks and Update. UploadExportObj starts
 * one upload per file and counts completions so that it calls its own callback once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Assets.Scripts.Comm;
using UnityEngine;

/// <summary>
/// 上传文件到 OSS。上传在后台线程进行，回调在主线程（Update）执行。
/// </summary>
public class FileUpload : SingletonBehaviour<FileUpload>
{
    /// <summary>
    /// 阳光房记录文件（json、jpg、cc 文件）在 OSS 上的目录
    /// </summary>
    public const string RecordsFolder = "SunHouse/Records/";

    /// <summary>
    /// 分享模型（obj、mtl）在 OSS 上的目录，每次保存一个子目录
    /// </summary>
    public const string ExportFolder = "SunHouse/Export/";

    /// <summary>
    /// 一个文件的上传结果。ErrorCode 为空表示成功。
    /// </summary>
    public class UploadInfo
    {
        public string LocalPath;
        public string RemoteUrl;
        public string ErrorCode = string.Empty;

        public bool Success
        {
            get { return string.IsNullOrEmpty(ErrorCode); }
        }
    }

    private readonly object _lock = new object();
    private readonly Queue<Action> _callbacks = new Queue<Action>();

    /// <summary>
    /// 上传到 SunHouse/Records/文件名
    /// </summary>
    public void UploadSunHouseFile(string path, Action<UploadInfo> callback)
    {
        Upload(path, RecordsFolder + Path.GetFileName(path), callback);
    }

    /// <summary>
    /// 上传导出的模型文件到 SunHouse/Export/folder/，全部结束后回调该目录的地址（分享链接）。
    /// 上传失败的文件只记日志，地址照样返回。
    /// </summary>
    public void UploadExportObj(List<string> names, string folder, Action<string> callback)
    {
        string key = ExportFolder + folder + "/";
        if (names == null || names.Count == 0)
        {
            Debug.LogError("没有要上传的导出文件");
            if (callback != null)
            {
                callback(string.Empty);
            }
            return;
        }
        int count = 0;
        string baseUrl = string.Empty;
        foreach (var name in names)
        {
            Upload(name, key + Path.GetFileName(name), info =>
            {
                // count is touched only inside callbacks, which all run on the main thread from
                // Update, so it needs no lock.
                count++;
                if (info.Success)
                {
                    // The text up to and including the last '/' is the folder;
                    // SunHouse/Export/f1/a.obj gives SunHouse/Export/f1/. If every upload fails,
                    // baseUrl stays empty.
                    baseUrl = info.RemoteUrl.Substring(0, info.RemoteUrl.LastIndexOf('/') + 1);
                }
                else
                {
                    Debug.LogError("导出文件上传失败 " + info.LocalPath + " " + info.ErrorCode);
                }
                // This fires once every file has reported, in whatever order they finish.
                if (count == names.Count && callback != null)
                {
                    callback(baseUrl);
                }
            });
        }
    }

    private void Upload(string path, string key, Action<UploadInfo> callback)
    {
        Task.Run(() =>
        {
            var info = new UploadInfo { LocalPath = path };
            if (!File.Exists(path))
            {
                info.ErrorCode = "FileNotFound";
                // On failure RemoteUrl holds the local path instead of a URL.
                info.RemoteUrl = path;
            }
            else
            {
                string exception;
                string errorCode;
                string url = OssApi.GetInstance().UploadFile(path, key, out exception, out errorCode);
                info.ErrorCode = errorCode;
                info.RemoteUrl = info.Success ? url : path;
            }
            lock (_lock)
            {
                _callbacks.Enqueue(() =>
                {
                    if (callback != null)
                    {
                        callback(info);
                    }
                });
            }
        });
    }

    private void Update()
    {
        while (true)
        {
            Action action;
            lock (_lock)
            {
                // The lock is held only to dequeue, so a callback that starts another upload never
                // runs while the queue is locked.
                if (_callbacks.Count == 0)
                {
                    return;
                }
                action = _callbacks.Dequeue();
            }
            // Callbacks queued while this loop runs are executed in the same frame.
            action();
        }
    }
}
