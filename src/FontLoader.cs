/*
 * Starts the download of four font bundles to local paths when the component wakes and later uses
 * them to build 3D text meshes. Awake fills the platform folder into each URL and the root folder
 * into each path, then queues each pair with DownloadManager. CreateTextModel loads the chosen
 * bundle from PathManager.VtextPath() and registers its first TextAsset as FlyingText font data.
 * It builds the text object and parents it here, then unloads the bundle and removes the font data
 * again. fontNames, urls and paths are kept index-aligned.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.House.Scripts.Net;

/// <summary>
/// 加载字体库
/// </summary>
public class FontLoader : MonoBehaviour
{
    //字体库
    AssetBundle asset;

    FlyingText ft;

    /// <summary>
    /// The order must match urls and paths; fontIndex in CreateTextModel indexes this list.
    /// </summary>
    List<string> fontNames = new List<string>() { "yahei", "simkai", "simsum", "simfang" };

    List<string> urls = new List<string>() {
        "http://files.example/Client_Resouces/Font/{0}/yahei",
        "http://files.example/Client_Resouces/Font/{0}/simkai",
        "http://files.example/Client_Resouces/Font/{0}/simsum",
        "http://files.example/Client_Resouces/Font/{0}/simfang"
    };
    List<string> paths = new List<string>() {
        "{0}/LocalDB/HouseVtextPath/yahei",
        "{0}/LocalDB/HouseVtextPath/simkai",
        "{0}/LocalDB/HouseVtextPath/simsum",
        "{0}/LocalDB/HouseVtextPath/simfang"
    };

    void Awake()
    {
        //不删除字体库
        DontDestroyOnLoad(gameObject);

        // Formats the templates in place, so the lists hold finished URLs and paths after Awake.
        for (int i = 0; i < urls.Count; i++)
        {
            // macOS also downloads from the "Windows" folder.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer ||      //目前只能在windows上用所以这里做了个判断
            Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            {
                urls[i] = string.Format(urls[i], "Windows");
                string s = Application.dataPath;
                // Drops the last path segment, e.g. "C:/Game/Game_Data" becomes "C:/Game".
                s = s.Substring(0, s.LastIndexOf("/"));
                paths[i] = string.Format(paths[i], s);
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                urls[i] = string.Format(urls[i], "Ios");
                paths[i] = string.Format(paths[i], Application.persistentDataPath);
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                urls[i] = string.Format(urls[i], "Android");
                paths[i] = string.Format(paths[i], Application.persistentDataPath);
            }

            DownloadManager.Download(urls[i], paths[i]);
        }
    }

    //生成字体模型
    public GameObject CreateTextModel(int fontIndex, string text, Material _faceMat, Material _edgeMat)
    {
        //如果字体是第一次加载
        if (asset == null)
        {
            asset = AssetBundle.LoadFromFile(PathManager.VtextPath() + fontNames[fontIndex]);
        }
        //当前加载的字库不是所需要的字库
        else if (asset.name != fontNames[fontIndex])
        {
            // Unload(true) also destroys objects already loaded from the old bundle.
            asset.Unload(true);
            asset = AssetBundle.LoadFromFile(PathManager.VtextPath() + fontNames[fontIndex]); ;
        }

        // Only the first TextAsset in the bundle is used as the font file.
        TextAsset[] t = asset.LoadAllAssets<TextAsset>();
        FlyingText3D.FontData data = new FlyingText3D.FontData()
        {
            ttfFile = t[0],
            fontName = fontNames[fontIndex]
        };
        // The font data is added only for this build and is removed again at the end.
        FlyingText.instance.m_fontData.Add(data);
        FlyingText.instance.Initialize();
        FlyingText.useEdgeMaterial = true;
        FlyingText.anchor = TextAnchor.MiddleCenter;
        FlyingText.zAnchor = FlyingText3D.ZAnchor.Back;
        //生成文字
        GameObject o = FlyingText.GetObject(text, _faceMat, _edgeMat, 2.0f, 0.25f, 5);
        // Unity sizes a newly added BoxCollider to the object's mesh bounds.
        o.AddComponent<BoxCollider>();
        o.transform.parent = this.transform;

        //生成完成 卸载由于加载字体带来的资源占用和冲突
        if (asset != null)
        {
            // asset is reset to null, so each call loads its bundle afresh.
            asset.Unload(true);
            asset = null;
        }
        FlyingText.instance.m_fontData.Remove(data);

        return o;
    }
}
