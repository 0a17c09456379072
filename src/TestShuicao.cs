/*
 * Loads points from a DXF file at a hard-coded absolute path and keeps only part of them. Start
 * places a sphere and a numbered TextMesh at each point scaled by 1000. OnRenderObject then draws
 * a yellow line strip through the same scaled points every frame. Start must succeed before
 * rendering, because the drawing reads both the point list and the material it fills in.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

//用来测试水草
public class TestShuiCao : MonoBehaviour
{
    /// <summary>
    /// Raw points as GetPoints returns them. They are multiplied by 1000 wherever they are used,
    /// both for spheres and for lines.
    /// </summary>
    private List<Vector3> XingCai;

    Material mat;
    void Start()
    {
        // Resources.Load returns null if no material exists at this path inside a Resources
        // folder.
        mat = Resources.Load<Material>("Materials/mat_White");
        var str = @"D:/Documents/UnityProjects/lanrerel/LanreRel/LocalDB/DXF/SYBT/shuicao1.dxf";

        XingCai = str.GetPoints();
        // RemoveRange drops 135 entries starting at index 16. This keeps points 0 to 15 and any
        // beyond index 150, and it throws if the list has fewer than 151 points.
        XingCai.RemoveRange(16, 135);
        for (int i = 0; i < XingCai.Count; i++)
        {
            // For example, a point (0.5, 0.2, 0) becomes (500, 200, 0).
            var item = XingCai[i] * 1000;
            var go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            go.transform.position = item;
            // The Z scale of -0.1 mirrors the sphere on Z; on a sphere this changes only its face
            // winding, not its shape.
            go.transform.localScale = new Vector3(1, 1, -1) * 0.1f;
            go.transform.rotation = Quaternion.identity;
            // The GameObject is named by its index so that the label and the hierarchy entry match
            // the point's position in the list.
            GameObject empty = new GameObject(i.ToString());
            TextMesh textMesh = empty.AddComponent<TextMesh>();
            textMesh.text = string.Format(i.ToString());
            textMesh.transform.position = item;
            textMesh.transform.localScale = Vector3.one * 0.2f;
            textMesh.transform.rotation = Quaternion.identity;
            textMesh.alignment = TextAlignment.Center;

            textMesh.fontSize = 50;
        }
    }
    void Update()
    {
    }

    /// <summary>
    /// GL calls in OnRenderObject draw immediately for each camera. The material pass must be set
    /// first, or the lines render with whatever state was last active.
    /// </summary>
    void OnRenderObject()
    {
        mat.SetPass(0);
        // Wireframe is switched on only for this draw and reset at the end, so other rendering is
        // unaffected.
        GL.wireframe = true;
        GL.Color(new Color(1, 1, 0, 0.8f));
        GL.PushMatrix();
        // LINE_STRIP joins consecutive points. The list order therefore decides the path, and the
        // strip is not closed back to the first point.
        GL.Begin(GL.LINE_STRIP);
        for (int i = 0; i < XingCai.Count; i++)
        {
            GL.Vertex(XingCai[i] * 1000);
        }
        GL.End();
        GL.PopMatrix();

        GL.wireframe = false;
    }
}
