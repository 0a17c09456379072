/*
 * Merges window templates from two sources for one vertex count. Server entries are cached into a
 * private list by CacheFromServer, and local file names sit in SunHouseHelper.WindowsDic, keyed by
 * vertex count. GetListByVertexCount returns server entries first and then local ones. Remove uses
 * the bean's FromNet flag to decide which source it deletes from. CacheFromServer appends without
 * clearing, so calling it twice duplicates server beans.
 */
using Assets.Comm.Scripts;
using Assets.House.Scripts.App.Module.WindowsTmp.Bean;
using BestHTTP;
using System.Collections.Generic;

namespace Assets.House.Scripts.App.Data {
    public class WindowsTmpData {
        /// <summary>
        /// Filled only from the CacheFromServer response, so it stays empty until that request
        /// succeeds.
        /// </summary>
        private List<WindowsTmpBean> _serverWindowsTmpBeans = new List<WindowsTmpBean>();
        public WindowsTmpData() { }

        public void CacheFromServer() {
            var Req = SunHouseHelper.Request(SunHouseHelper.GetMyWindowsList(), (req, res) => {
                // A failed response leaves the list unchanged and reports nothing.
                if (res.IsSuccess) {
                    var Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<WindowsServerJson.Root>(res.DataAsText);
                    for (int i = 0; i < Obj.data.data.Count; i++) {
                        WindowsServerJson.DataItem item = Obj.data.data[i];
                        // ID is the numeric server id turned into text, e.g. 42 becomes "42",
                        // which is later passed to DelWindowsUrl.
                        WindowsTmpBean Bean = new WindowsTmpBean {
                            FromNet = true,
                            VertexCount = item.vertexes_count,
                            Name = item.content,
                            ID = item.id+string.Empty
                        };
                        _serverWindowsTmpBeans.Add(Bean);
                    }
                }
            }, HTTPMethods.Get);
            Req.Send();
        }

        public void Remove(WindowsTmpBean bean) {
            if (bean.FromNet) {
                // The bean leaves the cached list before the request is sent. The callback ignores
                // the response, so it stays removed whatever the server answers.
                _serverWindowsTmpBeans.Remove(bean);
                var Req = SunHouseHelper.Request(SunHouseHelper.DelWindowsUrl(bean.ID), (req, res) => {

                }, HTTPMethods.Delete);
                Req.Send();
            }
            else {
                // Local beans carry only a file name, and removing it from the shared dictionary
                // list changes what every later GetListByVertexCount returns. List.Remove drops
                // only the first matching name.
                if (SunHouseHelper.WindowsDic.ContainsKey(bean.VertexCount)) {
                    List<string> Files = SunHouseHelper.WindowsDic[bean.VertexCount];
                    Files.Remove(bean.Name);
                }
            }
        }

        public List<WindowsTmpBean> GetListByVertexCount(int vertexCount) {
            List<WindowsTmpBean> Result = new List<WindowsTmpBean>();
            for (int serverIndex = 0; serverIndex < _serverWindowsTmpBeans.Count; serverIndex++) {
                WindowsTmpBean item = _serverWindowsTmpBeans[serverIndex];
                if (item.VertexCount == vertexCount) {
                    Result.Add(item);
                }
            }
            if (SunHouseHelper.WindowsDic.ContainsKey(vertexCount)) {
                List<string> Files = SunHouseHelper.WindowsDic[vertexCount];
                for (int i = 0; i < Files.Count; i++) {
                    // Local beans are rebuilt on each call without an ID, so they are new objects
                    // every time, and Remove matches them by Name.
                    WindowsTmpBean Bean = new WindowsTmpBean {
                        FromNet = false,
                        VertexCount = vertexCount,
                        Name = Files[i]
                    };
                    Result.Add(Bean);
                }
            }
            return Result;
        }
    }
}
