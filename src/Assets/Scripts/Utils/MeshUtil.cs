/*
 * Builds meshes in code. CreateHu makes an object with a Yuan component set to a 60-degree sector
 * of radius 6 with no hole. Yuan builds its sector or ring mesh once in Start, so its settings
 * must be in place before that first frame. DrawPolygon creates its own object and builds a
 * triangle list over the given vertices by indexing them from both ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public static class MeshUtil
    {
        public static GameObject CreateHu()
        {
            var go = new GameObject("hu");
            // RequireComponent on Yuan makes AddComponent also add a MeshRenderer and a
            // MeshFilter.
            Yuan Lihi = go.AddComponent<Yuan>();
            Lihi.Radius = 6;
            // An inner radius of 0 puts every inner point at the centre, so the result is a solid
            // slice rather than a ring.
            Lihi.innerRadius = 0;
            Lihi.angleDegree = 60;
            return go;
        }

        /// <summary>
        /// 三角化多边形
        /// </summary>
        /// <param name="s_Vertives"></param>
        public static void DrawPolygon(Vector3[] s_Vertives)
        {
            GameObject Polygon = new GameObject("tPolygon");
            Polygon.AddComponent<MeshFilter>();
            Polygon.AddComponent<MeshRenderer>();
            Mesh mesh = new Mesh();
            Vector3[] VerticesArray = s_Vertives;
            List<int> TrianglesList = new List<int>();
            // Each step joins edge i to i+1 with the vertex mirrored from the other end. For 4
            // vertices this gives (0,1,3), (1,2,2) and (2,3,1).
            for (int i = 0; i < VerticesArray.Length - 1; i++)
            {
                TrianglesList.Add(i);
                TrianglesList.Add(i + 1);
                TrianglesList.Add(VerticesArray.Length - i - 1);
            }
            mesh.vertices = VerticesArray;
            mesh.triangles = TrianglesList.ToArray();
            // Normals depend on the triangles, so they are recalculated only after the triangle
            // list is assigned.
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
            Polygon.GetComponent<MeshFilter>().mesh = mesh;
        }

        /// <summary>
        /// 用于生成扇形的脚本
        /// </summary>
        [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
        public class Yuan : MonoBehaviour
        {

            /// <summary>
            /// The mesh is built once in Start, so changing the public fields later does not
            /// reshape it.
            /// </summary>
            private MeshFilter meshFilter;
            //半径  
            public float Radius = 6;
            //内半径  
            public float innerRadius = 3;
            //角度  
            public float angleDegree = 360;
            //细分数  
            public int Segments = 60;
            // Use this for initialization  
            private void Start()
            {
                //获取meshfilter组件  
                meshFilter = GetComponent<MeshFilter>();
                //动态生成扇形的mesh  
                meshFilter.mesh = this.CreateMesh(Radius, innerRadius, angleDegree, Segments);
            }

            //创建一个扇形状的Mesh  
            private Mesh CreateMesh(float radius, float innerradius, float angledegree, int segments)
            {
                //顶点数  
                int VerticeCount = segments * 2 + 2;
                //顶点集  
                Vector3[] Vertices = new Vector3[VerticeCount];
                //弧长  
                float ArcAngle = 0.01745329251994329f * angledegree;
                //当前的弧度  
                float curAngle = ArcAngle;
                //每块的角度  
                float changeangle = ArcAngle / segments;
                //循环赋值顶点集合  
                for (int i = 0; i < VerticeCount; i += 2)
                {
                    // The angle starts at the full sweep and drops by one step per pair until it
                    // reaches 0 on the +x axis, in the x-z plane. For 60 degrees and 60 segments
                    // that is 1 degree per step, 61 pairs and 122 vertices.
                    float cosA = Mathf.Cos(curAngle);
                    float sinA = Mathf.Sin(curAngle);
                    //给顶点集合付值  
                    Vertices[i] = new Vector3(radius * cosA, 0, radius * sinA);
                    // Even indices hold the outer points and odd indices the inner points on the
                    // same ray.
                    Vertices[i + 1] = new Vector3(innerradius * cosA, 0, innerradius * sinA);
                    curAngle -= changeangle;
                }
                //三角面集合 每个小块两个面 三角面数为切割数的6倍  
                int triangleCount = segments * 6;
                int[] Triangles = new int[triangleCount];
                int t = 0;
                int j = 0;
                // Each segment is the quad formed by points j and j+1 on one ray and j+2 and j+3
                // on the next. For j = 0 it is split into triangles (0,3,1) and (2,3,0).
                while (t < triangleCount)
                {
                    //三角面存储的是顶点的索引值  
                    //分别设置扇形中每个小块的三角面   
                    Triangles[t] = j; Triangles[t + 1] = j + 3; Triangles[t + 2] = j + 1;
                    Triangles[t + 3] = j + 2; Triangles[t + 4] = j + 3; Triangles[t + 5] = j;
                    t += 6;
                    j += 2;
                }
                //uv集合  
                Vector2[] uv = new Vector2[VerticeCount];
                for (int i = 0; i < VerticeCount; i++)
                {
                    // The UVs map a disc of the given radius onto the unit square. The outer point
                    // (radius, 0, 0) gets (1, 0.5) and the centre gets (0.5, 0.5). radius must not
                    // be zero, or these values become NaN.
                    uv[i] = new Vector2((Vertices[i].x / radius) / 2 + 0.5f, (Vertices[i].z / radius) / 2 + 0.5f);
                }
                //创建一个实例  
                Mesh mesh = new Mesh()
                {
                    //这三个参数用于构成mesh的形状的参数  
                    vertices = Vertices,
                    triangles = Triangles,
                    uv = uv,
                };

                return mesh;
            }
        }
    }
}
