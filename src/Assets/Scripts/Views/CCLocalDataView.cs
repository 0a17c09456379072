/*
 * Reads the app's saved JSON files from the config folder into static VirtualCCHelper fields when
 * Init runs, and fetches the product list from the server until one fetch succeeds. Each loader
 * reads through LoadFile, which returns the string "error" for a missing file. Most loaders then
 * keep any value already in memory or create an empty or default one. LoadLocalProduce keeps its
 * raw text in localProduceData. InitProduct compares that text with the download to decide whether
 * to replace, save and announce new product data through RemoteDataLoadSignal.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCLocalDataView : View
    {
        /// <summary>
        /// Status label object shown while the product list downloads; its Text shows the progress
        /// message or the download error.
        /// </summary>
        public GameObject produceLoadGameObject;
        /// <summary>
        /// Dispatched after InitProduct stores new product data from the server; the mediator
        /// listens to it and forwards it.
        /// </summary>
        public strange.extensions.signal.impl.Signal RemoteDataLoadSignal =
            new strange.extensions.signal.impl.Signal();

        /// <summary>
        /// Raw text of the local product file, or "error" when the file is missing; set by
        /// LoadLocalProduce and read by InitProduct.
        /// </summary>
        private string localProduceData;

        internal void Init()
        {
            // Local files must be read first, because LoadLocalProduce sets localProduceData,
            // which InitProduct compares with the download.
            LoadFromLocal();

            // LoadProductFlag is static and is set only after a successful fetch, so later Init
            // calls skip the request; after a failed fetch it stays false and the next Init tries
            // again.
            if (!VirtualCCHelper.LoadProductFlag)
            {
                StartCoroutine(InitProduct());
            }
            else
            {
                produceLoadGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 从本地读取数据
        /// </summary>
       private void LoadFromLocal()
        {
            // Each loader writes a static VirtualCCHelper field. The product, user, order, main
            // order, map and setting loaders re-read their file on every call, while the category
            // and ERP color loaders return early if their field is already set.
            LoadLocalProduce();
            LoadLocalUser();
            LoadLocalOrderInfo();
            LoadLocalMainOrderInfo();
            LoadLocalMap();
            LoadLocalProductCategory();
            LoadLocalProjectCategory();
            LoadLocalERPColorData();
            LoadLocalSetting();
        }


  /// <summary>
        /// 读取本地Produce数据
        /// </summary>
        private void LoadLocalProduce()
        {
            // The path is the config folder joined directly to the file name, so ConfigFolderPath
            // must end with a separator.
            string localProduceFullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName;
            localProduceData = LoadFile(localProduceFullPath);

            // When the file is missing, ProductInfoData keeps whatever it held, with no empty
            // fallback, and localProduceData stays "error" so InitProduct treats the download as
            // the first copy.
            if (localProduceData != "error")
            {
                VirtualCCHelper.ProductInfoData = JsonUtility.FromJson<ProductInfoData>(localProduceData);
            }
            else
            { 
            }
        }

        /// <summary>
        /// 读取本地用户数据
        /// </summary>
        private void LoadLocalUser()
        {
            string localUserFullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalUserFileName;
            string localUserData = LoadFile(localUserFullPath);

            if (localUserData != "error")
            {
                VirtualCCHelper.UserDB = JsonUtility.FromJson<UserDB>(localUserData);
            }
            else
			{
                Debug.Log("Not Found LoadLocalUser File");
                // A missing file keeps any UserDB already in memory and creates an empty one only
                // when none exists; the order, main order and map loaders below follow the same
                // pattern.
                if (VirtualCCHelper.UserDB == null)
                {
                    VirtualCCHelper.UserDB = new UserDB();
                }
            }
        }

        /// <summary>
        /// 读取本地订单数据
        /// </summary>       
        private void LoadLocalOrderInfo()
        {
            string localOrderFullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName;
            string localOrderData = LoadFile(localOrderFullPath);
            if (localOrderData != "error")
            {
                VirtualCCHelper.OrderDB = JsonUtility.FromJson<GALSARENOrderDB>(localOrderData);
            }
            else
			{
                Debug.Log("Not Found LoadLocalOrderInfo File");
                if (VirtualCCHelper.OrderDB == null)
                {
                    VirtualCCHelper.OrderDB = new GALSARENOrderDB();
                }
            }

        }

        /// <summary>
        /// 读取本地主订单数据
        /// </summary>       
        private void LoadLocalMainOrderInfo()
        {
            string localMainOrderFullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMainOrderInfoFileName;
            string localMainOrderData = LoadFile(localMainOrderFullPath);
            if (localMainOrderData != "error")
            {
                VirtualCCHelper.MainOrderDB = JsonUtility.FromJson<GALSARENMainOrderDB>(localMainOrderData);
            }
            else
            {
                Debug.Log("Not Found LoadLocalMainOrderInfo File");
                if (VirtualCCHelper.MainOrderDB == null)
                {
                    VirtualCCHelper.MainOrderDB = new GALSARENMainOrderDB();
                }
            }

        }

        /// <summary>
        /// 读取本地地图数据
        /// </summary>
        private void LoadLocalMap()
        {
            string localMapFullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
            string localMapData = LoadFile(localMapFullPath);
            if (localMapData != "error")
            {
                VirtualCCHelper.MapDB = JsonUtility.FromJson<GALSARENMapDB>(localMapData);
            }
            else
            {
                Debug.Log("Not Found LoadLocalMap File");
                if (VirtualCCHelper.MapDB == null)
                {
                    VirtualCCHelper.MapDB = new GALSARENMapDB();
                }
            }
        }

        /// <summary>
        /// 读取本地设置
        /// </summary>
        private void LoadLocalSetting()
        {
            var localSettingFullPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalSettingFileName;
            var localMapData = LoadFile(localSettingFullPath);
            if (localMapData != "error")
            {
                VirtualCCHelper.SettingDB = JsonUtility.FromJson<GALSARENSettingDB>(localMapData);
                VirtualCCHelper.SettingDB.fillDict();
                 
                  
            }
            else
            {
                Debug.Log("Not Found LoadLocalMap File");
                if (VirtualCCHelper.SettingDB == null)
                {
                    VirtualCCHelper.SettingDB = new GALSARENSettingDB();

                    // With no settings file, the default glass sash list is built from sprites in
                    // one Resources folder per listed number. For example, every sprite under
                    // Textures/SashOpenWay/GlassSashLeaf/4/ becomes an item with shanShu "4" and
                    // Name set to the sprite's name.
                    var list = new System.Collections.Generic.List<string>() {
                        "2", "3", "4", "5", "6", "8"
                    };
                    for (var i = 0; i < list.Count; i++)
                    {
                        var path = "Textures/SashOpenWay/GlassSashLeaf/" + list[i] + "/";
                        // Resources.LoadAll returns an empty array for a folder with no sprites,
                        // so that number adds no items.
                        UnityEngine.Object[] sprites = Resources.LoadAll(path, typeof(Sprite));
                        for (var j = 0; j < sprites.Length; j++)
                        {
                            var item = new GALSARENOpenWayItem();
                            item.Name = sprites[j].name;
                            item.shanShu = list[i];
                            VirtualCCHelper.SettingDB.boShanList.Add(item);
                        }
                    }
                    // Screen sash items are built the same way, from the folders numbered 2 and 4.
                    var shaShanList = new System.Collections.Generic.List<string>()
                    {"2", "4"};
                    for (var i = 0; i < shaShanList.Count; i++)
                    {
                        var path = "Textures/SashOpenWay/ScreenSashLeaf/" + shaShanList[i] + "/";
                        UnityEngine.Object[] sprites = Resources.LoadAll(path, typeof(Sprite));
                        for (var j = 0; j < sprites.Length; j++)
                        {
                            var item = new GALSARENOpenWayItem();
                            item.Name = sprites[j].name;
                            item.shanShu = shaShanList[i];
                            VirtualCCHelper.SettingDB.shaShanList.Add(item);
                        }
                    }
                    // SyncSettingDB runs only on this default path, after both lists are filled.
                    VirtualCCHelper.SettingDB.SyncSettingDB();
                    
                }
            }
        }

        /// <summary>
        /// 读取本地产品目录
        /// </summary>
        private void LoadLocalProductCategory()
        {
            // Returns early when categories are already in memory, so the file is read only while
            // this field is null.
            if (VirtualCCHelper.ProductCategoryInfoData != null)
            {
                return;
            }
            string localProductCategoryPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProductCategoryFileName;
            string localProductCategoryData = LoadFile(localProductCategoryPath);

            if (localProductCategoryData != "error")
            {
                VirtualCCHelper.ProductCategoryInfoData = JsonUtility.FromJson<GALSARENProductCategoryInfoData>(localProductCategoryData);
            }
            else
            {
                Debug.Log("Not Found LoadLocalProductCategory File");
                if (VirtualCCHelper.ProductCategoryInfoData == null)
                {
                    VirtualCCHelper.ProductCategoryInfoData = new GALSARENProductCategoryInfoData();
                    if (VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList == null)
                    {
                        VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList = new System.Collections.Generic.List<GALSARENProductCategoryInfo>();
                    }
                    {
                        // With no category file, three top-level categories (ParentId 0) with ids
                        // 0x65, 0x66 and 0x67 are added as defaults.
                        var item = new GALSARENProductCategoryInfo();
                        item.Id = 0x65;
                        item.ParentId = 0;
                        item.Name = "平开窗";
                        VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(item);
                    }
                    {
                        var item = new GALSARENProductCategoryInfo();
                        item.Id = 0x66;
                        item.ParentId = 0;
                        item.Name = "推拉窗";
                        VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(item);
                    }
                    {
                        var item = new GALSARENProductCategoryInfo();
                        item.Id = 0x67;
                        item.ParentId = 0;
                        item.Name = "折叠窗";
                        VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 读取本地工程目录
        /// </summary>
        private void LoadLocalProjectCategory()
        {
            // Same early return as for product categories, but a missing file gives an empty list
            // instead of defaults.
            if (VirtualCCHelper.ProjectCategoryInfoData != null)
            {
                return;
            }
            string localProjectCategoryPath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProjectCategoryFileName;
            string localProjectCategoryData = LoadFile(localProjectCategoryPath);

            if (localProjectCategoryData != "error")
            {
                VirtualCCHelper.ProjectCategoryInfoData = JsonUtility.FromJson<GALSARENProjectCategoryInfoData>(localProjectCategoryData);
            }
            else
            {
                Debug.Log("Not Found LoadLocalProjectCategory File");
                if (VirtualCCHelper.ProjectCategoryInfoData == null)
                {
                    VirtualCCHelper.ProjectCategoryInfoData = new GALSARENProjectCategoryInfoData();
                    if (VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList == null)
                    {
                        VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList = new System.Collections.Generic.List<GALSARENProjectCategoryInfo>();
                    }
                }
            }
        }

        /// <summary>
        /// 读取本地ERP颜色数据
        /// </summary>
        private void LoadLocalERPColorData()
        {
            // Skips loading when ERP color data already exists; with no file, CurrentERPColorData
            // stays null.
            if (VirtualCCHelper.CurrentERPColorData != null)
            {
                return;
            }
            string localERPColorFileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalERPColorFileName;
            string localERPColorData = LoadFile(localERPColorFileName);



            if (localERPColorData != "error")
            {
                VirtualCCHelper.CurrentERPColorData = JsonUtility.FromJson<JsonERPColor>(localERPColorData);
            }
            else
            {
                Debug.Log("Not Found LoadLocalERPColorData File");
            }
        }

        /// <summary>
        /// Inits the product.
        /// </summary>
        /// <returns>The product.</returns>
        IEnumerator InitProduct()
        {
            produceLoadGameObject.SetActive(true);
            produceLoadGameObject.GetComponent<Text>().text = "正在获取产品目录";
            // GetProductURL is a format string whose {0} receives AgencyId.
            var url = string.Format(VirtualCCHelper.GetProductURL, VirtualCCHelper.AgencyId);

            Debug.Log("InitProduct url:" + url);

            WWW getData = new WWW(url);
            // The coroutine resumes once the WWW request has finished, whether it succeeded or
            // failed.
            yield return getData;
            // On failure the label stays visible and shows the error, and LoadProductFlag stays
            // false.
            if (getData.error != null)
            {
                Debug.Log("InitProduct error:" + getData.error);
                produceLoadGameObject.GetComponent<Text>().text = getData.error;
            }
            else
            {
                try
                {
                    // The label is hidden before parsing, so a parse exception caught below leaves
                    // no message on screen.
                    produceLoadGameObject.SetActive(false);

                    // With no local file, the download becomes the product data, is saved to disk
                    // and is then announced.
                    if (localProduceData == "error")
                    {
                        VirtualCCHelper.ProductInfoData = JsonUtility.FromJson<ProductInfoData>(Encoding.UTF8.GetString(getData.bytes));
                        SyncProduce();
                        RemoteDataLoadSignal.Dispatch();
                    }
                    else
                    {
                        var remoteData = JsonUtility.FromJson<ProductInfoData>(Encoding.UTF8.GetString(getData.bytes));
                        var localData = JsonUtility.FromJson<ProductInfoData>(localProduceData);

                        // Both copies are re-serialized with JsonUtility, so only differing field
                        // values count, not whitespace or field order in the files; the same list
                        // saved with different spacing compares equal.
                        string prdata1 = JsonUtility.ToJson(remoteData);
                        string prdata2 = JsonUtility.ToJson(localData);

                        // When the two match, nothing changes, because LoadLocalProduce already
                        // parsed the same content. Otherwise the remote data replaces it,
                        // listeners are notified and the file is overwritten.
                        if (prdata1 != prdata2)
                        {
                            Debug.Log("Produce is new");
                            VirtualCCHelper.ProductInfoData = remoteData;
                            RemoteDataLoadSignal.Dispatch();
                            SyncProduce();
                        }
                    }
                    // Reached only when no exception was thrown, so a failed parse or write keeps
                    // the fetch enabled for the next Init.
                    VirtualCCHelper.LoadProductFlag = true;
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }
        }

        /// <summary>
        /// 把从服务器上拉取下来的产品列表数据同步到本地
        /// 每次运行ide后第一次会从服务器拉取数据
        /// </summary>
        private void SyncProduce()
        {
            // FileMode.Create creates the file or truncates an existing one, so the saved product
            // file holds exactly the new UTF-8 JSON.
            if (VirtualCCHelper.ProductInfoData != null)
            {
                string data = JsonUtility.ToJson(VirtualCCHelper.ProductInfoData);
                string localProduceFullName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName;

                FileStream localProduceStream = new FileStream(localProduceFullName, FileMode.Create);
                Byte[] bytes = Encoding.UTF8.GetBytes(data);
                localProduceStream.Write(bytes, 0, bytes.Length);
                if (localProduceStream != null)
                {
                    localProduceStream.Close();
                }
            }
        }

        /// <summary>
        /// Returns the whole file as text, or the sentinel "error" when the file doesn't exist;
        /// every caller compares against that exact string.
        /// </summary>
        private string LoadFile(string fullPath)
        {            
            FileInfo fileInfo = new FileInfo(fullPath);
            if (!fileInfo.Exists)
            {
                return "error";
            }

            //本地不存在即为首次启动
            //文件存在则程序存储使用过
                      
            StreamReader sr = null;
            // File.OpenText reads the file as UTF-8, the same encoding SyncProduce writes.
            sr = File.OpenText(fullPath);
            string data = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return data;
        }



    }
}
