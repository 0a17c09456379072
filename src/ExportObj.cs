/*
 * Strips marker-named children from this object and writes its hierarchy to an FBX file. Pressing
 * T detaches and destroys each descendant whose name contains one of several markers, then exports
 * through FBXExporter to test.fbx in the working directory, returning that path or null on
 * failure.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using UnityFBXExporter;

public class ExportObj : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            UpdateFBXGameobject();
            DoExport(true);
        }
    }

    public string DoExport(bool makeSubmeshes)
    {
        return DoExportFBX();
    }

    public void RefrenceGameObject()
    {
        UpdateFBXGameobject();
    }

    //导出FBX格式
    private string DoExportFBX()
    {
        GameObject go = gameObject;
        bool fbxAsAscii = false;
        bool embedTextures = false;
        string path = Path.Combine(Environment.CurrentDirectory, "test.fbx");
        string finalPath = null;

        if (path != null && path.Length != 0)
        {
            bool result = FBXExporter.ExportGameObjToFBX(go, path, fbxAsAscii, embedTextures);
            if (result)
            {
                finalPath = path;
            }
        }
        return finalPath;
    }

    private void UpdateFBXGameobject()
    {
        // True includes inactive children; the array also holds this object's own transform, so a
        // matching root name is removed too.
        Transform[] childTransform = GetComponentsInChildren<Transform>(true);
        List<GameObject> childGos = new List<GameObject>();
        foreach (var item in childTransform)
        {
            if (item.name.Contains("HInfo") || item.name.Contains("VInfo") || item.name.Contains("BrickWall")
                || item.name.Contains("FrameHorizental") || item.name.Contains("FrameVertical") || item.name.Contains("OpenWay")
                || item.name.Contains("LineFrame"))
            {
                childGos.Add(item.gameObject);
            }
        }
        for (int i = 0; i < childGos.Count; i++)
        {
            // Destroy only takes effect after the current frame, so detaching first keeps these
            // objects out of the export that Update runs straight after.
            childGos[i].transform.SetParent(null, false);
            Destroy(childGos[i].gameObject);
        }
    }
}
