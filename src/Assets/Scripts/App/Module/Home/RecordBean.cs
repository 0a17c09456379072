/*
 * Describes one saved record as read from the server JSON, and derives the local .jpg and .json
 * file paths and their download URLs from its Path. ReName posts the new name for this Id.
 * CompareTo orders records so that the most recently updated one comes first.
 */
using System;
using System.IO;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Module.Home;
using BestHTTP;
using Newtonsoft.Json;
using FairyGUI;

namespace Assets.Scripts.App.Module.Home
{
    /// <summary>
    /// Sorting a list of these with CompareTo puts later UpdateTime values ahead of earlier ones.
    /// </summary>
    public class RecordBean : IComparable
    {
        public const string ImageExtension = ".jpg";

        public const string FileExtension = ".json";

        //图片下载地址
        public const string BaseUrl = "http://records.example/SunHouse/Records/"; 

        public RecordServerJson.Customer customer;
        public int Id;
        public string Name;
        public string CreateTime;
        public string UpdateTime;
        /// <summary>
        /// Local path with no extension. The image and data files are this value plus
        /// ImageExtension or FileExtension, and the URLs use only its file-name part.
        /// </summary>
        public string Path;
        public int EditTimes;
        public int CustomerId;
        public string ShareUrl;
        //报表信息
        public ReportInfo ReportInfo;

        /// <summary>
        /// Kept out of JSON serialization. It holds the server-side data, such as content and
        /// creator, which the detail view reads when copying and when choosing which history to
        /// show.
        /// </summary>
        [JsonIgnore]
        public ServerRecordData ServerRecordData;

        public RecordBean()
        {
        }


        public bool ImageExist()
        {
            return File.Exists(ImagePath());
        }

        public string ImagePath()
        {
            return Path + ImageExtension;
        }

        public string FilePath()
        {
            return Path + FileExtension;
        }

        public bool FileExist()
        {
            return File.Exists(FilePath());
        }

        public string ImageUrl()
        {
            return BaseUrl + System.IO.Path.GetFileName(ImagePath());
        }

        /// <summary>
        /// Appends a resize query asking for the image to fit inside 100 by 75 pixels, so
        /// thumbnails download a small version; a Path ending in abc gives BaseUrl + abc.jpg
        /// followed by that query.
        /// </summary>
        public string ImageMinUrl()
        {
            string baseUrl = BaseUrl + System.IO.Path.GetFileName(ImagePath());
            int h = 75;
            int w = 100;
            return string.Format("{0}?x-oss-process=image/resize,m_lfit,h_{1},w_{2}", baseUrl, h, w);
        }

        public string FileUrl()
        {
            return BaseUrl + System.IO.Path.GetFileName(FilePath());
        }

        public string ShowName()
        {
            if (this.Name == null || this.Name.Length == 0)
            {
                return "未命名";
            }

            return this.Name;
        }

        /// <summary>
        /// Returns the text before the first space, so a date-and-time value separated by a space
        /// shows only its date part. A null CreateTime makes Split throw.
        /// </summary>
        public string ShowTime()
        {
            string[] arr = CreateTime.Split(' ');
            if (arr == null || arr.Length == 0)
            {
                return CreateTime;
            }

            return arr[0];
        }

        /// <summary>
        /// An empty string sets CustomerId to -1; any other non-numeric text makes int.Parse throw.
        /// </summary>
        public void ChangeCustomerId(string id)
        {
            if (id.Equals(""))
            {
                this.CustomerId = -1;
            }
            else
            {
                this.CustomerId = int.Parse(id);
            }
        }

        /// <summary>
        /// Name is set locally before the request goes out, so this object keeps the new name even
        /// if the server rejects it. The POST carries a _method field of patch as a method override
        /// to the update endpoint for this Id.
        /// </summary>
        public void ReName(String name,  OnHttpResponseDelegate onRet)
        {
            Name = name;
            var api = SunHouseHelper.ApiOfUpdateRecord(this.Id);
            var req = SunHouseHelper.Request(api, onRet, HTTPMethods.Post);
            req.AddField("_method", "patch");
            req.AddField("name", Name);
            req.Send();
        }

        public DateTime GetUpdateTime()
        {

            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot read. A null UpdateTime gives DateTime.MinValue.
            return Convert.ToDateTime(UpdateTime);
        }

        public int CompareTo(object obj)
        {

            // The arguments are reversed, so the order is descending: if obj has an earlier time
            // than this record, the result is positive and this record sorts first. An obj that is
            // not a RecordBean throws InvalidCastException.
            return ((RecordBean)obj).GetUpdateTime().CompareTo(GetUpdateTime());
        }
    }
}
