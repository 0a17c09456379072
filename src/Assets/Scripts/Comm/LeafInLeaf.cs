/*
 * Builds the geometry for a rectangular leaf spanning P1M to P2M, along with two nested LeafFrame
 * outlines and an "opening direction" marker whose shape depends on the LeafOpenWay value. Each
 * constructor stores the corners and settings, then calls CalVertices and CalFrame. CalVertices
 * picks a flat quad or a two-faced slab according to the global show mode. ReCal rebuilds that
 * data and then pushes it into the attached GameObject: the leaf mesh, the SelfManager, any
 * "OpenWay" child, and both frames. The open way decides two things together: the pivot corner the
 * object is placed at (GetOffset2M) and the shift (_leafSelfOffset) that moves the mesh so that
 * same corner sits at the local origin.
 */
using Assets.Scripts.Interface;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Geometry arrays are replaced wholesale on every CalVertices call, so references taken from
    /// the getters before a ReCal keep pointing at the old arrays.
    /// </summary>
    public class LeafInLeaf : CCBase
    {
        /// <summary>
        /// Passed to both LeafFrame objects in CalFrame and again in ReCal, so a change takes
        /// effect on the next ReCal.
        /// </summary>
        public BarJoinType _frameJoinType = BarJoinType.Straight45;
        private LeafOpenWay _leafOpenWay;
        private LeafInLeafOpenMethod _leafInLeafOpenMethod;
        /// <summary>
        /// Local-space mesh vertices: 4 entries in 2D mode and 8 in 3D mode, always matching the
        /// lengths of _vertices4, _vertices4World and _normals.
        /// </summary>
        private Vector3[] _vertices;
        /// <summary>
        /// Starts as a copy of _vertices and is handed to the SelfManager in ReCal.
        /// </summary>
        public Vector3[] _vertices4World;
        /// <summary>
        /// Starts as a copy of _vertices; the last loop of ReCal overwrites it with screen-space
        /// positions.
        /// </summary>
        public Vector3[] _vertices4;
        private int[] _triangles;
        private Vector2[] _uvs;
        private Vector3[] _normals;
        /// <summary>
        /// Slab thickness used only by CalVertices3D; half of it lies on each side of zPos.
        /// </summary>
        private float zLength = 0.04f;
        /// <summary>
        /// Shift applied to every local vertex so the pivot corner chosen by GetOffset2M becomes
        /// the local origin.
        /// </summary>
        private Vector3 _leafSelfOffset;
        public LeafFrame _frame;
        /// <summary>
        /// Used both as the inset of the 2D quad from each edge and as the bar width given to both
        /// frames.
        /// </summary>
        public float _leafWidthM;
        public LeafFrame _childFrame;
        /// <summary>
        /// Only read at the end of ReCal, where it becomes the final leaf rotation.
        /// </summary>
        private int _angle;
        public Vector3[] OpenWayFrameVertices;
        /// <summary>
        /// Six slots, of which only the first OpenWayPtLength are filled; the remaining slots stay
        /// at Vector3.zero. Set to null when the open way is Null.
        /// </summary>
        public Vector3[] OpenWayVertices;
        public Vector3[] OpenWayVertices4;
        public Vector3[] OpenWayVertices4World;
        /// <summary>
        /// Indexes the four OpenWayFrameVertices as two triangles covering the full leaf rectangle.
        /// </summary>
        public int[] OpenWayTriangles;
        public Vector2[] OpenWayUVS;
        /// <summary>
        /// Number of meaningful points in OpenWayVertices: 3 for a single V marker, 5 for a double
        /// marker, 0 for Null.
        /// </summary>
        public int OpenWayPtLength;

        /// <summary>
        /// P1M, P2M, the open way and the width must be assigned before CalVertices and CalFrame
        /// run, because both read WidthM, HeightM and LeafWidthMM.
        /// </summary>
        public LeafInLeaf(Vector2 p1, Vector2 p2, float leafWidthM = 0.5f)
        {
            TypeName = "LeafInLeaf";
            P1M = p1;
            P2M = p2;
            _leafWidthM = leafWidthM;
            _leafOpenWay = LeafOpenWay.OutwardLeft;
            _leafInLeafOpenMethod = LeafInLeafOpenMethod.LDDoubleOut;
            CalVertices();
            CalFrame();
        }

        public LeafInLeaf(Vector2 p1, Vector2 p2, LeafOpenWay leafOpenWay)
        {
            TypeName = "LeafInLeaf";

            P1M = p1;
            P2M = p2;
            _leafOpenWay = leafOpenWay;
            _leafWidthM = 0.5f;
            _leafInLeafOpenMethod = LeafInLeafOpenMethod.LDDoubleOut;
            CalVertices();
            CalFrame();
        }

        public LeafInLeaf(Vector2 p1, Vector2 p2, LeafOpenWay leafOpenWay, BarJoinType barJoinType)
        {
            TypeName = "LeafInLeaf";
            P1M = p1;
            P2M = p2;
            _leafOpenWay = leafOpenWay;
            _frameJoinType = barJoinType;
            _leafWidthM = 0.5f;
            _leafInLeafOpenMethod = LeafInLeafOpenMethod.LDDoubleOut;
            CalVertices();
            CalFrame();
        }

        /// <summary>
        /// Unlike the other constructors, this one does not assign _leafInLeafOpenMethod, so that
        /// field keeps its enum default.
        /// </summary>
        public LeafInLeaf(Vector2 p1, Vector2 p2, LeafOpenWay leafOpenWay, BarJoinType barJoinType, int angle)
        {
            TypeName = "LeafInLeaf";
            P1M = p1;
            P2M = p2;
            _leafOpenWay = leafOpenWay;
            _frameJoinType = barJoinType;
            _angle = angle;
            _leafWidthM = 0.5f;
            CalVertices();
            CalFrame();
        }

        /// <summary>
        /// Converts the metre width to millimetres for FrameParameter; the default 0.5 m gives 500.
        /// </summary>
        public float LeafWidthMM
        {
            get { return (1000 * _leafWidthM); }
        }

        public Vector3[] Vertices
        {
            get { return _vertices; }
        }

        public Vector3[] Vertices4World
        {
            get { return _vertices4World; }
        }

        public Vector3[] Vertices4
        {
            get { return _vertices4; }
        }

        public int[] Triangles
        {
            get { return _triangles; }
        }

        public Vector2[] UVS
        {
            get { return _uvs; }
        }

        public Vector3[] Normals
        {
            get { return _normals; }
        }

        /// <summary>
        /// Positive only when P2M lies to the right of P1M; every vertex calculation relies on
        /// this.
        /// </summary>
        public float WidthM
        {
            get { return (P2M.x - P1M.x); }
        }

        public float HeightM
        {
            get { return (P2M.y - P1M.y); }
        }

        public float WidthMM
        {
            get { return (WidthM * 1000); }
        }

        public float HeightMM
        {
            get { return (HeightM * 1000); }
        }

        public Vector2 PosOffset2M
        {
            get { return GetOffset2M(); }
        }

        public Vector2 PosOffset3M
        {
            get { return new Vector3(PosOffset2M.x, PosOffset2M.y, 0); }
        }

        public LeafOpenWay LeafOpenWay
        {
            get { return _leafOpenWay; }
            set { _leafOpenWay = value; }
        }

        public int Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// Chooses the corner the leaf pivots on. Left and down ways and Null use P1M
        /// (bottom-left), right ways use (P2M.x, P1M.y), up ways use (P1M.x, P2M.y), and
        /// OutwardRightUp uses P2M. Any other value falls back to the centre. Example: P1M=(1,0),
        /// P2M=(2.2,2) with OutwardRight gives (2.2,0).
        /// </summary>
        private Vector2 GetOffset2M()
        {
            Vector2 positionOffset = (P2M + P1M) * 0.5f;

            if (_leafOpenWay == LeafOpenWay.InwardLeft || _leafOpenWay == LeafOpenWay.OutwardLeft || _leafOpenWay == LeafOpenWay.InwardLeftDown ||
                _leafOpenWay == LeafOpenWay.InwardDown)
            {
                positionOffset = P1M;
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight || _leafOpenWay == LeafOpenWay.OutwardRight || _leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                positionOffset = new Vector2(P2M.x, P1M.y);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp || _leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                positionOffset = new Vector2(P1M.x, P2M.y);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                positionOffset = P2M;
            }
            else if (_leafOpenWay == LeafOpenWay.Null)
            {
                positionOffset = P1M;
            }
            return positionOffset;
        }

        /// <summary>
        /// The outer frame covers the whole leaf from its local origin. The child frame is inset by
        /// one leaf width on every side.
        /// </summary>
        private void CalFrame()
        {
            FrameParameter frameParameter1 = new FrameParameter(Vector2.zero, WidthMM, HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal,
                DoorWindowType.Null);
            _frame = new LeafFrame(frameParameter1, _frameJoinType, _leafWidthM);
            _frame.CalFrame();

            // Example: with a 1200×2000 mm leaf and the default 500 mm width, the child frame
            // starts at (500,500) and measures 200×1000 mm.
            FrameParameter frameParameter2 = new FrameParameter(new Vector2(LeafWidthMM, LeafWidthMM), WidthMM - LeafWidthMM*2, HeightMM - LeafWidthMM*2,
                FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);
            _childFrame = new LeafFrame(frameParameter2, _frameJoinType, _leafWidthM);
            _childFrame.CalFrame();
        }

        /// <summary>
        /// Reads the global show mode each time it is called, so a mode switch only shows up after
        /// the next CalVertices or ReCal. Unknown modes fall back to 2D.
        /// </summary>
        public void CalVertices()
        {
            switch (VirtualCCHelper.GALSARENShowMode)
            {
                case ShowMode.TwoDMode:
                    CalVertices2D();
                    break;
                case ShowMode.ThreeDMode:
                    CalVertices3D();
                    break;
                default:
                    CalVertices2D();
                    break;
            }
        }

        /// <summary>
        /// Fills a single flat quad inset by _leafWidthM and builds the open-way marker data in the
        /// z=0 plane.
        /// </summary>
        private void CalVertices2D()
        {
            _vertices = new Vector3[4];
            _vertices4 = new Vector3[4];
            _normals = new Vector3[4];
            _vertices4World = new Vector3[4];
            // Two triangles over the corner order bottom-left, top-left, bottom-right, top-right.
            _triangles = new[] { 0, 1, 2, 3, 2, 1 };

            OpenWayFrameVertices = new Vector3[4];
            OpenWayTriangles = new[] { 0, 1, 2, 0, 2, 3 };

            // Width and height are rounded to one decimal through a string round-trip before use
            // as UV extents, e.g. 1.23 becomes "1.2" and then 1.2. The UVs therefore run in metres
            // rather than 0 to 1.
            float widthMT = float.Parse(WidthM.ToString("#0.0"));
            float heightMT = float.Parse(HeightM.ToString("#0.0"));

            _uvs = new[] { new Vector2(0, 0), new Vector2(0, heightMT), new Vector2(widthMT, 0), new Vector2(widthMT, heightMT) };

            // Mirrors the corner choice in GetOffset2M. Example: OutwardRight with width 1.2 gives
            // (-1.2,0,0), so the mesh spans x -1.2 to 0 and ends at the object's pivot on the
            // right edge.
            if (_leafOpenWay == LeafOpenWay.InwardLeft || _leafOpenWay == LeafOpenWay.OutwardLeft || _leafOpenWay == LeafOpenWay.InwardLeftDown ||
                _leafOpenWay == LeafOpenWay.InwardDown)
            {
                _leafSelfOffset = Vector3.zero;
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight || _leafOpenWay == LeafOpenWay.OutwardRight || _leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                _leafSelfOffset = new Vector3(-WidthM, 0, 0);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp || _leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                _leafSelfOffset = new Vector3(0, -HeightM, 0);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                _leafSelfOffset = new Vector3(-WidthM, -HeightM, 0);
            }
            else if (_leafOpenWay == LeafOpenWay.Null)
            {
                _leafSelfOffset = Vector3.zero;
            }
            else
            {
                _leafSelfOffset = Vector3.zero;
            }

            // Example: W=1.2, H=2, inset 0.5 and no offset gives corners (0.5,0.5), (0.5,1.5),
            // (0.7,0.5) and (0.7,1.5).
            _vertices[0] = new Vector3(_leafWidthM, _leafWidthM) + _leafSelfOffset;
            _vertices[1] = new Vector3(_leafWidthM, HeightM - _leafWidthM) + _leafSelfOffset;
            _vertices[2] = new Vector3(WidthM - _leafWidthM, _leafWidthM) + _leafSelfOffset;
            _vertices[3] = new Vector3(WidthM - _leafWidthM, HeightM - _leafWidthM) + _leafSelfOffset;

            _normals[0] = new Vector3(1, -1, 0);
            _normals[1] = new Vector3(-1, -1, 0);
            _normals[2] = new Vector3(-1, 1, 0);
            _normals[3] = new Vector3(1, 1, 0);

            // Separate copies are made so that later overwrites of _vertices4 in ReCal do not
            // change _vertices.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
                _vertices4World[i] = new Vector3(_vertices[i].x, _vertices[i].y, _vertices[i].z);
            }

            #region 血槽 开启方向顶点数据

            // Midpoints of the edges, used as the apex of each V marker.
            float midXM = WidthM*0.5f;
            float midYM = HeightM*0.5f;

            // Full leaf rectangle, not inset, used as the mesh of the "OpenWay" child in ReCal.
            OpenWayFrameVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
            OpenWayFrameVertices[1] = new Vector3(0, 0, 0) + _leafSelfOffset;
            OpenWayFrameVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
            OpenWayFrameVertices[3] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
            OpenWayPtLength = 3;

            // Sized for the largest five-point case plus one spare slot.
            OpenWayVertices = new Vector3[6];
            OpenWayVertices4 = new Vector3[6];
            OpenWayVertices4World = new Vector3[6];

            // Three-point V from the two right corners to the midpoint of the left edge. Example:
            // W=1, H=2 gives (1,0), (0,1), (1,2).
            if (_leafOpenWay == LeafOpenWay.InwardLeft)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;

                // Copies all six slots, including the unused zero-valued ones.
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight)
            {
                OpenWayPtLength = 3;
                // Mirror of the left case: the apex sits at the midpoint of the right edge.
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardDown)
            {
                OpenWayPtLength = 3;
                // The apex sits at the bottom-edge midpoint, reached from the two top corners.
                OpenWayVertices[0] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardLeftDown)
            {
                // Left V followed by a down V that shares corner (W,H). Example: W=1, H=2 gives
                // (1,0), (0,1), (1,2), (0.5,0), (0,2).
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(midXM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                // Down V followed by a right V that shares corner (0,H), giving a single connected
                // five-point path.
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.Null)
            {
                // No marker at all; ReCal then passes null arrays and a point count of 0 to the
                // OpenWay child.
                OpenWayPtLength = 0;
                OpenWayVertices = null;
                OpenWayVertices4 = null;
                OpenWayVertices4World = null;
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                // Same points as InwardLeft. Inward and outward are told apart only through
                // FullLine in ReCal.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRight)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp)
            {
                OpenWayPtLength = 3;
                // The apex sits at the top-edge midpoint, reached from the two bottom corners.
                OpenWayVertices[0] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                OpenWayPtLength = 5;
                // Up V followed by a left V that shares corner (W,0).
                OpenWayVertices[0] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                OpenWayPtLength = 5;
                // Right V followed by an up V that shares corner (0,0).
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(midXM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else
            {
                // Any unlisted open way gets the left-pointing V, while _leafSelfOffset stays
                // zero.
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }

            #endregion
        }

        /// <summary>
        /// Centre of the slab along z; the two faces sit at zPos ± HalfZLength.
        /// </summary>
        private float zPos = 0;

        /// <summary>
        /// With the default 0.04 this gives 0.02.
        /// </summary>
        public float HalfZLength
        {
            get { return 0.5f*zLength; }
        }

        public float ZLength
        {
            get { return zLength; }
            set { zLength = value; }
        }

        public LeafInLeafOpenMethod LeafInLeafOpenMethod
        {
            get { return _leafInLeafOpenMethod; }
            set { _leafInLeafOpenMethod = value; }
        }

        /// <summary>
        /// Builds two full-size rectangles (not inset) at either side of zPos, one facing back and
        /// one facing forward. No side faces are built.
        /// </summary>
        private void CalVertices3D()
        {
            int triangleLength = 12;

            _vertices = new Vector3[8];
            _vertices4 = new Vector3[8];
            _vertices4World = new Vector3[8];
            _normals = new Vector3[8];
            _uvs = new Vector2[8];

            _triangles = new int[triangleLength];

            // Each pass writes one quad's six indices and then moves to the next four vertices.
            // Pass 1 gives 0,1,2,3,2,1 and pass 2 gives 4,5,6,7,6,5; 12 indices means exactly two
            // passes.
            var j = 0;
            var cIndex = 0;
            while (j < triangleLength)
            {
                _triangles[j] = cIndex;
                _triangles[j + 1] = cIndex + 1;
                _triangles[j + 2] = cIndex + 2;

                _triangles[j + 3] = cIndex + 3;
                _triangles[j + 4] = cIndex + 2;
                _triangles[j + 5] = cIndex + 1;

                j = j + 6;
                cIndex = cIndex + 4;
            }

            OpenWayFrameVertices = new Vector3[4];

            OpenWayTriangles = new[] { 0, 1, 2, 0, 2, 3 };

            // Same one-decimal rounding as in 2D; both faces share the same UV layout.
            float widthMT = float.Parse(WidthM.ToString("#0.0"));
            float heightMT = float.Parse(HeightM.ToString("#0.0"));

            _uvs = new Vector2[8];
            _uvs[0] = new Vector2(0, 0);
            _uvs[1] = new Vector2(0, heightMT);
            _uvs[2] = new Vector2(widthMT, 0);
            _uvs[3] = new Vector2(widthMT, heightMT);

            _uvs[4] = new Vector2(0, 0);
            _uvs[5] = new Vector2(0, heightMT);
            _uvs[6] = new Vector2(widthMT, 0);
            _uvs[7] = new Vector2(widthMT, heightMT);

            #region 这是默认的开启方向

            // Must stay in step with GetOffset2M so that the pivot corner ends up at the local
            // origin.
            if (_leafOpenWay == LeafOpenWay.InwardLeft || _leafOpenWay == LeafOpenWay.OutwardLeft || _leafOpenWay == LeafOpenWay.InwardLeftDown ||
                _leafOpenWay == LeafOpenWay.InwardDown)
            {
                _leafSelfOffset = Vector3.zero;
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight || _leafOpenWay == LeafOpenWay.OutwardRight || _leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                _leafSelfOffset = new Vector3(-WidthM, 0, 0);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp || _leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                _leafSelfOffset = new Vector3(0, -HeightM, 0);
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                _leafSelfOffset = new Vector3(-WidthM, -HeightM, 0);
            }
            else if (_leafOpenWay == LeafOpenWay.Null)
            {
                _leafSelfOffset = Vector3.zero;
            }
            else
            {
                _leafSelfOffset = Vector3.zero;
            }
            #endregion

            float halfZLength = HalfZLength;

            // The back face lies at z = zPos - 0.02 by default.
            _vertices[0] = new Vector3(0, 0, zPos - halfZLength) + _leafSelfOffset;
            _vertices[1] = new Vector3(0, HeightM, zPos - halfZLength) + _leafSelfOffset;
            _vertices[2] = new Vector3(WidthM, 0, zPos - halfZLength) + _leafSelfOffset;
            _vertices[3] = new Vector3(WidthM, HeightM, zPos - halfZLength) + _leafSelfOffset;

            // The front face lists its corners with x reversed. The same index pattern therefore
            // traces each triangle in the opposite direction, matching the forward normals.
            _vertices[4] = new Vector3(WidthM, 0, zPos + halfZLength) + _leafSelfOffset;
            _vertices[5] = new Vector3(WidthM, HeightM, zPos + halfZLength) + _leafSelfOffset;
            _vertices[6] = new Vector3(0, 0, zPos + halfZLength) + _leafSelfOffset;
            _vertices[7] = new Vector3(0, HeightM, zPos + halfZLength) + _leafSelfOffset;

            _normals[0] = Vector3.back;
            _normals[1] = Vector3.back;
            _normals[2] = Vector3.back;
            _normals[3] = Vector3.back;

            _normals[4] = Vector3.forward;
            _normals[5] = Vector3.forward;
            _normals[6] = Vector3.forward;
            _normals[7] = Vector3.forward;

            // The Vector4 values lose their w component when stored into the Vector3 arrays.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
                _vertices4World[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0);
            }

            #region 血槽 开启方向顶点数据

            float midXM = WidthM*0.5f;
            float midYM = HeightM*0.5f;

            // The marker data below matches the 2D version and stays in the z=0 plane, whatever
            // the slab thickness.
            OpenWayFrameVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
            OpenWayFrameVertices[1] = new Vector3(0, 0, 0) + _leafSelfOffset;
            OpenWayFrameVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
            OpenWayFrameVertices[3] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
            OpenWayPtLength = 3;

            OpenWayVertices = new Vector3[6];
            OpenWayVertices4 = new Vector3[6];
            OpenWayVertices4World = new Vector3[6];

            if (_leafOpenWay == LeafOpenWay.InwardLeft)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                    OpenWayVertices4World[i] = new Vector3(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRight)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardDown)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardLeftDown)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(midXM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(0, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.Null)
            {
                OpenWayPtLength = 0;
                OpenWayVertices = null;
                OpenWayVertices4 = null;
                OpenWayVertices4World = null;
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRight)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardUp)
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(midXM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else if (_leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                OpenWayPtLength = 5;
                OpenWayVertices[0] = new Vector3(0, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(WidthM, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(0, 0, 0) + _leafSelfOffset;
                OpenWayVertices[3] = new Vector3(midXM, HeightM, 0) + _leafSelfOffset;
                OpenWayVertices[4] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }
            else
            {
                OpenWayPtLength = 3;
                OpenWayVertices[0] = new Vector3(WidthM, 0, 0) + _leafSelfOffset;
                OpenWayVertices[1] = new Vector3(0, midYM, 0) + _leafSelfOffset;
                OpenWayVertices[2] = new Vector3(WidthM, HeightM, 0) + _leafSelfOffset;

                for (int i = 0; i < OpenWayVertices.Length; i++)
                {
                    OpenWayVertices4[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                    OpenWayVertices4World[i] = new Vector4(OpenWayVertices[i].x, OpenWayVertices[i].y, OpenWayVertices[i].z, 0);
                }
            }

            #endregion
        }

        /// <summary>
        /// Only stores rounded corners; nothing is recomputed until ReCal runs.
        /// </summary>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }

        /// <summary>
        /// Also changes the open way. That new value affects the pivot, the offset and the marker
        /// on the next ReCal.
        /// </summary>
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2, LeafOpenWay leafOpenWay)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
            _leafOpenWay = leafOpenWay;
        }

        /// <summary>
        /// Keeps the current open way.
        /// </summary>
        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            UpdateLeaf(_p1, _p2);
        }

        /// <summary>
        /// Recomputes the geometry first. When no object is attached it stops there, leaving the
        /// frames and scene untouched.
        /// </summary>
        public override void ReCal()
        {
            CalVertices();
            if (AttachObject == null)
            {
                return;
            }

            #region 提示信息

            MeshFilter meshFilter = AttachObject.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            // Vertices are assigned before triangles because Unity rejects triangle indices that
            // exceed the current vertex count.
            mesh.vertices = _vertices;
            mesh.triangles = _triangles;
            mesh.uv = _uvs;
            mesh.normals = _normals;
            meshFilter.mesh = mesh;

            // Places the object at the pivot corner and passes it the local vertex copy; ptNumber
            // is 4 in 2D and 8 in 3D.
            SelfManager selfManager = AttachObject.GetComponent<SelfManager>();
            selfManager.LocalPos = PosOffset3M;
            selfManager.Vertices4World = Vertices4World;
            selfManager.ptNumber = Vertices4World.Length;
            selfManager.Refresh();

            #endregion

            // Resets the leaf to angle 0 so the child and frame updates below happen unrotated;
            // the real Angle is applied afterwards.
            VirtualCCHelper.SetLeafRotation(AttachObject, LeafOpenWay, 0);

            #region 开启方向 血槽

            // Every child named "OpenWay" is rebuilt; other children are left alone.
            for (int i = 0; i < AttachObject.transform.childCount; i++)
            {
                if (AttachObject.transform.GetChild(i).gameObject.name == "OpenWay")
                {
                    var projectBar = AttachObject.transform.GetChild(i).gameObject;

                    // Only z is changed, to the value VirtualCCHelper gives for this name; x and y
                    // are kept.
                    projectBar.transform.localPosition = new Vector3(projectBar.transform.localPosition.x, projectBar.transform.localPosition.y,
                        VirtualCCHelper.GetZValue(projectBar.name));
                    MeshFilter meshFilter1 = projectBar.GetComponent<MeshFilter>();
                    Mesh mesh1 = new Mesh();
                    mesh1.vertices = OpenWayFrameVertices;
                    mesh1.triangles = OpenWayTriangles;
                    meshFilter1.mesh = mesh1;

                    SelfManager selfManager1 = projectBar.GetComponent<SelfManager>();
                    // With the Null open way these arrays are null and ptNumber is 0.
                    selfManager1.Vertices4World = OpenWayVertices4World;
                    selfManager1.Vertices4 = OpenWayVertices4;
                    selfManager1.ptNumber = OpenWayPtLength;
                    // Enum values ordered before OutwardLeft give 0 and the rest give 1.
                    // Reordering LeafOpenWay would change this.
                    selfManager1.FullLine = LeafOpenWay < LeafOpenWay.OutwardLeft ? 0 : 1;
                }
            }

            #endregion

            #region 框

            // Same parameters as CalFrame, so the frames follow any size or width change made
            // since construction.
            FrameParameter frameParameter1 = new FrameParameter(Vector2.zero, WidthMM, HeightMM, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal,
                DoorWindowType.Null);
            _frame.UpdateFrame(frameParameter1, _frameJoinType, _leafWidthM);
            _frame.ReCal();
            FrameParameter frameParameter2 = new FrameParameter(new Vector2(LeafWidthMM, LeafWidthMM), WidthMM - LeafWidthMM*2, HeightMM - LeafWidthMM*2,
                FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null);
            _childFrame.UpdateFrame(frameParameter2, _frameJoinType, _leafWidthM);
            _childFrame.ReCal();

            // Places the outer frame's object at P1M3 in world space.
            _frame.AttachObject.transform.position = P1M3;
            // Moves each child-frame bar to z = -0.001 so it does not sit at the same depth as the
            // outer frame.
            _childFrame.FrameBarList.ForEach(x =>
            {
                x.AttachObject.transform.localPosition = new Vector3(x.AttachObject.transform.localPosition.x, x.AttachObject.transform.localPosition.y,
                    -0.001f);
            });

            #endregion

            // Applied last so the screen positions below reflect the final rotation.
            VirtualCCHelper.SetLeafRotation(AttachObject, LeafOpenWay, Angle);

            // Converts local vertices to world space and then to screen pixels. This needs a
            // camera tagged MainCamera, since Camera.main is otherwise null.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = Camera.main.WorldToScreenPoint(AttachObject.transform.TransformPoint(_vertices[i]));
            }
        }
    }
}
