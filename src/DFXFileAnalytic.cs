/*
 * Turns a 2D profile cross-section read from a DXF file into an extruded bar mesh on this
 * GameObject. ReadSection loads the outline points, fits them into the requested width and depth
 * box and orders them counter-clockwise. LoadProfile builds two end rings for a straight bar with
 * slanted ends, and LoadProfileArcBar places rings along a circular arc. BuildMesh joins
 * consecutive rings with side quads, optionally caps the first and last ring by triangulating the
 * section, and assigns the mesh, adding a MeshFilter and MeshRenderer if they are missing.
 */
using System.Collections.Generic;
using Assets.Comm.Scripts;
using UnityEngine;

/// <summary>
/// 型材 DXF 解析预制体（MAINDXFREAD.AnalyticGame_G）上的脚本：读入型材截面 DXF，
/// 把截面放进给定的宽、深范围，沿本地 y 轴拉伸成杆件网格（直杆或圆弧杆）。
/// 截面 DXF 的 x 对应杆宽（本地 x），y 对应杆深（本地 z）。
/// 路径相对于 SunHouseHelper.DXFPath（FileHandler 下载 DXF 的位置）。
/// </summary>
public class DFXFileAnalytic : MonoBehaviour
{
    /// <summary>
    /// 圆弧杆每段对应的圆心角（度）
    /// </summary>
    private const float ArcStepDegree = 5f;

    /// <summary>
    /// 直杆：截面放进 x1..x2（宽）、z1..z2（深），从 y1 拉伸到 y2。
    /// 两端按 topOffset / bottomOffset 斜切：截面宽度方向上越往 x2，顶端越往上伸 topOffset、底端越往下伸 bottomOffset
    /// （拼角处内外边长度不同）。flip 为 true 时截面左右翻转；closeEnds 为 true 时封上两端。
    /// </summary>
    public void LoadProfile(string path, FrameProfileStruct profile, bool flip, bool closeEnds)
    {
        // Null means the file is missing or has fewer than three points, and the current mesh is
        // then left as it was.
        List<Vector2> section = ReadSection(path, profile.x1, profile.x2, profile.z1, profile.z2, flip);
        if (section == null)
        {
            return;
        }
        float width = profile.x2 - profile.x1;
        List<Vector3[]> rings = new List<Vector3[]>();
        Vector3[] bottom = new Vector3[section.Count];
        Vector3[] top = new Vector3[section.Count];
        for (int i = 0; i < section.Count; i++)
        {
            Vector2 p = section[i];
            // u is the point's fraction across the width, 0 at x1 and 1 at x2; with y2 = 2,
            // topOffset = 0.1 and u = 0.5 the top vertex sits at y = 2.05. A zero width gives u =
            // 0 and square ends.
            float u = width != 0 ? (p.x - profile.x1) / width : 0;
            bottom[i] = new Vector3(p.x, profile.y1 - profile.bottomOffset * u, p.y);
            top[i] = new Vector3(p.x, profile.y2 + profile.topOffset * u, p.y);
        }
        // With only two rings, BuildMesh makes a single band of side quads from bottom to top.
        rings.Add(bottom);
        rings.Add(top);
        BuildMesh(section, rings, closeEnds);
    }

    /// <summary>
    /// 圆弧杆：弦沿本地 y 从 y1 到 y2，拱高 arcHeight 向 +x 拱起；截面的宽度方向沿圆弧半径方向
    /// （x1 在圆弧上，x2 向外），深度方向 z1..z2 不变。拱高为 0 时按直杆处理。两端封口。
    /// </summary>
    public void LoadProfileArcBar(string path, FrameProfileArcBarStruct profile, bool flip)
    {
        // The radius formula divides by 2h, so a near-zero arch height is built as a straight bar
        // with both ends capped.
        if (Mathf.Abs(profile.arcHeight) < 1e-6f)
        {
            LoadProfile(path, new FrameProfileStruct(profile.x1, profile.x2, profile.y1, profile.y2, profile.z1, profile.z2), flip, true);
            return;
        }
        List<Vector2> section = ReadSection(path, profile.x1, profile.x2, profile.z1, profile.z2, flip);
        if (section == null)
        {
            return;
        }
        float chord = profile.y2 - profile.y1;
        float h = profile.arcHeight;
        // 由弦长和拱高求半径；圆心在弦的中垂线上，离弦 h - r
        float radius = (chord * chord / 4 + h * h) / (2 * h);
        // The center sits at the chord's mid y, shifted along x so that the arc's apex lands at x1
        // + h; with r = 1.25 and h = 0.5 it lies at x1 - 0.75.
        Vector2 center = new Vector2(profile.x1 + h - radius, (profile.y1 + profile.y2) / 2);
        float halfAngle = (float)System.Math.Asin(Mathf.Clamp(chord / 2 / radius, -1f, 1f));
        // An arch higher than the radius makes the arc more than a semicircle, so the half angle
        // is taken on the far side; chord 2 and h 1.5 give r ≈ 1.083 and a half angle of 180 -
        // 67.4 = 112.6 degrees.
        if (h > Mathf.Abs(radius))
        {
            halfAngle = Mathf.PI - halfAngle;
        }
        // One segment per 5 degrees, with at least 2; r 1.25 and chord 2 give a half angle of
        // asin(0.8) = 53.13 degrees, so ceil(106.26 / 5) = 22 segments and 23 rings.
        int steps = System.Math.Max(2, Mathf.CeilToInt(2 * halfAngle * Mathf.Rad2Deg / ArcStepDegree));
        List<Vector3[]> rings = new List<Vector3[]>();
        for (int k = 0; k <= steps; k++)
        {
            // Angle 0 points along +x toward the apex, and the rings sweep symmetrically from
            // -halfAngle to +halfAngle.
            float angle = -halfAngle + 2 * halfAngle * k / steps;
            Vector2 dir = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
            Vector3[] ring = new Vector3[section.Count];
            for (int i = 0; i < section.Count; i++)
            {
                Vector2 p = section[i];
                // The section's x offset from x1 is added to the radius, so x1 lies on the arc and
                // the rest of the width lies outward, while section y becomes local z.
                Vector2 onArc = center + dir * (radius + (p.x - profile.x1));
                ring[i] = new Vector3(onArc.x, onArc.y, p.y);
            }
            rings.Add(ring);
        }
        BuildMesh(section, rings, true);
    }

    /// <summary>
    /// 读截面并缩放平移到 x1..x2、z1..z2 的范围；截面统一为逆时针。读不到时返回 null。
    /// </summary>
    private List<Vector2> ReadSection(string path, float x1, float x2, float z1, float z2, bool flip)
    {
        string fullPath = SunHouseHelper.DXFPath + path;
        if (!System.IO.File.Exists(fullPath))
        {
            Debug.Log("型材文件不存在:" + fullPath);
            return null;
        }
        List<Vector3> points = DxfExtension.GetPoints(fullPath);
        // Fewer than three points enclose no area, so the section is rejected.
        if (points.Count < 3)
        {
            return null;
        }
        Bounds bounds = BoundsExtension.GetBounds(points);
        List<Vector2> section = new List<Vector2>();
        foreach (Vector3 p in points)
        {
            // Points are normalized to 0..1 within their DXF bounds and then mapped onto the
            // target box, so the profile's drawn size is discarded. A zero extent on an axis puts
            // every point at x1 or z1.
            float u = bounds.size.x > 0 ? (p.x - bounds.min.x) / bounds.size.x : 0;
            float v = bounds.size.y > 0 ? (p.y - bounds.min.y) / bounds.size.y : 0;
            if (flip)
            {
                u = 1 - u;
            }
            section.Add(new Vector2(x1 + u * (x2 - x1), z1 + v * (z2 - z1)));
        }
        // The shoelace sum is twice the signed area and is positive for counter-clockwise order;
        // the square (0,0),(0,1),(1,1),(1,0) gives -2 and is reversed. The check follows the flip
        // because mirroring reverses the winding.
        float area = 0;
        for (int i = 0; i < section.Count; i++)
        {
            Vector2 a = section[i];
            Vector2 b = section[(i + 1) % section.Count];
            area += a.x * b.y - b.x * a.y;
        }
        if (area < 0)
        {
            section.Reverse();
        }
        return section;
    }

    /// <summary>
    /// 相邻两圈截面之间连侧面；closeEnds 时首尾两圈用截面三角剖分封口。结果放到本物体的 MeshFilter。
    /// </summary>
    private void BuildMesh(List<Vector2> section, List<Vector3[]> rings, bool closeEnds)
    {
        int n = section.Count;
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        for (int r = 0; r < rings.Count - 1; r++)
        {
            for (int i = 0; i < n; i++)
            {
                // Each side quad gets four vertices of its own, so RecalculateNormals yields
                // per-face normals and hard edges at the profile corners.
                int j = (i + 1) % n;
                int start = vertices.Count;
                vertices.Add(rings[r][i]);
                vertices.Add(rings[r][j]);
                vertices.Add(rings[r + 1][j]);
                vertices.Add(rings[r + 1][i]);
                triangles.AddRange(new[] { start, start + 2, start + 1, start, start + 3, start + 2 });
            }
        }
        if (closeEnds)
        {
            // The cap is triangulated on the flat section, and its vertices are mapped back to
            // section indices by exact Vector3 equality; duplicate section points resolve to the
            // last such index.
            List<Vector3> flat = section.ConvertAll(p => new Vector3(p.x, p.y, 0));
            var capTriangles = graphUtils.GetAllTriangles(new List<List<Vector3>> { flat });
            Dictionary<Vector3, int> index = new Dictionary<Vector3, int>();
            for (int i = 0; i < n; i++)
            {
                index[flat[i]] = i;
            }
            Vector3[] first = rings[0];
            Vector3[] last = rings[rings.Count - 1];
            foreach (var tri in capTriangles)
            {
                int a = index[tri.Q0.data];
                int b = index[tri.Q1.data];
                int c = index[tri.Q2.data];
                int s = vertices.Count;
                vertices.Add(first[a]);
                vertices.Add(first[b]);
                vertices.Add(first[c]);
                triangles.AddRange(new[] { s, s + 1, s + 2 });
                s = vertices.Count;
                vertices.Add(last[a]);
                vertices.Add(last[b]);
                vertices.Add(last[c]);
                // The far cap uses the reverse winding of the near cap, so the two caps face
                // opposite ways.
                triangles.AddRange(new[] { s, s + 2, s + 1 });
            }
        }

        Mesh mesh = new Mesh();
        mesh.name = "Profile";
        mesh.SetVertices(vertices);
        mesh.SetTriangles(triangles, 0);
        // Normals are derived from the triangle winding, so they are computed after the triangles
        // are set.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }
        if (GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
        // Loading again on the same object replaces the mesh in this filter.
        meshFilter.mesh = mesh;
    }
}
