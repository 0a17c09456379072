/*
 * Holds the app's global session state, builds the server endpoint URLs and sends authenticated
 * JSON requests through BestHTTP. Login is expected to fill Access_token and userInfo first,
 * because most URL builders read userInfo.account_type and the distributor or organization id, and
 * would throw a NullReferenceException without them. Request and SendHttpRequest both attach the
 * bearer token and JSON headers. Response bodies are decoded by DeserializeBytes or
 * DeserializeString, and DefaultOnRequestFinishedDelegate lets callers stop on a failed response.
 * The class also has small file helpers and a cloud-config lookup over VirtualCCHelper.appInfo.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using BestHTTP;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

namespace Assets.Comm.Scripts
{
    public static class SunHouseHelper
    {
        //访问接口
        public const string ServerApi = "http://sunroom.example";

        public const string PayMoneyApi = "http://sunroom.example/recharge";


        /// <summary>
        /// 预览模式的网页链接。
        /// </summary>
        public const string TestServerApi = "http://sunroom.test2.example";
        //设计CC的相关Api在虚拟类中，因为他需要支持编辑器显示效果。


        public static string CCModelFileSuffix = "fbx";
        /// <summary>
        /// These extensions are stored without a leading dot, so callers must add the dot
        /// themselves.
        /// </summary>
        public static string CCAnimFileSuffix = "ccdata";
        public static string CCQuaternionSuffix = "quatationdata";
        public static string CCPictureSuffix = "jpg";
        //cmd数据导出地址
        public static string CCCmdExportPath;
        public static string CCFileExportPath;
        public static string DXFPath;

        public static Action OnCCSave;

        //登陆后才能得到token的值，当请求失败是有可能是token失效退出。
        public static string Access_token = string.Empty;
        /// <summary>
        /// This stays null until login stores it; every account-dependent method below dereferences
        /// it.
        /// </summary>
        public static UserInfo userInfo;//登录的时候保存
        public static bool IsAddToWindowsStorage = false;
        public static ProductSerious ProductSerious;
        public static string ExportName = string.Empty;

        /// <summary>
        /// 如果从本地进入设计界面则需要加载最近的本地编辑数据；
        /// 如果另存为则不需要，如果其它情况，比如通过设计记录打开编辑界面也是不需要的，那此时以该值为准。
        /// </summary>
        public static string DesignCCData = string.Empty;
        public static string DesignCCResult = string.Empty;
        public static string NoticeUrl = "http://notice.sunroom.example/SunHouse/Notice/notice.txt";
        public static Dictionary<int, List<string>> WindowsDic = new Dictionary<int, List<string>>();

        public static bool IsCreateFrameWindowsDB = false;

        /// <summary>
        /// Unlike the ServerApi constant this field can be reassigned, and every Api property and
        /// URL builder reads it at call time, so changing it redirects all URLs built afterwards.
        /// </summary>
        public static string ServerApiWeb = "http://sunroom.example";
        public static string PayMoneyWeb = "http://sunroom.example/recharge";
        /// <summary>
        /// These properties are recomputed on each access, so they follow any later change to
        /// ServerApiWeb.
        /// </summary>
        public static string ApiOfLogin { get { return ServerApiWeb + "/api/login"; } }
        public static string ApiOfServerTime { get { return ServerApiWeb + "/api/now"; } }//服务器时间
        public static string ApiOfAppCloudConfig { get { return ServerApiWeb + "/api/app-configs"; } }//云参数接口 {platform:iPhone|Android, type:domain|common}
        public static string ApiOfAppAdPicUrls { get { return ServerApiWeb + "/api/banners"; } } //广告轮播图接口 {platform:iPhone|Android}
        public static string ApiOfUserInfo { get { return ServerApiWeb + "/api/user/i"; } }//我的个人信息获取
        public static string ApiOfSendResources { get { return ServerApiWeb + "/api/houses"; } }//上传本地记录的cc的资源文件

        /// <summary>
        /// This is an exact, case-sensitive match on account_type, and it throws if userInfo has
        /// not been set.
        /// </summary>
        public static bool IsOrganization()
        {
            string t = userInfo.account_type;

            return (t == "organization");
        }

        public static bool IsDistributor()
        {
            string t = userInfo.account_type;

            return (t == "distributor");
        }

        //个人或者企业查看自己的记录
        public static string ApiOfGetMyRecords()
        {
            // account_type is read once and matched against the two known values; any other value
            // falls through to the last branch.
            string t = userInfo.account_type;
            if (t == "distributor")
            {
                return ServerApiWeb + string.Format("/api/distributors/{0}/houses", userInfo.distributor.id);
            }
            else if (t == "organization")
            {
                return ServerApiWeb + string.Format("/api/organizations/{0}/houses", userInfo.organization.id);
            }
            else
            {
                // A personal or unknown account type gets only the bare base URL, with no path.
                return ServerApiWeb;
            }
        }

        //企业查看其下的分代理商设计记录
        public static string ApiOfDistributorRecord()
        {
            // This reads userInfo.organization.id without a check, so it assumes the organization
            // object is populated.
            return ServerApiWeb + string.Format("/api/organization/{0}/sub-units/houses", userInfo.organization.id);
        }
        //官方模版列表
        public static string ApiOfOfficalTmpList()
        {
            return ServerApiWeb + "/api/official/houses";
        }
        //修改设计资源 参数：houseId=资源ID
        public static string ApiOfUpdateRecord(int recordId)
        {
            // For example, recordId 42 gives ServerApiWeb + "/api/houses/42".
            return ServerApiWeb + string.Format("/api/houses/{0}", recordId);
        }
        //用户成为企业的模版分享
        public static string ShareRecord()
        {
            // An organization account gets the distributors templates path, and every other
            // account type gets the organizations templates path.
            string t = userInfo.account_type;

            if (t == "organization")
                return ServerApiWeb + "/api/distributors/templates";
            else
                return ServerApiWeb + "/api/organizations/templates";
        }


        //获取省市地区
        public static string GetProvinces()
        {
            return ServerApiWeb + "/api/provinces";
        }
        //新增客户
        public static string AddCustomer()
        {
            // This builds the same URL as CustomerList, and both need userInfo.distributor to be
            // non-null.
            int distributor_id = userInfo.distributor.id;//分销商ID
            return ServerApiWeb + string.Format("/api/distributors/{0}/customers", distributor_id);
        }
        //查询客户列表
        public static string CustomerList()
        {
            int distributor_id = userInfo.distributor.id;//分销商ID
            return ServerApiWeb + string.Format("/api/distributors/{0}/customers", distributor_id);
        }
        //删除指定客户
        public static string CustomerDelete(int id)
        {
            int distributor_id = userInfo.distributor.id;//分销商ID
            return ServerApiWeb + string.Format("/api/customers/{0}", id);
        }

        /// <summary>
        /// Deletes the directory recursively and returns true; it returns false when no directory
        /// exists at the path, including when the path names a file. Exceptions from
        /// Directory.Delete, such as a locked file, reach the caller.
        /// </summary>
        public static bool DeleteAllFile(string fullPath)
        {
            if(Directory.Exists(fullPath))
            {
                Directory.Delete(fullPath, true);
                return true;
            }
            return false;
        }

        //获取当前用户机构详情
        public static string OrganizationsDetail()
        {
            // A non-organization account is sent to its distributor's parent organization through
            // organization_id, so userInfo.distributor must be set.
            if (IsOrganization())
                return ServerApiWeb + "/api/organizations/" + userInfo.organization.id;
            else
                return ServerApiWeb + "/api/organizations/" + userInfo.distributor.organization_id;
        }

        //自定义纹理列表
        public static string CustomTextureInfo()
        {
            // The same organization-or-distributor split is used by MatInfo below; a distributor
            // account uses its own id here, not the parent organization's.
            if (IsOrganization())
                return ServerApiWeb + "/api/organizations/" + userInfo.organization.id + "/pictures";
            else
                return ServerApiWeb + "/api/distributors/" + userInfo.distributor.id + "/pictures";
        }

        //官方纹理列表
        public static string OfficialTextureInfo()
        {
            return ServerApiWeb + "/api/official/pictures";
        }

        //官方材料列表
        public static string OfficialMatInfo()
        {
            return ServerApiWeb + "/api/official/colors";
        }

        //自定义材料列表
        public static string MatInfo()
        {
            if (IsOrganization())
                return ServerApiWeb + "/api/organizations/" + userInfo.organization.id + "/colors";
            else
                return ServerApiWeb + "/api/distributors/" + userInfo.distributor.id + "/colors";
        }

        //资源管理
        public static string ResoucesUrl()
        {
            return ServerApiWeb + "/api/oss/files";
        }

        //获取我的窗户列表
        public static string GetMyWindowsList()
        {
            // Branches in order: distributor, then organization, then the generic windows list for
            // any other account type.
            if (SunHouseHelper.IsDistributor())
            {
                return ServerApiWeb + string.Format("/api/distributors/{0}/windows", SunHouseHelper.userInfo.distributor.id); ;
            }
            else if (SunHouseHelper.IsOrganization())
            {
                return ServerApiWeb + string.Format("/api/organizations/{0}/windows", SunHouseHelper.userInfo.organization.id);
            }
            else
            {
                return ServerApiWeb + "/api/windows";
            }
        }
        //发布一个新的窗户
        public static string SendWindowUrl()
        {
            return ServerApiWeb + "/api/windows";
        }
        //批量发布新的窗户
        public static string SendWindowsUrl()
        {
            return ServerApiWeb + "/api/windows/bulk";
        }
        //删除指定的窗户数据
        public static string DelWindowsUrl(string id)
        {
            return ServerApiWeb + string.Format("/api/windows/{0}",id);
        }

        //设计资源项目报表
        public static string Report(string resoucesId)
        {
            return ServerApiWeb + string.Format("/api/houses/{0}/reports", resoucesId);
        }

        //设计资源项目报价单
        public static string Quotation(string resoucesId)
        {
            return ServerApiWeb + string.Format("/api/houses/{0}/raw-materials", resoucesId);
        }

        //色卡
        public static string GetColor
        {
            // This is a format template, not a finished URL: callers must fill placeholders {0}
            // access_token, {1} app_id and {2} domain_id with string.Format before using it.
            get { return ServerApiWeb + "/api/sunroom/colorcard?access_token={0}&app_id={1}&domain_id={2}"; }
        }

        #region Send Http Request

        /// <summary>
        /// Builds and sends the request at once, with no body and BestHTTP's default timeout;
        /// nothing is returned, so the caller can't change the request before it goes out.
        /// </summary>
        public static void SendHttpRequest(string api, OnHttpResponseDelegate OnResponse, HTTPMethods methods)
        {
            HTTPRequest HttpRequest = new HTTPRequest(new Uri(api), methods, OnResponse);
            HttpRequest.SetHeader("Content-Type", "application/json; charset=UTF-8");
            HttpRequest.SetHeader("Authorization", "Bearer " + Access_token);
            HttpRequest.SetHeader("X-Requested-With", "XMLHttpRequest"); //认证识别的关键

            HttpRequest.Send();
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 and then works like DeserializeString. With
        /// NullValueHandling.Ignore, JSON nulls leave the target members at their initial values
        /// instead of overwriting them.
        /// </summary>
        public static T DeserializeBytes<T>(byte[] data)
        {
            string jsonString = Encoding.UTF8.GetString(data);
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            T versionInfo = JsonConvert.DeserializeObject<T>(jsonString, settings);
            return versionInfo;
        }

        public static T DeserializeString<T>(string data)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            T versionInfo = JsonConvert.DeserializeObject<T>(data, settings);
            return versionInfo;
        }

        /// <summary>
        /// Sets the same headers as SendHttpRequest but does not send, so the caller can add a body
        /// and then call Send. The method defaults to POST and the timeout is 5 seconds.
        /// </summary>
        public static HTTPRequest Request(string uri, OnHttpResponseDelegate OnRequestFinish, HTTPMethods methods = HTTPMethods.Post)
        {
            HTTPRequest HttpRequest = new HTTPRequest(new Uri(uri), methods, OnRequestFinish);
            HttpRequest.SetHeader("Content-Type", "application/json; charset=UTF-8");
            HttpRequest.SetHeader("Authorization", "Bearer " + Access_token);
            HttpRequest.SetHeader("X-Requested-With", "XMLHttpRequest"); //认证识别的关键
            HttpRequest.Timeout = TimeSpan.FromSeconds(5);

            return HttpRequest;
        }

        /// <summary>
        /// This request has no auth or JSON headers, uses BestHTTP's default method and a 3-second
        /// timeout, and the caller must call Send.
        /// </summary>
        public static HTTPRequest RequestProductSerious(OnHttpResponseDelegate OnRequestFinish)
        {
            HTTPRequest HttpRequest = new HTTPRequest(new Uri(VirtualSunHouseHelper.GetProductSeriousURL), OnRequestFinish);
            HttpRequest.Timeout = TimeSpan.FromSeconds(3);

            return HttpRequest;
        }

        /// <summary>
        /// Returns false and shows a network dialog when there is no response (for example after a
        /// timeout) or the status is not a success. Callers read true as permission to parse
        /// res.Data.
        /// </summary>
        public static Func<HTTPRequest, HTTPResponse, bool> DefaultOnRequestFinishedDelegate =
            (HTTPRequest req, HTTPResponse res) =>
            {
                if (res == null || !res.IsSuccess)
                {
                    Assets.Scripts.App.Core.App.ShowDilog("请检查您的网络");
                    return false;
                }
                return true;
            };

        #endregion



        /// <summary>
        /// This is plain string concatenation: for example, an export path "C:/exp/" with "a" gives
        /// "C:/exp/a", so CCCmdExportPath must end with a separator.
        /// </summary>
        public static void CopyWindowData(string _oriName, string _newName)
        {
            copyFile(CCCmdExportPath + _oriName, CCCmdExportPath + _newName);
        }

        /// <summary>
        /// A missing source file is silently skipped, and an existing destination is overwritten
        /// because of the true flag.
        /// </summary>
        public static void copyFile(string _oriPath, string _desPath)
        {
            FileInfo info = new FileInfo(_oriPath);
            if (info.Exists)
            {
                info.CopyTo(_desPath,true);
            }
        }

        /// <summary>
        /// Returns the value of the first entry whose key matches exactly. When no entry matches,
        /// it returns the string "No Config" instead of null, so callers must compare against that
        /// text.
        /// </summary>
        public static string GetCloudConfig(string key)
        {
            AppInfoKeyValue App = VirtualCCHelper.appInfo.Find(f => f.key == key);
            if (App != null)
                return App.value;
            else
            {
                return "No Config";//代表没找到
            }
        }
    }
}
