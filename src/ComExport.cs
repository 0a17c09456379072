/*
 * Exports the GameObject it sits on, with its children, to a model file whose format follows
 * SunHouseHelper.CCModelFileSuffix. A suffix of fbx goes through UnityFBXExporter; anything else
 * is written as OBJ text built by walking the hierarchy depth first between ComObjExport.Start and
 * End. Pressing T, or calling RefrenceGameObject in FBX mode, destroys helper children picked by
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Assets.Comm.Scripts;
using UnityEngine;

public class ComExport : MonoBehaviour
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
        }
    }

    public string DoExport(bool makeSubmeshes)
    {
        // The suffix is lowered before comparing, so "FBX" and "Fbx" also choose FBX.
        if (SunHouseHelper.CCModelFileSuffix.ToLower() == "fbx")
        {
            return DoExportFBX();
        }
        else
        {
            return DoExportObj(makeSubmeshes);
        }
    }

    public void RefrenceGameObject()
    {
        if (SunHouseHelper.CCModelFileSuffix.ToLower() == "fbx")
        {
            UpdateFBXGameobject();
        }
    }

    private string DoExportFBX()
    {
        var go = gameObject;
        var exportLightMaps = false;
        var exportMaterials = false;


        var exportName = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + ".fbx";
        if (!string.IsNullOrEmpty(exportName))
        {
            var succ = UnityFBXExporter.FBXExporter.ExportGameObjToFBX(go, exportName, exportLightMaps, exportMaterials);
            // A failed FBX write returns null instead of a path, so callers must check for null.
            if (succ) return exportName;
        }

        return null;
    }

    private void UpdateFBXGameobject()
    {
        // The true argument includes inactive children, and the result also holds this object, so
        // its own name is matched too.
        var gos = GetComponentsInChildren<Transform>(true);
      
        var lsttemp = new List<GameObject>();
        foreach (var go in gos)
        {
            if (go.name.Contains("HInfo") || go.name.Contains("VInfo") || go.name.Contains("BrickWall") ||
                go.name.Contains("FrameHorizental") || go.name.Contains("FrameVertical") || go.name.Contains("OpenWay")
                || go.name.Contains("LineFrame"))
            {
                lsttemp.Add(go.gameObject);
            }
        }

        // Matches are collected before any are destroyed. Destroy takes effect at the end of the
        // frame, so the objects remain until then.
        for (var i = 0; i < lsttemp.Count; i++) Destroy(lsttemp[i].gameObject);
    }

    private string DoExportObj(bool makeSubmeshes)
    {
        var name = gameObject.name;
        var exportName = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + ".obj";
        Debug.Log(exportName);
        ComObjExport.Start();


        var meshString = new StringBuilder();

        meshString.Append("#" + name + ".obj"
                          + "\n#" + DateTime.Now.ToLongDateString()
                          + "\n#" + DateTime.Now.ToLongTimeString()
                          + "\n#-------"
                          + "\n\n");

        var t = transform;

        var originalPosition = t.position;
        // Only the root is moved to the origin during the export and put back afterwards. Children
        // move with it, and rotation and scale are kept.
        t.position = Vector3.zero;

        // Without submeshes the whole hierarchy shares one group named after the root. With
        // submeshes, processTransform opens a group for each transform.
        if (!makeSubmeshes) meshString.Append("g ").Append(t.name).Append("\n");
        meshString.Append(processTransform(t, makeSubmeshes));

        WriteToFile(meshString.ToString(), exportName);

        t.position = originalPosition;

        ComObjExport.End();
        Debug.Log("Exported Mesh: " + exportName);

        return exportName;
    }

    private static string processTransform(Transform t, bool makeSubmeshes)
    {
        var meshString = new StringBuilder();

        meshString.Append("#" + t.name
                          + "\n#-------"
                          + "\n");

        if (makeSubmeshes) meshString.Append("g ").Append(t.name).Append("\n");

        //This dude has a MeshFilter.
        var mf = t.GetComponent<MeshFilter>();
        if (mf) meshString.Append(ComObjExport.MeshToString(mf, t));
        // Each parent is emitted before its children, in child index order.
        for (var i = 0; i < t.childCount; i++)
            meshString.Append(processTransform(t.GetChild(i), makeSubmeshes));

        return meshString.ToString();
    }

    private static void WriteToFile(string s, string filename)
    {
        // StreamWriter replaces any existing file at the path, and the using block flushes and
        // closes it.
        using (var sw = new StreamWriter(filename))
        {
            sw.Write(s);
        }
    }
}
