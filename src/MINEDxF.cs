/*
 * Reads a DXF file as a stream of group-code and value pairs, looks for the ENTITIES section, and
 * inside it collects each entity's pairs up to the next code-0 pair. LINE, LWPOLYLINE and CIRCLE
 * groups become child objects with a LineRenderer, are filled from their codes and are drawn.
 * EntityObjects holds these children, so OnDisable destroys them and the next OnEnable reads the
 * file again.
 */
using System.Collections.Generic;
using System.IO;
using DXFReader;
using UnityEngine;

/// <summary>
/// DXF 读写演示：读取 FilePath 指向的 DXF，把 ENTITIES 段中的直线、轻量多段线和圆
/// 逐个生成为本物体下的 LINE / LWPOLYLINE / CIRCLE 物体（各带一个 LineRenderer）并画出来。
/// 其他实体跳过。组码值按原样（含前导空格）存入各实体的字符串字段。
/// </summary>
public class MINEDxF : MonoBehaviour
{
    public string FilePath;

    /// <summary>
    /// 读出的实体物体
    /// </summary>
    public List<GameObject> EntityObjects = new List<GameObject>();

    void OnEnable()
    {
        // The empty-list check keeps a second read from duplicating objects that still exist.
        if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath) && EntityObjects.Count == 0)
        {
            Read(FilePath);
        }
    }

    void OnDisable()
    {
        // The list is cleared at once even though Destroy finishes later, so a following OnEnable
        // reads again.
        EntityObjects.ForEach(obj => Destroy(obj));
        EntityObjects.Clear();
    }

    public void Read(string path)
    {
        using (DiskFile file = new DiskFile(path))
        {
            Property p = file.Next();
            bool inEntities = false;
            while (p != null)
            {
                // Only the name comparisons use trimmed text; the entity fields receive the raw
                // values.
                string value = p.Value == null ? string.Empty : p.Value.Trim();
                // A code-2 pair named ENTITIES starts the entity scan; the code-0 SECTION pair
                // before it was skipped because the scan was off.
                if (p.Code == 2 && value == "ENTITIES")
                {
                    inEntities = true;
                    p = file.Next();
                    continue;
                }
                // ENDSEC turns the scan off, and the check below then skips this pair too.
                if (p.Code == 0 && value == "ENDSEC")
                {
                    inEntities = false;
                }
                if (!inEntities || p.Code != 0)
                {
                    p = file.Next();
                    continue;
                }
                // Every pair up to the next code 0 belongs to this entity; that code-0 pair is
                // kept in next rather than consumed.
                List<Property> group = new List<Property>();
                Property next = file.Next();
                while (next != null && next.Code != 0)
                {
                    group.Add(next);
                    next = file.Next();
                }
                switch (value)
                {
                    case "LINE": CreateLine(group); break;
                    case "LWPOLYLINE": CreateLwpolyLine(group); break;
                    case "CIRCLE": CreateCircle(group); break;
                }
                // The pair that ended the group, another entity or ENDSEC, becomes the current
                // pair and is examined on the next pass.
                p = next;
            }
        }
    }

    /// <summary>
    /// Creates a named child under this object, registers it in EntityObjects for cleanup, adds the
    /// entity component and copies codes 8, 6 and 62 into _Layer, _LineType and _Color.
    /// </summary>
    private T CreateEntity<T>(string name, List<Property> group) where T : ENTITIES
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(transform, false);
        EntityObjects.Add(obj);
        T entity = obj.AddComponent<T>();
        foreach (Property prop in group)
        {
            switch (prop.Code)
            {
                case 8: entity._Layer = prop.Value; break;
                case 6: entity._LineType = prop.Value; break;
                case 62: entity._Color = prop.Value; break;
            }
        }
        return entity;
    }

    private void CreateLine(List<Property> group)
    {
        LINE line = CreateEntity<LINE>("LINE", group);
        line.Line = line.gameObject.AddComponent<LineRenderer>();
        line.Line.SetVertexCount(2);
        foreach (Property prop in group)
        {
            switch (prop.Code)
            {
                case 39: line.Line_Thickness = prop.Value; break;
                case 10: line.Line_Start_x = prop.Value; break;
                case 20: line.Line_Start_Y = prop.Value; break;
                case 30: line.Line_Start_Z = prop.Value; break;
                case 11: line.Line_Endpoint_x = prop.Value; break;
                case 21: line.Line_Endpoint_Y = prop.Value; break;
                case 31: line.Line_Endpoint_Z = prop.Value; break;
            }
        }
        line.V_Line_DataDraw();
    }

    private void CreateLwpolyLine(List<Property> group)
    {
        LWPOLYLINE line = CreateEntity<LWPOLYLINE>("LWPOLYLINE", group);
        line.Line = line.gameObject.AddComponent<LineRenderer>();
        List<string> xs = new List<string>();
        List<string> ys = new List<string>();
        foreach (Property prop in group)
        {
            switch (prop.Code)
            {
                case 90: line.LwpolyLine_Vertex = prop.Value; break;
                case 70: line.LwpolyLine_The_line_marking = prop.Value; break;
                case 43: line.LwpolyLine_Fixed_Width = prop.Value; break;
                case 38: line.LwpolyLine_Elevation = prop.Value; break;
                case 39: line.LwpolyLine_Thickness = prop.Value; break;
                // Codes 10 and 20 repeat once per vertex, so x and y values are collected in file
                // order and paired by index.
                case 10: xs.Add(prop.Value); break;
                case 20: ys.Add(prop.Value); break;
            }
        }
        // 顶点数组由实体按顶点数和闭合标记分配，再填入坐标
        line.V_PointLangNew();
        // Copying stops at the shorter of the read list and the allocated array, so a vertex count
        // that disagrees with the number of pairs cannot overrun either.
        for (int i = 0; i < xs.Count && i < line.LwpolyLine_Vertex_x.Length; i++)
        {
            line.LwpolyLine_Vertex_x[i] = xs[i];
        }
        for (int i = 0; i < ys.Count && i < line.LwpolyLine_Vertex_Y.Length; i++)
        {
            line.LwpolyLine_Vertex_Y[i] = ys[i];
        }
        line.V_LwpolyLine_DataDraw();
    }

    private void CreateCircle(List<Property> group)
    {
        CIRCLE circle = CreateEntity<CIRCLE>("CIRCLE", group);
        circle.Line = circle.gameObject.AddComponent<LineRenderer>();
        foreach (Property prop in group)
        {
            switch (prop.Code)
            {
                case 39: circle.CIRCLE_Thickness = prop.Value; break;
                case 10: circle.CIRCLE_Point_x = prop.Value; break;
                case 20: circle.CIRCLE_Point_Y = prop.Value; break;
                case 30: circle.CIRCLE_Point_Z = prop.Value; break;
                case 40: circle.CIRCLE_Radius = prop.Value; break;
            }
        }
        circle.V_CIRCLE_DataDraw();
    }
}
