/*
 * Reads the XML text asset "XML/FramesConfig" from Resources and builds a list of FrameItem from
 * the children of its /Root element. The constructor does the loading and parsing, so the first
 * GetInstance call bears the cost and later calls reuse the same list. Each element's Group
 * attribute maps to a FrameGroupEnum value, and its FrameName is split to get the type and icon
 * names.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

namespace Assets.Scripts.Comm
{
public class FramesConfig  {
    /// <summary>
    /// 保存XML文件名
    /// </summary>
    string FileName = "FramesConfig";
    /// <summary>
    /// 存放所有控件列表
    /// </summary>
    private List<FrameItem> framesList = null;

    public List<FrameItem> FramesList
    {
        get { return framesList; }
        set { framesList = value; }
    }

    XmlDocument doc = null;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public FramesConfig()
    {
        doc = new XmlDocument();
        // With no resolver, external entities and DTDs referenced by the XML are not fetched while
        // loading.
        doc.XmlResolver = null;
        // If the asset is missing, Resources.Load returns null and reading bytes throws.
        TextAsset textAsset = Resources.Load<TextAsset>("XML/" + FileName);
        using (MemoryStream ms = new MemoryStream(textAsset.bytes))
        {
            doc.Load(ms);
        }
        InitXML();
    }

    private static FramesConfig instance;
    /// <summary>
    /// There is no locking, so the instance is created lazily on the first call.
    /// </summary>
    public static FramesConfig GetInstance()
    {
        if(instance == null)
        {
            instance = new FramesConfig();
        }
        return instance;
    }
    private void InitXML()
    {
        if(framesList == null)
        {
            framesList = new List<FrameItem>();
        }
        XmlElement root = (XmlElement)doc.SelectSingleNode("/Root");
        // Each child node is cast to XmlElement, so a comment or text node under Root throws an
        // InvalidCastException.
        foreach (XmlElement ele in root)
        {
            FrameItem item = new FrameItem();
            // A missing or non-numeric ID makes int.Parse throw, which aborts the whole load.
            item.id = int.Parse(ele.GetAttribute("ID"));
            item.group = ele.GetAttribute("Group");
            if (item.group == "三边形")
            {
                item.groupEnum = FrameGroupEnum.FrameThree;
            }else if (item.group == "四边形")
            {
                item.groupEnum = FrameGroupEnum.FrameFour;
            }
            else if (item.group == "五边形")
            {
                item.groupEnum = FrameGroupEnum.FrameFive;
            }
            else if (item.group == "六边形")
            {
                item.groupEnum = FrameGroupEnum.FrameSix;
            }
            else if (item.group == "弧形")
            {
                item.groupEnum = FrameGroupEnum.FrameArc;
            }
            else
            {
                // Any group text other than the five names above, including an empty one, falls to
                // FrameOther.
                item.groupEnum = FrameGroupEnum.FrameOther;
            }
            item.description = ele.GetAttribute("Description");
            string frameName = ele.GetAttribute("FrameName");
            item.frameName = frameName;
            // For example, "frame_heart" splits to ["frame","heart"], so both names become
            // "heart". Any other segment count leaves both names null.
            string[] arr = frameName.Split(new string[] { "_" },StringSplitOptions.RemoveEmptyEntries);
            if(arr.Length == 2)
            {
                item.frameTypeName = arr[1];
                item.iconName = arr[1];
            }
            framesList.Add(item);
        }
    }

}
}
