/*
 * Turns MeshFilters into OBJ text with static counters, so strings from several calls can be
 * concatenated into one file. Start clears the counters and MaterialList, and End clears only the
 * counters, so the material table stays readable for the .mtl after End. The state is static, so
 * two exports must not interleave.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// 网格转 OBJ 文本。一次导出从 Start 开始、到 End 结束：期间多次调用 MeshToString 时，
/// 面的顶点序号接着前面已写出的顶点往后排，用到的材质记在 MaterialList 里供写 .mtl。
/// </summary>
public static class ComObjExport
{
    /// <summary>
    /// These count the v, vn and vt lines already written in this export and shift each later
    /// mesh's 1-based face indices past them.
    /// </summary>
    private static int vertexOffset;
    private static int normalOffset;
    private static int uvOffset;

    /// <summary>
    /// 本次导出用到的材质，按材质名
    /// </summary>
    internal static Dictionary<string, ObjMaterial> MaterialList = new Dictionary<string, ObjMaterial>();

    /// <summary>
    /// 开始一次导出：序号从 1 重新开始，清空材质表
    /// </summary>
    public static void Start()
    {
        vertexOffset = 0;
        normalOffset = 0;
        uvOffset = 0;
        MaterialList.Clear();
    }

    /// <summary>
    /// 结束一次导出
    /// </summary>
    public static void End()
    {
        vertexOffset = 0;
        normalOffset = 0;
        uvOffset = 0;
    }

    /// <summary>
    /// 把网格写成 OBJ 的 v/vn/vt/usemtl/f 行。顶点和法线按 t 变到世界坐标；
    /// OBJ 是右手坐标系，所以 x 取反、每个三角形的顶点顺序反过来。
    /// 每个子网格一个 usemtl，材质取同一物体上渲染器的对应材质，没有时为 default。
    /// </summary>
    public static string MeshToString(MeshFilter mf, Transform t)
    {
        Mesh mesh = mf.sharedMesh;
        StringBuilder sb = new StringBuilder();
        if (mesh == null)
        {
            return string.Empty;
        }
        Vector3[] vertices = mesh.vertices ?? new Vector3[0];
        Vector3[] normals = mesh.normals ?? new Vector3[0];
        Vector2[] uvs = mesh.uv ?? new Vector2[0];

        foreach (Vector3 lv in vertices)
        {
            Vector3 wv = t.TransformPoint(lv);
            sb.Append("v ").Append(F(-wv.x)).Append(' ').Append(F(wv.y)).Append(' ').Append(F(wv.z)).Append('\n');
        }
        sb.Append('\n');
        foreach (Vector3 ln in normals)
        {
            Vector3 wn = t.TransformDirection(ln);
            sb.Append("vn ").Append(F(-wn.x)).Append(' ').Append(F(wn.y)).Append(' ').Append(F(wn.z)).Append('\n');
        }
        sb.Append('\n');
        foreach (Vector2 uv in uvs)
        {
            sb.Append("vt ").Append(F(uv.x)).Append(' ').Append(F(uv.y)).Append('\n');
        }

        Material[] materials = null;
        Renderer renderer = mf.GetComponent<Renderer>();
        if (renderer != null)
        {
            materials = renderer.sharedMaterials;
        }
        // Normals or uvs count only when there is exactly one per vertex; otherwise the face
        // entries leave them out.
        bool hasNormals = normals.Length == vertices.Length && normals.Length > 0;
        bool hasUVs = uvs.Length == vertices.Length && uvs.Length > 0;
        for (int sub = 0; sub < mesh.subMeshCount; sub++)
        {
            Material material = materials != null && sub < materials.Length ? materials[sub] : null;
            string materialName = material != null ? material.name : "default";
            sb.Append('\n').Append("usemtl ").Append(materialName).Append('\n');
            // A material name seen on an earlier submesh or mesh keeps its first entry, including
            // that entry's texture.
            if (!MaterialList.ContainsKey(materialName))
            {
                ObjMaterial objMaterial = new ObjMaterial();
                objMaterial.name = materialName;
                objMaterial.mainTexture = material != null ? material.mainTexture : null;
                MaterialList[materialName] = objMaterial;
            }

            int[] triangles = mesh.GetTriangles(sub);
            // The condition i + 2 < Length skips a trailing index group that is shorter than
            // three.
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                // The order i+1, i, i+2 flips the winding to match the negated x. For example,
                // triangle 0,1,2 of the first mesh, without normals or uvs, becomes f 2 1 3.
                sb.Append("f ")
                  .Append(Face(triangles[i + 1], hasUVs, hasNormals)).Append(' ')
                  .Append(Face(triangles[i], hasUVs, hasNormals)).Append(' ')
                  .Append(Face(triangles[i + 2], hasUVs, hasNormals)).Append('\n');
            }
        }

        // The counters grow by the lines actually written, even when faces left normals or uvs
        // out, because those vn and vt lines are still in the file.
        vertexOffset += vertices.Length;
        normalOffset += normals.Length;
        uvOffset += uvs.Length;
        return sb.ToString();
    }

    private static string Face(int index, bool hasUVs, bool hasNormals)
    {
        // For example, after a first mesh with 4 vertices, index 0 of the next mesh becomes 5, and
        // with uvs and normals it is written 5/5/5.
        int v = index + 1 + vertexOffset;
        if (hasUVs && hasNormals)
        {
            return v + "/" + (index + 1 + uvOffset) + "/" + (index + 1 + normalOffset);
        }
        if (hasNormals)
        {
            return v + "//" + (index + 1 + normalOffset);
        }
        if (hasUVs)
        {
            return v + "/" + (index + 1 + uvOffset);
        }
        return v.ToString();
    }

    private static string F(float value)
    {
        // -0 写成 0
        if (value == 0)
        {
            value = 0;
        }
        // InvariantCulture keeps the decimal point as a dot; the format keeps up to six decimals
        // and drops trailing zeros, so 1.5f prints as 1.5.
        return value.ToString("0.######", CultureInfo.InvariantCulture);
    }
}
