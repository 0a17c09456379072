/*
 * Keeps a 2D outline as an ordered point array, a cached average center, and a separate pivot that
 * Rotate turns around. Points are passed in directly or read from the first shape of a JSON
 * project file, with y negated and divided by ShapeEditorBrush.Shape2DBili. Offset, Flap,
 * RectLimit and the Positions setter recompute center after changing points. Pivot changes only
 * through a constructor or its setter, so moving the points leaves the pivot where it was. The
 * outline can be handed out as a SabreCSG Polygon, a Vector3 array or Bounds, and DeepCopy gives
 * an independent copy.
 */
using Sabresaurus.SabreCSG;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Sabresaurus.SabreCSG.ShapeEditor;
using System.IO;

namespace Assets.Scripts.LanreRel.House.SweepModel
{
    /// <summary>
    ///  轮廓类 定义轮廓二维数据
    /// </summary>
    [System.Serializable]
    public class Profile : IDeepCopyable<Profile>
    {
        /// <summary>
        /// Stored by reference: constructors and the setter keep the caller's array. Editing that
        /// array later also changes this profile, without updating center.
        /// </summary>
        [SerializeField]
        private Vector2[] positions;
        [SerializeField]
        private Vector2 center;
        [SerializeField]
        private Vector2 pivot;
        /// <summary>
        /// Needs at least one point, because CalculateCenter reads positions[0]; pivot starts at
        /// the average center.
        /// </summary>
        public Profile(Vector2[] vector2s)
        {
            positions = vector2s;
            CalculateCenter();

            pivot = center;
        }
        /// <summary>
        /// Reads only shapes[0] and takes its segment positions, in order, as the outline points.
        /// </summary>
        public Profile(string path)
        {
            string json = File.ReadAllText(path);
            Project project = JsonUtility.FromJson<Project>(json);
            Shape shape = project.shapes[0];
            List<Vector2> points = new List<Vector2>();
            foreach (Segment segment in shape.segments)
            {
                // Negating y and dividing by Shape2DBili turns a segment at (10, 20) into (10,
                // -20) / Shape2DBili.
                points.Add(new Vector2(segment.position.x, -segment.position.y) / ShapeEditorBrush.Shape2DBili);
            }
            positions = points.ToArray();
            CalculateCenter();
            pivot = center;
        }

        public Profile(Vector2[] vector2s, Vector2 pivot)
        {
            positions = vector2s;
            CalculateCenter();

            this.pivot = pivot;
        }

        /// <summary>
        /// Replacing the array recomputes center but keeps the old pivot.
        /// </summary>
        public Vector2[] Positions { get => positions;
            set
            {
                positions = value;
                CalculateCenter();
            }
        }
        public Vector2 Center { get => center; private set => center = value; }
        public Vector2 Pivot { get => pivot; set => pivot = value; }

        /// <summary>
        /// Moves every point in place; the pivot is not shifted with them.
        /// </summary>
        public void Offset(Vector2 offset)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] += offset;
            }
            CalculateCenter();
        }
        /// <summary>
        // flap用于将图形左右翻转 其流程为
        // 1.重新计算一次形体中心
        // 2.将图形翻转
        // 3.反转所有点的顺序
        public void Flap()
        {
            // Mirrors across the line x = 0, not across center, so (3, 1) becomes (-3, 1).
            // Mirroring inverts the winding, and reversing the array afterwards restores the
            // original point order direction. The reversal leaves the average unchanged, so
            // computing center before it gives the same result.
            for (int i = 0; i < positions.Length; i++)
            {
              float temp = -positions[i].x;
              positions[i] = new Vector2(temp,positions[i].y);
            }
            CalculateCenter();
            System.Array.Reverse(positions);
        }
        /// <summary>
        // calculate the Central location of Shape, these function not work on 3D
        // this function using all the profile's point add together , and averaging
        // 此函数用于计算Center ，此函数不能用于3D坐标之中
        // 它讲所有点加起来并且平均
        /// </summary>
        void CalculateCenter()
        {
            // Plain average of the points: (0,0), (2,0) and (2,2) give (4/3, 2/3). An empty array
            // throws on positions[0].
            center = positions[0];
            for (int i = 1; i < positions.Length; i++)
            {
                center += positions[i];
            }
            center /= positions.Length;
        }

        ///<summary>
        // rotate the Shape to a certain angle , around its pivot
        // function have no Return, it self changed the Shape into the target state
        // if rotate around to another point other than the pivot
        // just using offset to set the pivot into the point first
        //将图形转动指定角度，绕着其轴轴中心旋转，此函数没有返回值， 
        //只能自己改变图形成为目标状态，如果围绕轴中心之外的点转动 的话
        //需要采用拌饭把轴中心设置为目标点再调用此函数
        ///</summary>
        public void Rotate(float angle)
        {
            // Angle is in radians, since Mathf.Cos and Sin take radians, and a positive angle
            // turns counterclockwise in a y-up frame. With pivot (0,0), the point (1,0) at PI/2
            // becomes (0,1). Center is not recomputed here.
            Vector2 pivot = Pivot ;
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = new Vector2(
                    (positions[i].x - pivot.x) * Mathf.Cos(angle) - (positions[i].y - pivot.y) * Mathf.Sin(angle) + pivot.x,
                    (positions[i].x - pivot.x) * Mathf.Sin(angle) + (positions[i].y - pivot.y) * Mathf.Cos(angle) + pivot.y
                    );
            }

        }

        /// <summary>
        /// Each point becomes a vertex at z = 0 with zero normal and zero UV.
        /// SetPlaneNormalsForVerteices then copies the polygon's plane normal onto every vertex.
        /// </summary>
        public Polygon ToPolygon()
        {
            Vertex[] v = new Vertex[positions.Length];
            for (int i = 0; i < v.Length; i++)
            {
                v[i] = new Vertex(positions[i], Vector3.zero, Vector2.zero);
            }
            var polygon = new Polygon(v, null, false, false, -1);
            polygon.SetPlaneNormalsForVerteices();
            return polygon;
        }
        /// <summary>
        /// Same parsing as the path constructor, returning a profile whose pivot equals its center.
        /// </summary>
        public static Profile GetCrossSectionFromFile(string path)
        {
            string json = File.ReadAllText(path);
            Project project = JsonUtility.FromJson<Project>(json);
            Shape shape = project.shapes[0];
            List<Vector2> points = new List<Vector2>();
            foreach (Segment segment in shape.segments)
            {
                points.Add(new Vector2(segment.position.x, -segment.position.y) / ShapeEditorBrush.Shape2DBili);
            }

            return new Profile(points.ToArray());
        }

        /// <summary>
        /// Centers the outline on the origin, scales it uniformly, then moves its bounds center
        /// onto rect.center. K compares the rect's shorter side with the outline's matching axis: a
        /// 2 by 4 rect and an outline 8 wide give K = 2 / 8 = 0.25.
        /// </summary>
        public void RectLimit(Rect rect)
        {
            Offset(Vector2.zero - center);
            UnityEngine.Bounds bound = GetBound();
            float K;
            if (rect.width <= rect.height)
            {
                K = rect.width/ bound.size.x;
            }
            else
            {
                K = rect.height / bound.size.y;
            }
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] *= K;
            }
            CalculateCenter();
            UnityEngine.Bounds bound2 = GetBound();

            Offset(rect.center - new Vector2(bound2.center.x, bound2.center.y));
            UnityEngine.Debug.LogError(rect.center);
            CalculateCenter();

        }

        /// <summary>
        /// Starts from a zero-size box at the origin, so the result always contains (0,0,0), even
        /// when every point lies away from it. RectLimit calls it only after centering the outline
        /// on the origin.
        /// </summary>
        public UnityEngine.Bounds GetBound()
        {
            UnityEngine.Bounds bounds = new Bounds();
            foreach (var position in positions)
            {
                bounds.Encapsulate(position);
            }
            return bounds;
        }

        public Vector3[] ToVector3s()
        { 
            Vector3[] vector3s= new Vector3[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                vector3s[i] = positions[i];
            }
            return vector3s;
        }

        /// <summary>
        /// Clones the point array so the copy can be edited alone; center is recomputed from the
        /// clone and pivot is carried over.
        /// </summary>
        public Profile DeepCopy()
        {
            return new Profile((Vector2[])positions.Clone(),pivot);
        }
    }
}
