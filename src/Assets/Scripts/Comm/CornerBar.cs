/*
 * Models one straight bar as a mesh centred on the origin: a quad in 2D mode or a 24-vertex box in
 * 3D mode. In 2D the length runs along y when the position is Left or Right and along x when it is
 * Up. The constructor stores the two points, width and angle, and computes vertices only when the
 * bar has non-zero extent across its length; UpdateBar and UpdateSize just store new points. ReCal
 * recomputes the arrays, chooses a material by show mode, gives AttachObject a new Mesh, and
 * passes the centre and vertex array to SelfManager before refreshing it. Subclasses may override
 * both vertex builders and UpdateBar.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Interface;
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 边框中每根转角铝+边框顶角铝
    /// 包括了方向和角度信息
    /// </summary>
    public class CornerBar : CCBase
    {
        /// <summary>
        /// Local positions centred on the bar's midpoint: 4 in 2D, 24 in 3D. The array stays null
        /// until CalVertices first runs.
        /// </summary>
        protected Vector3[] _vertices;
        protected int[] _triangles;
        protected Vector2[] _uvs;
        protected Vector3[] _normals;
        /// <summary>
        /// Stored and exposed through CornerAngle; the vertex builders here do not read it.
        /// </summary>
        private float _cornerAngle;
        protected float _barWidthM;//占地宽度
        /// <summary>
        /// Added to _barWidthM when the 2D quad is sized; the constructor sets it to 0.
        /// </summary>
        protected float _coverPlateWidthM;//盖板宽度
        public CornerBarPosition _cornerBarPosition;//位置，卧轨，左框平，右框平，对应4，5，6

        //==========================================自定义的盖板a实际厚度一致，形成一个扇形或三角形盖住横框
        protected float profileLengthLeft;//铝材左厚度
        /// <summary>
        /// CalVerticesValue sets both profile lengths to the bar length, e.g. 2 for a 2 m bar.
        /// </summary>
        protected float profileLengthRight;
        /// <summary>
        /// Centre of the 3D box along z.
        /// </summary>
        protected float zPos = .0f;
        protected float zLength = 0.1f;//盖板的厚度==============注意：CornerBarGroup要考虑铝材左厚度，右厚度使整体与盖板厚度一致

        public CornerBar(Vector2 _p1, Vector2 _p2, CornerBarPosition cornerBarPosition, float barWidth, float cornerAngle)
        {
            TypeName = "CornerBar";
            P1M = (_p1);
            P2M = (_p2);//调用构造函数前传入自定义的两点
            _cornerAngle = cornerAngle;
            _cornerBarPosition = cornerBarPosition;
            _barWidthM = barWidth;
            _coverPlateWidthM = 0f;
            // Vertices are computed only if the points differ across the bar: in x for a vertical
            // bar, in y for a horizontal one. A zero-thickness bar, or any other position, leaves
            // _vertices null until ReCal.
            if (IsVertical())
            {
                if (Math.Abs(_p1.x - _p2.x) > VirtualCCHelper.FloatEpsilon)
                {
                    CalVertices();
                }
            }
            else if (IsHorizontal())
            {
                if (Math.Abs(_p1.y - _p2.y) > VirtualCCHelper.FloatEpsilon)
                {
                    CalVertices();
                }
            }
        }
        /// <summary>
        /// Midpoint of the two points; P1M (0,0) and P2M (0.05,2) give (0.025,1).
        /// </summary>
        public override UnityEngine.Vector2 CenterPtM
        {
            get
            {
                return (P1M + P2M) * 0.5f;
            }
        }
        public float CornerBarWidthM
        {
            get
            {
                return this._barWidthM;
            }
        }
        public float CornerBarCoverPlateWidthM
        {
            get
            {
                return this._coverPlateWidthM;
            }
        }

        /// <summary>
        /// 转角铝中点坐标，偏移量
        /// </summary>
        public Vector3 CenterPtM3//=======有高度才偏移，(当改变高度时同时改变Z，由于Z偏移导致高度不一样，所以本来的转角铝的Z轴偏移应该和竖向的铝材一致)
        {
            get
            {
                // The same midpoint with a fixed z of -0.005; ReCal uses it as the object's local
                // position.
                return new Vector3(CenterPtM.x, CenterPtM.y, -0.005f);
            }
        }
        public override float HeightMM
        {
            get
            {
                // Vertical extent in millimetres whatever the orientation; P1M.y 0 and P2M.y 2
                // give 2000.
                return 1000*(P2M.y - P1M.y);
            }
        }

        public float LengthM
        {
            get
            {
                return GetBarlenghtM();
            }
        }
        public float LengthMM
        {
            get
            {
                return GetBarlenghtM()*1000;
            }
        }
        public float HalfLengthM
        {
            get
            {
                // Half the length, used as the vertex offset along the bar in both layouts.
                return GetBarlenghtM()*0.5f;
            }
        }
        public float HalfLengthMM
        {
            get
            {
                return GetBarlenghtM() * 1000 *0.5f;
            }
        }
        public Vector3[] Vertices
        {
            get
            {
                return this._vertices;
            }
        }
        public int[] Triangles
        {
            get
            {
                return this._triangles;
            }
        }
        public Vector2[] UVS
        {
            get
            {
                return this._uvs;
            }
        }
        public Vector3[] Normals
        {
            get
            {
                return this._normals;
            }
        }

        /// <summary>
        /// Bar是否为竖直方向
        /// </summary>
        /// <returns></returns>
        public bool IsVertical()
        {
            // Left and Right count as vertical and Up as horizontal; any other value is neither.
            if (this._cornerBarPosition == CornerBarPosition.Left || this._cornerBarPosition == CornerBarPosition.Right)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bar是否为水平方向
        /// 卧轨
        /// </summary>
        /// <returns></returns>
        public bool IsHorizontal()
        {
            if (this._cornerBarPosition == CornerBarPosition.Up)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 每个Bar长度
        /// </summary>
        /// <returns></returns>
        public float GetBarlenghtM()
        {
            // Measured along the bar's axis and signed. A bar that is neither vertical nor
            // horizontal gets length 0, which collapses its vertices along the length.
            if (this.IsVertical())
            {
                return P2M.y - P1M.y;
            }
            else if (this.IsHorizontal())
            {
                return P2M.x - P1M.x;
            }
            return 0;
        }
        /// <summary>
        /// 计算Bar顶点
        /// </summary>
        public void CalVertices()
        {
            // Any mode other than ThreeDMode builds the 2D quad.
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                CalVertices2D();
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                CalVertices3D();
            }
            else
            {
                CalVertices2D();
            }
        }
        public virtual void CalVertices2D()
        {
            //计算Bar顶点
            this._vertices = new Vector3[4];
            this._normals = new Vector3[4];
            // Two triangles over the quad, 0-1-2 and 3-2-1, sharing the edge 1-2.
            this._triangles = new int[6]
            {
            0,1,2,
            3,2,1
            };
            // Positions must be filled first, because the UVs below are computed from them.
            this.CalVerticesValue();
            if (this.IsVertical())
            {
                // For a vertical bar of length L, v2.y - v0.y is 0, so the UVs are
                // (0,0),(0,L),(1,0),(1,L): u spans the width once and v counts metres along the
                // length.
                this._uvs = new Vector2[4]
                {
                new Vector2(0,0),
                new Vector2(0,_vertices[1].y - _vertices[0].y),
                new Vector2(1,_vertices[2].y - _vertices[0].y),
                new Vector2(1,_vertices[3].y - _vertices[0].y)
                };
            }
            else if (this.IsHorizontal())
            {
                // For a horizontal bar both differences equal the length L, giving
                // (1,0),(0,0),(1,L),(0,L), so v again runs along the length. If the bar is neither
                // vertical nor horizontal, _uvs is not reassigned here.
                this._uvs = new Vector2[4]
                {
                new Vector2(1,0),
                new Vector2(0,0),
                new Vector2(1,_vertices[2].x - _vertices[0].x),
                new Vector2(0,_vertices[3].x - _vertices[1].x)
                };
            }
            // All four normals point toward -z.
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;
        }
        private void CalVerticesValue()
        {
            // Stops a call made before a builder has allocated the array.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // The cover width is added only in this 2D sizing; the 3D box uses CornerBarWidthM
            // alone.
            float barWidthM = CornerBarWidthM + CornerBarCoverPlateWidthM;
            float barWidthHaM = barWidthM*0.5f;
            float barLengthHaM = HalfLengthM;
            // Positions are written only while the cover width is below FloatEpsilon; otherwise
            // the fresh array keeps its zero vectors.
            if (CornerBarCoverPlateWidthM < VirtualCCHelper.FloatEpsilon)
            {
                if (IsVertical())
                {
                    // Vertical layout puts the width across x and the length along y. With width
                    // 0.04 and length 2 the corners are (-0.02,-1), (-0.02,1), (0.02,-1),
                    // (0.02,1).
                    _vertices[0] = new Vector3(-barWidthHaM, -barLengthHaM);
                    _vertices[1] = new Vector3(-barWidthHaM, barLengthHaM);
                    _vertices[2] = new Vector3(barWidthHaM, -barLengthHaM);
                    _vertices[3] = new Vector3(barWidthHaM, barLengthHaM);
                    // Both measured edges are the full length, so the left and right profile
                    // lengths come out equal.
                    profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
                    profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);
                }
                else if (IsHorizontal())
                {
                    // The horizontal layout swaps the axes: length across x, width along y.
                    _vertices[0] = new Vector3(-barLengthHaM, -barWidthHaM);
                    _vertices[1] = new Vector3(-barLengthHaM, barWidthHaM);
                    _vertices[2] = new Vector3(barLengthHaM, -barWidthHaM);
                    _vertices[3] = new Vector3(barLengthHaM, barWidthHaM);
                    // v0-v2 and v1-v3 are the long edges here, so both values are again the
                    // length.
                    profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
                    profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);
                }
            }
        }
        
        public float HalfZLength
        {
            get { return 0.5f * zLength; }
        }
        /// <summary>
        /// Setting this rebuilds nothing; the 3D box picks up the new value on the next
        /// CalVertices3D.
        /// </summary>
        public float ZLength
        {
            get
            {
                return zLength; 
            }

            set
            {
                zLength = value; 
            }
        }
        public float ProfileLengthLeft
        {
            get { return profileLengthLeft; }
            set { profileLengthLeft = value; }
        }
        public float ProfileLengthRight
        {
            get { return profileLengthRight; }
            set { profileLengthRight = value; }
        }
        /// <summary>
        /// Larger of the two profile lengths; CalVerticesValue leaves them equal.
        /// </summary>
        public float ProfileLengthMax
        {
            get { return Mathf.Max(profileLengthLeft, profileLengthRight); }
        }
        public float CornerAngle
        {
            get
            {
                return this._cornerAngle;
            }

            set
            {
                this._cornerAngle = value;
            }
        }
        public virtual void CalVertices3D()
        {
            //画6个面的三角形索引，注意顺时针画法
            int trianglesNum = 36;
            this._vertices = new Vector3[24];
            this._normals = new Vector3[24];
            this._triangles = new int[trianglesNum];
            // Each face uses four consecutive vertices with triangles (v,v+1,v+2) and
            // (v+3,v+2,v+1). The last face (i = 30, v = 20) gives 20,21,22 and 23,22,21.
            for (int i = 0, vertextIndex = 0; i < trianglesNum; i += 6, vertextIndex += 4)
            {
                this._triangles[i] = vertextIndex;
                this._triangles[i + 1] = vertextIndex + 1;
                this._triangles[i + 2] = vertextIndex + 2;
                this._triangles[i + 3] = vertextIndex + 3;
                this._triangles[i + 4] = vertextIndex + 2;
                this._triangles[i + 5] = vertextIndex + 1;
            }
            //一次确定 01为x0平面 2为y0平面 3为z0平面 记输入的三个参数为x,y,z，那么具体分类为：
            //x0面包含：左，右
            //y0面包含：前，后
            //z0面包含：上，下

            CalVerticesValue3D();

            this._uvs = new Vector2[24];
            for (int i = 0; i < _normals.Length; i += 4)
            {
                this._normals[i] = this._vertices[i];
            }
            // The final normals are fixed per face block: back, forward, left, right, up, down,
            // four vertices each.
            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;

            _normals[4] = Vector3.forward;
            _normals[5] = Vector3.forward;
            _normals[6] = Vector3.forward;
            _normals[7] = Vector3.forward;

            _normals[8] = Vector3.left;
            _normals[9] = Vector3.left;
            _normals[10] = Vector3.left;
            _normals[11] = Vector3.left;

            _normals[12] = Vector3.right;
            _normals[13] = Vector3.right;
            _normals[14] = Vector3.right;
            _normals[15] = Vector3.right;

            _normals[16] = Vector3.up;
            _normals[17] = Vector3.up;
            _normals[18] = Vector3.up;
            _normals[19] = Vector3.up;

            _normals[20] = Vector3.down;
            _normals[21] = Vector3.down;
            _normals[22] = Vector3.down;
            _normals[23] = Vector3.down;
        }
        private void CalVerticesValue3D()
        {
            if (this._vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // The box uses the bar width without the cover width, puts the width on x and the
            // length on y, and gives it a depth of 2 × HalfZLength around zPos.
            float barWidthM = CornerBarWidthM;
            float barWidthHaM = barWidthM*0.5f;
            float barLengthHaM = this.HalfLengthM;
            float barHeightHaM = this.HalfZLength;
            // Vertices 0-3 form the back face at zPos minus half the depth and 4-7 the front face
            // at zPos plus half; the default 0.1 depth puts them at z = -0.05 and 0.05.
            _vertices[0] = new Vector3(-barWidthHaM,-barLengthHaM,zPos -barHeightHaM);
            _vertices[1] = new Vector3(-barWidthHaM,barLengthHaM, zPos - barHeightHaM);
            _vertices[2] = new Vector3(barWidthHaM,-barLengthHaM, zPos - barHeightHaM);
            _vertices[3] = new Vector3(barWidthHaM,barLengthHaM, zPos - barHeightHaM);

            _vertices[4] = new Vector3(barWidthHaM, -barLengthHaM, zPos + barHeightHaM);
            _vertices[5] = new Vector3(barWidthHaM, barLengthHaM, zPos + barHeightHaM);
            _vertices[6] = new Vector3(-barWidthHaM, -barLengthHaM, zPos + barHeightHaM);
            _vertices[7] = new Vector3(-barWidthHaM, barLengthHaM, zPos + barHeightHaM);

            // The later faces copy corners by value: 8-11 left side, 12-15 right side, 16-19 top,
            // 20-23 bottom, matching the normal blocks that CalVertices3D sets.
            _vertices[8] = _vertices[6];
            _vertices[9] = _vertices[7];
            _vertices[10] = _vertices[0];
            _vertices[11] = _vertices[1];

            _vertices[12] = _vertices[2];
            _vertices[13] = _vertices[3];
            _vertices[14] = _vertices[4];
            _vertices[15] = _vertices[5];

            _vertices[16] = _vertices[1];
            _vertices[17] = _vertices[7];
            _vertices[18] = _vertices[3];
            _vertices[19] = _vertices[5];

            _vertices[20] = _vertices[2];
            _vertices[21] = _vertices[4];
            _vertices[22] = _vertices[0];
            _vertices[23] = _vertices[6];
        }
        /// <summary>
        /// Changing the position can switch the bar between vertical and horizontal, which changes
        /// the axis GetBarlenghtM measures. Nothing is recomputed until ReCal.
        /// </summary>
        public virtual void UpdateBar(Vector2 _p1,Vector2 _p2,CornerBarPosition cornerBarPosition)
        {
            P1M = _p1;
            P2M = _p2;
            _cornerBarPosition = cornerBarPosition;
        }
        /// <summary>
        /// Stores the points only; CornerBarGroup calls ReCal right after this.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            P1M = _p1;
            P2M = _p2;
        }
        public override void ReCal()
        {
            // Geometry is rebuilt before the null check, so the logic data stays current even
            // without a scene object.
            this.CalVertices();
            if (AttachObject == null)
            {
                Debug.Log("FROM Bar:AttactObject is null    ");
                //重要，如果把逻辑数据改变刷新展示部分，1.数据未改变则无需作初始化操作2，逻辑数据允许为空，UI不允许为空
                return;
            }
            MeshRenderer attachMeshRenderer = AttachObject.GetComponent<MeshRenderer>();
            // Material paths are relative to a Resources folder; if loading returns null, the
            // renderer keeps its current material.
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                Material material = Resources.Load<Material>("Materials/Bar");//加载资源文件夹中的贴图或绑的节点
                if (material != null)
                {
                    attachMeshRenderer.material = material;
                }
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Material material = Resources.Load<Material>("Materials/BarThree");//加载资源文件夹中的贴图或绑的节点
                if (material != null)
                {
                    attachMeshRenderer.material = material;
                }
            }
            else
            {
                //默认2D
                Material material = Resources.Load<Material>("Materials/Bar");//加载资源文件夹中的贴图或绑的节点
                if (material != null)
                {
                    attachMeshRenderer.material = material;
                }
            }
            
            MeshFilter attachMeshFilter = AttachObject.GetComponent<MeshFilter>();
            // Each call creates a fresh Mesh that replaces the filter's mesh.
            Mesh mesh = new Mesh();
            mesh.vertices = _vertices;
            mesh.triangles = _triangles;
            mesh.uv = _uvs;
            mesh.normals = _normals;
            attachMeshFilter.mesh = mesh;
            SelfManager selfManager = AttachObject.GetComponent<SelfManager>();//ReCal在SelfManager的Setup方法中调用，如果不加载完成SelfManager会为空报错
            selfManager.LocalPos = CenterPtM3;
            // Passes this array reference itself. The next CalVertices allocates a new array, so
            // only a later ReCal updates SelfManager again.
            selfManager.Vertices4World = Vertices;
            selfManager.ptNumber = Vertices.Length;
            selfManager.Refresh();
        }
    }

}
