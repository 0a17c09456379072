/*
 * Pages through a texture list from a server and appends each page's beans to one list, which Data
 * returns. Callers holding that list see later pages appear in it. _curPage and _totalPage are
 * taken from each response, and _curPage 0 means page 1 has not loaded yet. GetInitData loads page
 * 1 once and then starts the next page. LoadData fetches each page after that.
 */
using System.Collections.Generic;
using Assets.Comm.Scripts;
using Assets.Scripts.Utils;
using Assets.House.Scripts.App.Service;
using BestHTTP;
using DestMath;
using Newtonsoft.Json;
using UnityEngine;

//一个大类和图片Bean，注意把 保存初始数据和射产数据分开
namespace Assets.House.Scripts.App.Data
{
    public class CustomTextureInfo
    {
        public delegate void LoadDataComplete(List<CustomTextureBean> data, bool haveNewData);

        int _curPage = 0;
        /// <summary>
        /// Stays int.MaxValue until the first response arrives, so HaveData is true before the real
        /// last page is known.
        /// </summary>
        int _totalPage = int.MaxValue;
        List<CustomTextureBean> _beans;

        bool _isCustom;

        /// <summary>
        /// Must be set before any request, because Url calls it each time to build the base
        /// address.
        /// </summary>
        public System.Func<string> GetUrl;

        string Url(int page)
        {
            // For page 2 the result is the base address followed by "?page=2".
            return string.Format("{0}?page={1}", GetUrl(), page);
        }

        public CustomTextureInfo(bool isCustom)
        {
            _isCustom = isCustom;
            _beans = new List<CustomTextureBean>();
        }

        public List<CustomTextureBean> Data
        {
            get
            {
                return _beans;
            }
        }

        bool HaveData()
        {
            // For example, with last_page 3, once page 3 loads _curPage is 3 and no further page
            // is requested.
            return _curPage < _totalPage;
        }

        public void GetInitData(System.Action<List<CustomTextureBean>> onComplete)
        {
            // Once any page has loaded, the cached list is returned at once without a request.
            if (_curPage > 0)
            {
                onComplete(_beans);
                return;
            }
            var url = Url(1);

            var req = SunHouseHelper.Request(url, (request, response) =>
            {
                if (response.IsSuccess)
                {
                    var root = JsonConvert.DeserializeObject<Root>(response.DataAsText);
                    _curPage = root.data.current_page;
                    _totalPage = root.data.last_page;

                    root.data.data.ForEach(itr =>
                    {
                        _beans.Add(CustomTextureBean.Read(itr).SetIsCustom(_isCustom));
                    });

                    // Starts fetching the next page. The onComplete below runs before that page
                    // arrives, so it sees page 1 only.
                    LoadData((data, newData) =>
                    {
                    });

                    onComplete(_beans);
                }
                else
                {
                    // After a failure _curPage is still 0, so LoadData asks for page 1 again.
                    LoadData((data, newData) =>
                    {

                    });

                    onComplete(_beans);
                }

            }, HTTPMethods.Get);

            req.Send();
        }

        /// <summary>
        /// Each call fetches the next page and appends its beans. haveNewData is false when there
        /// are no more pages or the request fails. The page counter moves before the request is
        /// sent, so a failed page after page 1 is not requested again, and overlapping calls ask for different
        /// pages.
        /// </summary>
        public void LoadData(LoadDataComplete onComplete)
        {
            if (!HaveData())
            {
                onComplete(_beans, false);
                return;
            }
            _curPage++;
            var page = _curPage;
            var url = Url(page);

            var req = SunHouseHelper.Request(url, (request, response) =>
            {
                if (response.IsSuccess)
                {
                    var root = JsonConvert.DeserializeObject<Root>(response.DataAsText);
                    _curPage = root.data.current_page;
                    _totalPage = root.data.last_page;

                    root.data.data.ForEach(itr =>
                    {
                        _beans.Add(CustomTextureBean.Read(itr).SetIsCustom(_isCustom));
                    });

                    onComplete(_beans, true);
                }
                else
                {
                    // Resets the counter to 0 only when the failed request was page 1 and no other
                    // response has moved it. This lets a later GetInitData request page 1 again.
                    if (page == 1 && _curPage == 1)
                    {
                        _curPage = 0;
                    }
                    onComplete(_beans, false);
                }
            }, HTTPMethods.Get);

            req.Send();
        }
    }
}
