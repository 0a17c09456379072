/*
 * Holds a colour response parsed from JSON (code, message, a single item or a list) and writes the
 * shared colour data to a local file. SyncData serializes VirtualCCHelper.CurrentERPColorData, not
 * the instance it is called on, with JsonUtility and overwrites the configured file with the UTF-8
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// ERP颜色表结构
/// </summary>
[Serializable]
public class JsonERPColor
{
    [SerializeField]
    public int code;

    [SerializeField]
    public string message;

    [SerializeField]
    public string jsonData;

    [SerializeField]
    public JsonERPColorItem data;

    [SerializeField]
    public List<JsonERPColorItem> dataList;

    public JsonERPColor()
    {
    }

    /// <summary>
    /// 同步文件取到内存
    /// </summary>
    public void SyncData()
    {
        // When the shared data is null nothing is written, and any existing file is left
        // untouched.
        if (Assets.Scripts.Comm.VirtualCCHelper.CurrentERPColorData != null)
        {
            string json = JsonUtility.ToJson(Assets.Scripts.Comm.VirtualCCHelper.CurrentERPColorData);

            // The path is a plain concatenation; no separator is inserted between the folder path
            // and the file name.
            string jsonFile = Assets.Scripts.Comm.VirtualCCHelper.ConfigFolderPath + Assets.Scripts.Comm.VirtualCCHelper.LocalERPColorFileName;
            // FileMode.Create truncates an existing file or creates a new one, and
            // Encoding.UTF8.GetBytes adds no byte-order mark.
            FileStream fs = new FileStream(jsonFile, FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
            fs.Write(data, 0, data.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}

/// <summary>
/// ERP颜色表
/// </summary>
[Serializable]
public class JsonERPColorItem
{
    [SerializeField]
    public int id;

    [SerializeField]
    public int app_id;

    [SerializeField]
    public int domain_id;

    [SerializeField]
    public int creator_id;

    [SerializeField]
    public string name;

    [SerializeField]
    public string url;

    [SerializeField]
    public string created_at;

    [SerializeField]
    public string updated_at;

    public JsonERPColorItem(int id, int app_id, int domain_id, int creator_id, string name, string url, string created_at, string updated_at)
    {
        this.id = id;
        this.app_id = app_id;
        this.domain_id = domain_id;
        this.creator_id = creator_id;
        this.name = name;
        this.url = url;
        this.created_at = created_at;
        this.updated_at = updated_at;
    }
}
