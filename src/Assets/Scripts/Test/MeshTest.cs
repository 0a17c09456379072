/*
 * Draws a green 0.1-radius gizmo sphere at each vertex of this object's mesh.
 */
using UnityEngine;

namespace Assets.Scripts.Test
{
    /// <summary>
    /// 测试绘制mesh方法
    /// </summary>
    public class MeshTest : MonoBehaviour
    {
        void OnDrawGizmos()
        {
            MeshFilter mf = GetComponent<MeshFilter>();
            Mesh mesh = mf.mesh;

            Gizmos.color = Color.green;
            for (int i = 0; i < mesh.vertices.Length; i++)
            {
                // Mesh vertices are in local space, so each is moved into world space before
                // drawing.
                Vector3 position = transform.TransformPoint(mesh.vertices[i]);
                Gizmos.DrawSphere(position, 0.1F);
            }
        }
    }
}
