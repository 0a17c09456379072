/*
 * Draws the object's bounding box as twelve red lines whenever Unity renders the object, using
 * immediate-mode GL and a shared material built on first use. The bounds come from the
 * MeshFilter's mesh if one exists, otherwise from the MeshCollider.
 */
using UnityEngine;

public class ShowBound : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one material and it is built only once.
    /// </summary>
    static Material lineMaterial;

    void OnRenderObject()
    {
        var meshFilter = gameObject.GetComponent<MeshFilter>();
        Bounds bounds = new Bounds();
        if (meshFilter != null)
        {
             bounds = meshFilter.mesh.bounds;
        }
        else
        {
            bounds = gameObject.GetComponent<MeshCollider>().bounds;
        }
        // The eight corners are center ± extents. In each index, bit 2 selects +x, bit 1 selects
        // +y and bit 0 selects +z; p5, for example, is (+x, -y, +z).
        Vector3 p0 = new Vector3(-bounds.extents.x + bounds.center.x, -bounds.extents.y + bounds.center.y, -bounds.extents.z + bounds.center.z);
        Vector3 p1 = new Vector3(-bounds.extents.x + bounds.center.x, -bounds.extents.y + bounds.center.y, bounds.extents.z + bounds.center.z);
        Vector3 p2 = new Vector3(-bounds.extents.x + bounds.center.x, bounds.extents.y + bounds.center.y, -bounds.extents.z + bounds.center.z);
        Vector3 p3 = new Vector3(-bounds.extents.x + bounds.center.x, bounds.extents.y + bounds.center.y, bounds.extents.z + bounds.center.z);
        Vector3 p4 = new Vector3(bounds.extents.x + bounds.center.x, -bounds.extents.y + bounds.center.y, -bounds.extents.z + bounds.center.z);
        Vector3 p5 = new Vector3(bounds.extents.x + bounds.center.x, -bounds.extents.y + bounds.center.y, bounds.extents.z + bounds.center.z);
        Vector3 p6 = new Vector3(bounds.extents.x + bounds.center.x, bounds.extents.y + bounds.center.y, -bounds.extents.z + bounds.center.z);
        Vector3 p7 = new Vector3(bounds.extents.x + bounds.center.x, bounds.extents.y + bounds.center.y, bounds.extents.z + bounds.center.z);

        CreateLineMaterial();
        // Apply the line material
        lineMaterial.SetPass(0);

        // The push and pop keep the matrix change from affecting other GL drawing.
        GL.PushMatrix();
        // Set transformation matrix for drawing to
        // match our transform
        GL.MultMatrix(transform.localToWorldMatrix);

        // Draw lines
        GL.Begin(GL.LINES);
        // GL.LINES takes vertices in pairs. The 24 vertices form 12 edges: the first 8 run along
        // z, the next 8 along y and the last 8 along x.
        GL.Color(Color.red);
        GL.Vertex(p0);
        GL.Vertex(p1);
        GL.Vertex(p2);
        GL.Vertex(p3);
        GL.Vertex(p4);
        GL.Vertex(p5);
        GL.Vertex(p6);
        GL.Vertex(p7);
        GL.Vertex(p0);
        GL.Vertex(p2);
        GL.Vertex(p1);
        GL.Vertex(p3);
        GL.Vertex(p4);
        GL.Vertex(p6);
        GL.Vertex(p5);
        GL.Vertex(p7);
        GL.Vertex(p0);
        GL.Vertex(p4);
        GL.Vertex(p1);
        GL.Vertex(p5);
        GL.Vertex(p2);
        GL.Vertex(p6);
        GL.Vertex(p3);
        GL.Vertex(p7);
        GL.End();
        GL.PopMatrix();
    }

    // Create a simple material to use for drawing the lines
    static void CreateLineMaterial()
    {
        // A Unity object tests false when it is null or destroyed, so the material is rebuilt if
        // it is ever destroyed.
        if (!lineMaterial)
        {
            // Unity has a built-in shader that is useful for drawing
            // simple colored things.
            Shader shader = Shader.Find("Hidden/Internal-Colored");
            lineMaterial = new Material(shader);
            // Keeps the material out of the hierarchy and unsaved with the scene.
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            // Turn on alpha blending
            lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            // Turn backface culling off
            lineMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
            // Turn off depth writes
            lineMaterial.SetInt("_ZWrite", 0);
        }
    }
}
