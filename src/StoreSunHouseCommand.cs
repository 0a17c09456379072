/*
 * Saves the current sun house locally and on the server through a chain of asynchronous steps.
 * Execute rejects houses with no height span and makes sure a report picture exists. It then
 * exports OBJ files and uploads them to a new folder, and the upload callback runs Save. Save
 * writes JSON and a screenshot, creates or updates the local record, collects the files and report
 * pages, then starts UploadFiles and, separately, UploadWindowResources. When every file callback
 * has returned, OnUploadAll either retries or posts the record, and that reply triggers the
 * quotation request and the return home.
 */
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.App.Module.Tips;
using Assets.Scripts.App.Scene;
using Assets.Scripts.Extensions;
using Assets.Scripts.Utils;
using BestHTTP;
using FairyGUI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class StoreSunHouseCommand : BaseCommand
{

    [Inject]
    public SunHouseEvent SunHouseEvent;

    /// <summary>
    /// Retry counters kept on the command instance: each is incremented per failure and must exceed
    /// 2 before the network dialog appears, so two failures retry and the third gives up.
    /// </summary>
    private int _retryTimes = 0;
    private int _uploadWindowResourceRetryTime = 0;

    public override void Execute()
    {
        base.Execute();

        var house = SunHouseEvent.SunHouseBean;
        if (house == null)
        {
            return;
        }
        // The check reads the z span of the house bounds. A span below 0.00005 or an infinite one
        // means no 3D frame, so a message is shown and nothing is saved.
        var bounds = SunHouse.Bean.SunHouseBean.Cur().GetBounds();
        float zDis = Mathf.Abs(bounds.max.z - bounds.min.z);

        if (zDis < 0.000050f || float.IsInfinity(zDis) || zDis > float.MaxValue)
        {
            MsgView view = UIManager<MsgView>.ShowView();
            view.Show("2d 户型图 无法保存上传，请生成3d框架后上传！");
            return;

        }



        // An empty ReportPicPath means there is no report picture yet, so DesignScene renders one
        // now.
        string reportFileName = house.ReportPicPath;
        if (reportFileName.Equals(string.Empty))
        {
            reportFileName = DesignScene.instance.SaveReportPic();
        }



        //导出OBJ文件
        App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.ExportObj));

        // Each save uploads its exported OBJ files under a fresh GUID folder; the base URL passed
        // back becomes the record's share URL in Save.
        string uploadfolder = Guid.NewGuid().ToString();
        FileUpload.instance.UploadExportObj(App.Data.SunHouseData.CurSunHouse.ExportNames, uploadfolder, (string baseurl) =>
         {
             Save(house, reportFileName, baseurl);
         });

    }

    /// <summary>
    /// Runs after the OBJ upload. Local files share one fresh GUID name in the house temp folder:
    /// name.json holds the house data and name.jpg a capture of the main camera.
    /// </summary>
    private void Save(SunHouse.Bean.SunHouseBean house, string reportFileName, string baseurl)
    {
        //生成一个唯一图片
        string folder = PathManager.HouseTmpPath();
        string guid = Guid.NewGuid().ToString();
        string path = folder + guid;

        //保存为Json文件
        File.WriteAllText(path + ".json", house.Save());
        //保存为Jpg文件
        TextureUtil.CaptureCamera(new List<Camera>() { Camera.main }, RectExtension.FullScree(), path + ".jpg");

        bool isNew = false;
        var record = App.Data.RecordData.CurRecord;
        // With no current record a new one is created and added to the list, and isNew later picks
        // a create request over an update; EditTimes starts at 0, so the increment below makes it
        // 1.
        if (record == null)
        {
            isNew = true;
            record = new RecordBean()
            {
                CreateTime = TimeUtil.GetLongTime(),
                EditTimes = 0
            };
            App.Data.RecordData.Records.Add(record);
        }
        record.UpdateTime = TimeUtil.GetLongTime();
        record.EditTimes++;
        record.Path = path;
        record.Name = house.Name;
        record.CustomerId = house.CustomerId;
        record.ShareUrl = baseurl;
        // The record list is persisted before any upload begins.
        App.Data.RecordData.Save();

        // 上传文件
        HouseSave trans = new HouseSave();
        List<string> paths = new List<string>();
        // The upload list starts with the record's FilePath, its ImagePath and the report picture;
        // per-plane files are added only if they exist on disk.
        paths.Add(record.FilePath());
        paths.Add(record.ImagePath());
        paths.Add(reportFileName);

        // The report always has an overall page; each plane with a picture file adds a
        // window-drawing page whose image URL ends in that file's name.
        ReportInfo report = new ReportInfo();
        ReportPage page = new ReportPage()
        {
            Name = house.Name,
            ImageUrl = "http://oss.example/SunHouse/Records/" + Path.GetFileName(reportFileName),
            Model = "阳光房整体图",
            Description = "阳光房整体效果图"
        };
        report.Pages.Add(page);
        house.SunHousePlaneBeans.ForEach((SunHousePlaneBean plane) =>
        {
            var cCFilePath = plane.GetCCFilePathWithGuid();
            var modelCCFilePath = cCFilePath + "." + SunHouseHelper.CCModelFileSuffix;
            var animCCFilePath = cCFilePath + "." + SunHouseHelper.CCAnimFileSuffix;
            var pictureCCFilePath = cCFilePath + "." + SunHouseHelper.CCPictureSuffix;
            var cmdPhpFilePath = plane.GetCCCmdPathWithGuid();
            // A plane with an empty CC base path adds no files or pages.
            if (!string.IsNullOrEmpty(cCFilePath))
            {
                if (File.Exists(cmdPhpFilePath))
                {
                    paths.Add(cmdPhpFilePath);
                }
                if (File.Exists(modelCCFilePath))
                {
                    paths.Add(modelCCFilePath);
                }

                if (File.Exists(animCCFilePath))
                {
                    paths.Add(animCCFilePath);
                }
                if (File.Exists(pictureCCFilePath))
                {
                    paths.Add(pictureCCFilePath);
                    ReportPage page1 = new ReportPage()
                    {
                        Name = house.Name,
                        ImageUrl = "http://oss.example/SunHouse/Records/" + Path.GetFileName(pictureCCFilePath),
                        Model = "窗型图",
                        Description = "窗型图纸"
                    };
                    report.Pages.Add(page1);
                }
            }


        });

        trans.ReportInfo = report;
        UploadFiles(paths, isNew, trans, record);

        // Window resources are sent at once, without waiting for the file uploads.
        UploadWindowResources();
    }


    /// <summary>
    /// Error codes of the current upload round, one per callback; an empty string counts as
    /// success.
    /// </summary>
    List<string> ErrorCodeList = new List<string>();

    /// <summary>
    /// Uploads each path through FileUpload, scheduling the i-th one with ScheduleByFrameOnce and i
    /// as its first argument, and sorts the returned URLs into HouseSave.
    /// </summary>
    private void UploadFiles(List<string> paths, bool isNew, HouseSave houseSave, RecordBean record)
    {
        // Clearing the errors and CC URLs makes a retry rebuild them instead of adding to the
        // failed round.
        ErrorCodeList.Clear();
        houseSave.CCUrls.Clear();
        App.ShowWating($"正在保存{0}%");
        // Local to the round, so the count restarts on each retry.
        List<string> uploadedFiles = new List<string>();
        for (int i = 0; i < paths.Count; i++)
        {
            string path = paths[i];
            App.Schedule.ScheduleByFrameOnce(i, () =>
            {
                FileUpload.instance.UploadSunHouseFile(path, (FileUpload.UploadInfo info) =>
                 {
                     uploadedFiles.Add(info.RemoteUrl);
                     ErrorCodeList.Add(info.ErrorCode);
                     Debug.Log(info.RemoteUrl);
                     string suffix = Path.GetExtension(info.RemoteUrl);
                     Debug.Log("扩展名是" + suffix);
                     // URLs are sorted by extension: .json goes to JsonUrl, a .jpg whose local
                     // path holds HouseTmp but not Export goes to ImageUrl, and anything else goes
                     // to CCUrls.
                     if (suffix.Equals(".json"))
                     {
                         houseSave.JsonUrl = info.RemoteUrl;
                     }
                     else if (suffix.Equals(".jpg") && path.Contains("HouseTmp") && !path.Contains("Export"))
                     {
                         houseSave.ImageUrl = info.RemoteUrl;
                     }
                     else
                     {
                         houseSave.CCUrls.Add(info.RemoteUrl);
                     }
                     // Progress is uploaded count over total: 3 of 8 gives 0.375, shown as 37%.
                     float value = uploadedFiles.Count / (float)paths.Count;
                     int process = (int)(value * 100);
                     if (process > 100)
                     {
                         process = 100;
                     }
                     App.ShowWating($"正在保存{process}%");
                     // Completion is judged by the number of callbacks, not by success, so
                     // OnUploadAll gets one error code per file.
                     if (uploadedFiles.Count == paths.Count)
                     {
                         OnUploadAll(paths, isNew, houseSave, record);
                     }
                 });
            });
        }
    }

    /// <summary>
    /// On the first non-empty error code, the whole round restarts through UploadFiles until the
    /// retry limit; after that a dialog shows the code, and both of its buttons hide the waiting
    /// view. Only a round without errors is serialised and sent to RequestServer.
    /// </summary>
    private void OnUploadAll(List<string> paths, bool isNew, HouseSave houseSave, RecordBean record)
    {

        for (int i = 0; i < ErrorCodeList.Count; i++)
        {
            string errorCode = ErrorCodeList[i];
            if (errorCode != string.Empty)
            {
                _retryTimes++;
                if (_retryTimes > 2)
                {
                    App.ShowDilog("请检查您的网络\n(" + errorCode + ")", () =>
                    {
                        App.HideWating();
                    }, () =>
                    {
                        App.HideWating();
                    });
                    return;
                }
                else
                {
                    UploadFiles(paths, isNew, houseSave, record);
                    return;
                }
            }
        }

        string content = JsonConvert.SerializeObject(houseSave);
        RequestServer(isNew, content, record);
    }

    /// <summary>
    /// A new record is created with a direct POST carrying the bearer token, a JSON content type
    /// and a 5-second timeout. An existing one goes through SunHouseHelper.Request to its update
    /// URL with _method set to patch. Both send content, name and share URL, and add customer_id
    /// only when it is not -1.
    /// </summary>
    private void RequestServer(bool isNew, string content, RecordBean record)
    {
        if (isNew)
        {
            HTTPRequest request = new HTTPRequest(new Uri(SunHouseHelper.ApiOfSendResources), HTTPMethods.Post, OnSendResourcesReturn);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.SetHeader("Authorization", "Bearer " + SunHouseHelper.Access_token);
            request.AddField("content", content);
            request.AddField("name", record.Name);
            request.AddField("web_resource_uri", record.ShareUrl);
            if (record.CustomerId != -1)
            {
                request.AddField("customer_id", record.CustomerId + "");
            }
            request.Timeout = TimeSpan.FromSeconds(5);
            request.Send();
        }
        else
        {
            string url = SunHouseHelper.ApiOfUpdateRecord(record.Id);
            var request = SunHouseHelper.Request(url, OnSendResourcesReturn);
            request.AddField("_method", "patch");
            request.AddField("content", content);
            request.AddField("name", record.Name);
            request.AddField("web_resource_uri", record.ShareUrl);
            if (record.CustomerId != -1)
            {
                request.AddField("customer_id", record.CustomerId + "");
            }
            request.Send();
        }
    }

    /// <summary>
    /// Hides the waiting view before checking the response, so it closes on failure too. On success
    /// it reads data.id, posts the quotation statistics for that id and ignores the reply. It then
    /// clears the cached house and dispatches the event that returns to the home view.
    /// </summary>
    private void OnSendResourcesReturn(HTTPRequest originalRequest, HTTPResponse response)
    {
        App.HideWating();
        if (!SunHouseHelper.DefaultOnRequestFinishedDelegate(originalRequest, response))
        {
            return;
        }
        var json = JToken.Parse(response.DataAsText);
        JToken id = json["data"]["id"];
        string statis = App.Data.SunHouseData.CurSunHouse.Statistics4Baojia();
        string quotationUrl = SunHouseHelper.Quotation("" + id);
        HTTPRequest request = SunHouseHelper.Request(quotationUrl, (HTTPRequest originalRequest1, HTTPResponse response1) =>
        {
        }, HTTPMethods.Post);
        request.AddField("raw", statis);
        request.Send();
        App.Data.SunHouseData.ClearCacheHouse();
        dispatcher.Dispatch(new Assets.Scripts.App.Module.Home.Event.TurnHomeEvent(Assets.Scripts.App.Module.Home.Event.TurnHomeEvent.Type.TURNHOME));
    }

    /// <summary>
    /// Posts every window entry of SunHouseHelper.WindowsDic in one form; with key 4 holding two
    /// entries and key 6 one, resources 0 and 1 carry vertex count 4 and resource 2 carries 6.
    /// </summary>
    private void UploadWindowResources()
    {
        var request = SunHouseHelper.Request(SunHouseHelper.SendWindowsUrl(), onUploadWindowResourcesFinish, HTTPMethods.Post);
        int index = 0;
        foreach (var item in SunHouseHelper.WindowsDic)
        {
            int key = item.Key;
            for (int i = 0; i < item.Value.Count; i++, index++)
            {
                string content = item.Value[i];
                // Each window becomes resources[index] (one running index across the vertex counts),
                // with its content and the dictionary key as its vertex count.
                string namekey = $"resources[{index}][name]";
                string contentkey = $"resources[{index}][content]";
                string vertex_counts = $"resources[{index}][vertexes_count]";
                request.AddField(namekey, "name");
                request.AddField(contentkey, content);
                request.AddField(vertex_counts, "" + key);
            }

        }
        request.Send();
    }

    /// <summary>
    /// A failed response resends the whole window list; after the third failure a dialog shows the
    /// response message instead. A successful one only logs its body.
    /// </summary>
    private void onUploadWindowResourcesFinish(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (!response.IsSuccess)
        {
            _uploadWindowResourceRetryTime++;
            if (_uploadWindowResourceRetryTime > 2)
            {
                App.ShowDilog("请检查您的网络\n(" + response.Message + ")", () =>
                {
                    App.HideWating();
                }, () =>
                {
                    App.HideWating();
                });
                return;
            }
            else
            {
                UploadWindowResources();
            }
        }
        else
        {
            Debug.Log(response.DataAsText);
        }
    }
}
