/*
 * Drawable element that turns computed mesh arrays into a Unity mesh on an attached GameObject.
 * Subclasses override Cal to fill vertices, triangles, uvs, normals and the outline. ReCal then
 * runs Cal, swaps the new mesh into the MeshFilter and any MeshCollider, destroys the replaced
 * mesh and moves the object to DrawCenterPt3. It also hands the outline to an AnyBarSelfMgr found
 * on the object or its children. Elements also record their owning frame and parent element. The
 * default Cal and CheckIn do nothing and never report a hit.
 */
using UnityEngine;
using DestMath;

namespace Assets.Scripts.Comm
{
    /// <summary>MCC构件抽象基类(可用于绘出模型)</summary>
    public class GALSARENDrawBase: GALSARENBase
    {
        #region 成员
        /// <summary>网格点坐标</summary>
        protected Vector3d[] vertices;
        /// <summary>网格三角形化序号</summary>
        protected int[] triangles;
        /// <summary>网格纹理坐标系集成</summary>
        protected Vector2d[] uvs;
        /// <summary>网格法线坐标</summary>
        protected Vector3d[] normals;
        /// <summary>外型线</summary>
        protected Vector3d[] outLineVertices;

        /// <summary>渲染对象</summary>
        protected GameObject attachObject;
        /// <summary>构件所属外框</summary>
        protected FrameBase ownFrame;
        /// <summary>构件所属父构件</summary>
        protected GALSARENDrawBase ownElement;
        /// <summary>构件中心点坐标</summary>
        protected Vector2d centerPt;
        /// <summary>构件坐标确定绘出时的象限判定标准</summary>
        private QuationType drawQuationType;

        #endregion

        public GALSARENDrawBase()
        {
        }

        #region 属性

        /// <summary>网格点坐标</summary>
        public Vector3d[] Vertices
        {
            get { return vertices; }
            set { vertices = value; }
        }
        /// <summary>网格三角形化序号</summary>
        public int[] Triangles
        {
            get { return triangles; }
            set { triangles = value; }
        }
        /// <summary>网格纹理坐标系集成</summary>
        public Vector2d[] Uvs
        {
            get { return uvs; }
            set { uvs = value; }
        }
        /// <summary>网格法线坐标</summary>
        public Vector3d[] Normals
        {
            get { return normals; }
            set { normals = value; }
        }
        /// <summary>外型线</summary>
        public Vector3d[] OutLineVertices
        {
            get { return outLineVertices; }
            set { outLineVertices = value;  }
        }

        /// <summary>渲染对象</summary>
        public GameObject AttachObject
        {
            get { return attachObject; }
            set { attachObject = value; }
        }
        /// <summary>构件所属外框</summary>
        public FrameBase OwnFrame
        {
            get { return ownFrame; }
            set { ownFrame = value; }
        }
        /// <summary>构件所属父构件</summary>
        public GALSARENDrawBase OwnElement
        {
            get { return ownElement; }
            set { ownElement = value; }
        }
        /// <summary>中心点坐标主要用于获取底竿的坐标</summary>
        public Vector2d CenterPt
        {
            get { return centerPt; }
        }
        /// <summary>中心点坐标主要用于获取底竿的坐标 Vector3d</summary>
        public Vector3d CenterPt3
        {
            get { return new Vector3d(centerPt.x,centerPt.y,0); }
        }
        /// <summary>构件确定绘出时的中心点</summary>
        virtual public Vector2d DrawCenterPt
        {
            get { return centerPt;  }
        }
        /// <summary>构件确定绘出Vector3d时的中心点</summary>
        virtual public Vector3d DrawCenterPt3
        {
            get { return new Vector3d(centerPt.x,centerPt.y,0);  }
        }
        /// <summary>中心点象限判定标准</summary>
        public QuationType DrawQuationType
        {
            get { return drawQuationType; }
            set { drawQuationType = value; }
        }

        #endregion

        #region 方法

        public override void ReCal()
        {
            // Cal runs first so the mesh arrays are filled before they are copied into a Unity
            // mesh; with no attached object, nothing beyond Cal happens.
            Cal();
            if (AttachObject != null)
            {
                var _meshFilter = AttachObject.GetComponent<MeshFilter>();
                if (_meshFilter != null)
                {
                    var _mesh = new Mesh();
                    // Vertices are assigned before triangles because Unity checks triangle indices
                    // against the current vertex count.
                    _mesh.vertices = vertices.TransVectorDToVectorArray();
                    _mesh.triangles = triangles;
                    _mesh.uv = uvs.TransVectorDToVectorArray();
                    _mesh.normals = normals.TransVectorDToVectorArray();
                    // The old shared mesh is captured before the swap so it can be destroyed
                    // afterwards instead of being left behind with each recalculation.
                    var _oldMesh = _meshFilter.sharedMesh;
                    _meshFilter.mesh = _mesh;
                    var _meshCollider = AttachObject.GetComponent<MeshCollider>();
                    if (_meshCollider != null)
                    {
                        // The collider gets the same new mesh, so hit testing matches what is
                        // drawn.
                        _meshCollider.sharedMesh = _mesh;
                    }
                    if (_oldMesh != null && _oldMesh != _mesh)
                    {
                        UnityEngine.Object.Destroy(_oldMesh);
                    }
                }
                // Uses the virtual DrawCenterPt3, so subclasses control where the object sits.
                AttachObject.transform.position = DrawCenterPt3;

                // The search also covers child objects, and the outline passes on only if such a
                // component exists.
                var _soulManager = AttachObject.GetComponentInChildren<AnyBarSelfMgr>();
                if (_soulManager != null)
                {
                    _soulManager.Vertices = OutLineVertices;
                }
            }
        }

        public override void Cal()
        { }

        public override bool CheckIn(Vector3d mousePt)
        { return false; }

        public override bool CheckIn(Vector3d mousePt, SHCommandType commandType)
        { return false; }

        #endregion
    }

}
