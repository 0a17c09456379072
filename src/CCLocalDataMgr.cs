/*
 * Fills the shared VirtualCCHelper stores for products, users, orders, maps, settings, categories
 * and ERP colours from JSON files in the config folder, and keeps the product catalogue in step
 * with the server. LoadFromLocal runs each loader in turn. Every loader reads through LoadFile,
 * which returns the string "error" for a missing file, and on that sentinel most loaders keep a
 * store that is already set or create an empty or default one. InitProduct is a coroutine that
 * downloads the catalogue and compares it with the local text held in localProduceData, so
 * LoadLocalProduce must run first. SyncProduce writes a new catalogue back to disk.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;


public class CCLocalDataMgr : MonoBehaviour
{

    /// <summary>
    /// Raw text of the local product file, or "error" when it was missing; InitProduct uses it to
    /// decide whether to replace and save the downloaded catalogue.
    /// </summary>
    private string localProduceData;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing C closes every open view before loading build-index scene 4, so no UI from this
        // scene is left behind.
        if (Input.GetKeyDown(KeyCode.C))
        {
            UIManager<BaseView>.CloseAll();
            SceneManager.LoadScene(4);
        }
    }
    private void LoadFromLocal()
    {
        // The product file is read first, which also sets localProduceData for a later InitProduct
        // call.
        LoadLocalProduce();
        // The loaders run in a fixed order, and each one writes only its own store, so only the
        // product step has to come before InitProduct.
        LoadLocalUser();
        LoadLocalOrderInfo();
        LoadLocalMainOrderInfo();
        LoadLocalMap();
        LoadLocalProductCategory();
        LoadLocalProjectCategory();
        LoadLocalERPColorData();
        LoadLocalSetting();
    }

    private void LoadLocalProduce()
    {
        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName;

        localProduceData = LoadFile(fileName);

        // When the file is missing, the current ProductInfoData is left as it is; unlike the other
        // loaders, no empty instance is created.
        if (localProduceData != "error")
        {
            VirtualCCHelper.ProductInfoData = JsonUtility.FromJson<ProductInfoData>(localProduceData);
        }
        else
        {
        }
    }

    private void LoadLocalUser()
    {
        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalUserFileName;
        string loadData = LoadFile(fileName);

        if (loadData != "error")
        {
            VirtualCCHelper.UserDB = JsonUtility.FromJson<UserDB>(loadData);
        }
        else
        {
            Debug.Log("Not Found LoadLocalUser File");
            // A missing file creates an empty store only if none exists yet, so data already in
            // memory survives.
            if (VirtualCCHelper.UserDB == null)
            {
                VirtualCCHelper.UserDB = new UserDB();
            }
        }
    }

    /// <summary>
    /// 加载本地订单数据
    /// </summary>
    private void LoadLocalOrderInfo()
    {
        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName;
        string loadData = LoadFile(fileName);

        if (loadData != "error")
        {
            VirtualCCHelper.OrderDB = JsonUtility.FromJson<GALSARENOrderDB>(loadData);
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

    //加载本地套窗订单数据
    private void LoadLocalMainOrderInfo()
    {
        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMainOrderInfoFileName;
        string loadData = LoadFile(fileName);

        if (loadData != "error")
        {
            VirtualCCHelper.MainOrderDB = JsonUtility.FromJson<GALSARENMainOrderDB>(loadData);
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

    private void LoadLocalMap()
    {
        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;

        string loadData = LoadFile(fileName);

        if (loadData != "error")
        {
            VirtualCCHelper.MapDB = JsonUtility.FromJson<GALSARENMapDB>(loadData);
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

    private void LoadLocalSetting()
    {
        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalSettingFileName;

        string loadData = LoadFile(fileName);
        if (loadData != "error")
        {
            VirtualCCHelper.SettingDB = JsonUtility.FromJson<GALSARENSettingDB>(loadData);
            // Only settings loaded from the file get fillDict; the default path below builds its
            // lists and calls SyncSettingDB instead.
            VirtualCCHelper.SettingDB.fillDict();
        }
        else
        {
            Debug.Log("Not Found LoadLocalMap File");
            if (VirtualCCHelper.SettingDB == null)
            {
                VirtualCCHelper.SettingDB = new GALSARENSettingDB();

                // Default glass sash openings: for each leaf count in this list, every sprite in
                // the matching Resources folder becomes one item tagged with that count, e.g. a
                // sprite in .../GlassSashLeaf/4/ gets shanShu "4".
                List<string> shanList = new List<string>()
                {
                    "2","3","4","5","6","8"
                };
                for (int i = 0; i < shanList.Count; i++)
                {
                    string pathStr = "Textures/SashOpenWay/GlassSashLeaf/" + shanList[i] + "/";
                    UnityEngine.Object[] sprites = Resources.LoadAll(pathStr, typeof(Sprite));

                    for (int j = 0; j < sprites.Length; j++)
                    {
                        GALSARENOpenWayItem item = new GALSARENOpenWayItem();
                        item.Name = sprites[j].name;
                        item.shanShu = shanList[i];
                        VirtualCCHelper.SettingDB.boShanList.Add(item);
                    }
                }

                // Screen sash defaults follow the same scheme, but only for leaf counts 2 and 4,
                // and they go into shaShanList.
                List<string> shashanList = new List<string>()
                {
                    "2","4"
                };
                for (int i = 0; i < shashanList.Count; i++)
                {
                    string pathStr = "Textures/SashOpenWay/ScreenSashLeaf/" + shashanList[i] + "/";
                    UnityEngine.Object[] sprites = Resources.LoadAll(pathStr, typeof(Sprite));

                    for (int j = 0; j < sprites.Length; j++)
                    {
                        GALSARENOpenWayItem item = new GALSARENOpenWayItem();
                        item.Name = sprites[j].name;
                        item.shanShu = shashanList[i];
                        VirtualCCHelper.SettingDB.shaShanList.Add(item);
                    }
                }
                // SyncSettingDB runs only on this default path, and only after both lists are
                // filled.
                VirtualCCHelper.SettingDB.SyncSettingDB();
            }
        }
    }

    private void LoadLocalProductCategory()
    {
        // Returns at once if categories are already in memory, so the file is read only while no
        // store exists; the project and ERP colour loaders use the same guard.
        if (VirtualCCHelper.ProductCategoryInfoData != null)
            return;

        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProductCategoryFileName;

        string loadData = LoadFile(fileName);

        if (loadData != "error")
        {
            VirtualCCHelper.ProductCategoryInfoData = JsonUtility.FromJson<GALSARENProductCategoryInfoData>(loadData);
        }
        else
        {
            Debug.Log("Not Found LoadLocalProductCategory File");
            if (VirtualCCHelper.ProductCategoryInfoData == null)
            {
                VirtualCCHelper.ProductCategoryInfoData = new GALSARENProductCategoryInfoData();
                // A fresh object may have no list, so one is created before the three defaults are
                // added.
                if (VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList == null)
                {
                    VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList = new List<GALSARENProductCategoryInfo>();
                }
                // With no file, three root categories (ParentId 0) with ids 101, 102 and 103 are
                // seeded.
                GALSARENProductCategoryInfo productCategoryInfo1 = new GALSARENProductCategoryInfo();
                productCategoryInfo1.Id = 101;
                productCategoryInfo1.ParentId = 0;
                productCategoryInfo1.Name = "平开窗";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo1);

                GALSARENProductCategoryInfo productCategoryInfo2 = new GALSARENProductCategoryInfo();
                productCategoryInfo2.Id = 102;
                productCategoryInfo2.ParentId = 0;
                productCategoryInfo2.Name = "推拉窗";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo2);

                GALSARENProductCategoryInfo productCategoryInfo3 = new GALSARENProductCategoryInfo();
                productCategoryInfo3.Id = 103;
                productCategoryInfo3.ParentId = 0;
                productCategoryInfo3.Name = "折叠窗";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo3);
            }
        }
    }

    private void LoadLocalProjectCategory()
    {
        if (VirtualCCHelper.ProjectCategoryInfoData != null)
            return;

        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProjectCategoryFileName;

        string loadData = LoadFile(fileName);

        if (loadData != "error")
        {
            VirtualCCHelper.ProjectCategoryInfoData = JsonUtility.FromJson<GALSARENProjectCategoryInfoData>(loadData);
        }
        else
        {
            Debug.Log("Not Found LoadLocalProjectCategory File");
            if (VirtualCCHelper.ProjectCategoryInfoData == null)
            {
                // Project categories default to an empty list rather than to seeded entries.
                VirtualCCHelper.ProjectCategoryInfoData = new GALSARENProjectCategoryInfoData();
                if (VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList == null)
                {
                    VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList = new List<GALSARENProjectCategoryInfo>();
                }
            }
        }
    }

    private void LoadLocalERPColorData()
    {
        if (VirtualCCHelper.CurrentERPColorData != null)
            return;

        string fileName = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalERPColorFileName;

        string loadData = LoadFile(fileName);

        // There is no fallback here: when the file is missing, CurrentERPColorData stays null and
        // ColorSetMgr then builds no colour items.
        if (loadData != "error")
        {
            VirtualCCHelper.CurrentERPColorData = JsonUtility.FromJson<JsonERPColor>(loadData);
        }
        else
        {
            Debug.Log("Not Found LoadLocalERPColorData File");
        }
    }

    IEnumerator InitProduct()
    {
        Debug.Log("正在获取产品目录");

        // The catalogue URL template is filled with the agency id.
        string url = string.Format(VirtualCCHelper.GetProductURL, VirtualCCHelper.AgencyId);

        Debug.Log("InitProduct url:" + url);

        WWW getData = new WWW(url);
        yield return getData;

        // On a network error the coroutine only logs, and LoadProductFlag is not set.
        if (getData.error != null)
        {
            Debug.Log("InitProduct error:" + getData.error);
            Debug.Log(getData.error);
        }
        else
        {
            try
            {
                Debug.Log("Produce Http Get");
                //当目录文件中没有产品目录数据时，直接用下载下来的数据实例化产品目录
                if (localProduceData == "error")
                {
                    VirtualCCHelper.ProductInfoData = JsonUtility.FromJson<ProductInfoData>(System.Text.Encoding.UTF8.GetString(getData.bytes));
                    // Saving here means the next LoadLocalProduce finds a file.
                    SyncProduce();
                }
                else
                {
                    ProductInfoData productInfoData = JsonUtility.FromJson<ProductInfoData>(System.Text.Encoding.UTF8.GetString(getData.bytes));
                    ProductInfoData localproduce = JsonUtility.FromJson<ProductInfoData>(localProduceData);

                    // Both sides are parsed and serialised again before comparing, so differences
                    // in whitespace or field order in the raw text do not count as a change; only
                    // a real content difference replaces and saves the catalogue.
                    string test1 = JsonUtility.ToJson(productInfoData);
                    string test2 = JsonUtility.ToJson(localproduce);

                    if (test1 != test2)
                    {
                        Debug.Log("Produce is new");
                        VirtualCCHelper.ProductInfoData = productInfoData;
                        SyncProduce();
                    }
                }

                // Set after either branch completes, including when nothing changed; an exception
                // thrown above skips it.
                VirtualCCHelper.LoadProductFlag = true;               
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    //Sync Loadcata to Localfile
    private void SyncProduce()
    {
        if (VirtualCCHelper.ProductInfoData != null)
        {
            // Writes with FileMode.Create, so an existing file is truncated and fully replaced by
            // the current catalogue as UTF-8 JSON.
            string saveData = JsonUtility.ToJson(VirtualCCHelper.ProductInfoData);

            string prduceFilePath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName;

            FileStream fs = new FileStream(prduceFilePath, FileMode.Create);
            byte[] saveByte = Encoding.UTF8.GetBytes(saveData);
            fs.Write(saveByte, 0, saveByte.Length);

            if (fs != null)
                fs.Close();
        }
    }

    //Read Local File
    private string LoadFile(string fullPath)
    {
        // A missing file yields the sentinel "error" rather than null or an exception; every
        // caller tests for that string.
        FileInfo info = new FileInfo(fullPath);
        if (!info.Exists)
        {
            return "error";
        }

        StreamReader stream = null;

        stream = File.OpenText(fullPath);

        // Reads the whole file as text in one call.
        string result = stream.ReadToEnd();

        stream.Close();
        stream.Dispose();
        return result;
    }
}
