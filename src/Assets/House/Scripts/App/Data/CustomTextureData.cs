/*
 * Manages two paged texture lists, official material and the user's own, each filled from its own
 * server URL. It finds texture URLs by searching across both lists.
 */
using System.Collections.Generic;
using Assets.Comm.Scripts;
using Assets.Scripts.Utils;
using Assets.House.Scripts.App.Service;
using BestHTTP;
using DestMath;
using Newtonsoft.Json;
using UnityEngine;

//两种自定义纹理数据管理
namespace Assets.House.Scripts.App.Data
{
    public class CustomTextureData
    {
        //官方素材
        public CustomTextureInfo OfficialTextureInfo;
        //自己的
        public CustomTextureInfo SelfTextureInfo;

        //获取已经加载的信息
        List<CustomTextureBean> CustomTextureBeans
        {
            // A new list is built on every access, official entries first, so a lookup always sees
            // both lists' current contents.
            get
            {
                var ret = new List<CustomTextureBean>();
                ret.AddRange(OfficialTextureInfo.Data);
                ret.AddRange(SelfTextureInfo.Data);
                return ret;
            }
        }

        public CustomTextureData()
        {
            OfficialTextureInfo = new CustomTextureInfo(false){GetUrl = SunHouseHelper.OfficialTextureInfo};
            SelfTextureInfo = new CustomTextureInfo(true){GetUrl = SunHouseHelper.CustomTextureInfo};
        }

        public void CacheFromServer()
        {
            // Starts both first-page loads without waiting. The callbacks do nothing, and the
            // results stay in each info's Data.
            OfficialTextureInfo.GetInitData(_ => { });
            SelfTextureInfo.GetInitData(_ => { });
        }

        public string GetUrlByName(string name)
        {
            foreach (var item in CustomTextureBeans)
            {
                var url = item.GetUrl();
                // This is a substring match, so the first URL containing name wins. An empty name
                // matches the first entry.
                if (url.Contains(name))
                {
                    return url;
                }
            }

            return string.Empty;
        }
    }
}
