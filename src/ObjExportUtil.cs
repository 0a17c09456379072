/*
 * Writes the chosen meshes under the given roots into one uniquely named OBJ and MTL pair.
 * ComObjExport converts each mesh and gathers its materials between Start and End, and the
 * gathered materials are then written as MTL text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 把场景中若干分组导出成一个 OBJ 模型（.obj + .mtl），放在 PathManager.ExportObjPath() 下
/// </summary>
public static class ObjExportUtil
{
    /// <summary>
    /// 导出 roots 及其子物体上所有满足 predicate 的网格到同一个模型里，每个网格一个 g 分组。
    /// 返回模型名（不带扩展名），文件为 &lt;模型名&gt;.obj 和 &lt;模型名&gt;.mtl。
    /// </summary>
    public static string ExportWholeSelectionToSingle(Transform[] roots, Func<MeshFilter, bool> predicate)
    {
        // The "N" format gives 32 hex digits without hyphens, so every export gets a new file
        // name.
        string modelName = "SunHouse_" + Guid.NewGuid().ToString("N");
        string folder = PathManager.ExportObjPath();
        Directory.CreateDirectory(folder);

        // MeshToString runs only between Start and End, and the material list is read before End
        // is called.
        ComObjExport.Start();
        StringBuilder obj = new StringBuilder();
        obj.Append("#").Append(modelName).Append(".obj\n");
        obj.Append("mtllib ").Append(modelName).Append(".mtl\n");
        foreach (Transform root in roots)
        {
            if (root == null)
            {
                continue;
            }
            foreach (MeshFilter meshFilter in root.GetComponentsInChildren<MeshFilter>())
            {
                // A null predicate exports every mesh found.
                if (predicate != null && !predicate(meshFilter))
                {
                    continue;
                }
                // Each mesh gets its own g group named after its game object, so objects with the
                // same name produce repeated group names.
                obj.Append("\ng ").Append(meshFilter.gameObject.name).Append('\n');
                obj.Append(ComObjExport.MeshToString(meshFilter, meshFilter.transform));
            }
        }
        string mtl = MaterialsToString(ComObjExport.MaterialList.Values);
        ComObjExport.End();

        // The obj refers to the mtl by name through mtllib, so both files go into the same folder.
        File.WriteAllText(Path.Combine(folder, modelName + ".obj"), obj.ToString());
        File.WriteAllText(Path.Combine(folder, modelName + ".mtl"), mtl);
        return modelName;
    }

    /// <summary>
    /// .mtl 文本：每个材质一段 newmtl，带贴图的写 map_Kd（贴图名 + .png）
    /// </summary>
    private static string MaterialsToString(IEnumerable<ObjMaterial> materials)
    {
        StringBuilder sb = new StringBuilder();
        foreach (ObjMaterial material in materials)
        {
            sb.Append("newmtl ").Append(material.name).Append('\n');
            // Every material gets the same fixed colors; only the map_Kd line differs.
            sb.Append("Ka 0 0 0\n");
            sb.Append("Kd 1 1 1\n");
            sb.Append("Ks 0 0 0\n");
            sb.Append("d 1\n");
            sb.Append("illum 1\n");
            if (material.mainTexture != null)
            {
                sb.Append("map_Kd ").Append(material.mainTexture.name).Append(".png\n");
            }
            sb.Append('\n');
        }
        return sb.ToString();
    }
}
