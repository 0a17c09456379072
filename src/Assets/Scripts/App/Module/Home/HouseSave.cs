/*
 * Holds the parsed content of a server record and converts it into a local RecordBean, combining
 * its own fields with the id, name, times and customer from ServerRecordData.
 */
using System.Collections.Generic;

namespace Assets.Scripts.App.Module.Home
{
    /// <summary>
    /// 服务器上记录的 content：阳光房 json 和截图的地址、窗户文件的地址、报表信息
    /// </summary>
    public class HouseSave
    {
        public string JsonUrl;
        public string ImageUrl;
        public List<string> CCUrls = new List<string>();
        public ReportInfo ReportInfo;

        /// <summary>
        /// 服务器记录转成本地记录。json 和 jpg 用同一个文件名，本地放在下载目录下，路径不带扩展名。
        /// </summary>
        public RecordBean ToRecordBean(ServerRecordData data)
        {
            // A null JsonUrl gives an empty file name, so Path ends at the download folder; a
            // JsonUrl ending in abc.json gives the name abc.
            string fileName = System.IO.Path.GetFileNameWithoutExtension(JsonUrl ?? string.Empty);
            // CustomerId is -1 when the record has no customer, and a null ReportInfo becomes an
            // empty one.
            return new RecordBean
            {
                Id = data.id,
                Name = data.name,
                CreateTime = data.created_at,
                UpdateTime = data.updated_at,
                Path = PathManager.HouseTmpDownloadPath() + fileName,
                customer = data.customer,
                CustomerId = data.customer != null ? data.customer.id : -1,
                ReportInfo = ReportInfo ?? new ReportInfo(),
                ServerRecordData = data
            };
        }
    }
}
