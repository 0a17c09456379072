/*
 * Computes the mesh of one bar-shaped part from two points, a width, a position kind, a cut type
 * and an optional slope, with vertices held relative to the part's centre. Each constructor stores
 * its inputs, creates the four neighbour lists, usually derives the alignment, and calls
 * CalVertices. CalVertices uses the global show mode to build either a flat quad (five points for
 * FrameTF) or a 24-vertex box (30 for FrameTF), through one method per position kind. Those
 * methods also set the offsets and profile lengths that callers read. UpdateBar only stores new
 * inputs; ReCal recomputes, rebuilds the Unity mesh and resizes neighbouring parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// For Left, Right, Top, Bottom, Horizental and Vertical bars, P1M and P2M act as the low and
    /// high corners of the bar's box: WidthM and HeightM subtract them, and P1MMCC steps half a
    /// width in from P1M to reach the centre line. A sloped Top bar is the exception, because there
    /// P1M and P2M become the ends of the upper edge. Every vertex array is expressed relative to
    /// CenterPtM.
    /// </summary>
    public class Bar : CCBase
    {

        public BarType _barType;
        /// <summary>
        /// UpList and DownList are filled by other code. When a horizontal bar is recalculated,
        /// ReCal pulls the lower edge of each UpList item to this bar's P2M.y and the upper edge of
        /// each DownList item to this bar's P1M.y, then recalculates that item. InitAttactBar gives
        /// all four lists new empty instances, so each constructor starts with no neighbours.
        /// </summary>
        public List<CCBase> UpList;
        public List<CCBase> DownList;
        /// <summary>
        /// LeftList and RightList play the same role for vertical bars. In ReCal, LeftList items
        /// get their right edge moved to this bar's P1M.x and RightList items get their left edge
        /// moved to this bar's P2M.x.
        /// </summary>
        public List<CCBase> LeftList;
        public List<CCBase> RightList;
        /// <summary>
        /// 顶点数组
        /// </summary>

        protected Vector3[] _vertices;


        /// <summary>
        /// This array is allocated with the vertex count in CalVertices2D, CalVertices3D and the
        /// FrameTF paths, but nothing in this class writes into it. ReCal hands SelfManager the
        /// Vertices array, not this one.
        /// </summary>
        public Vector3[] _vertices4World;

        /// <summary>
        /// Gets one entry per vertex, built as a Vector4 with w = 0 and stored into a Vector3
        /// array. Unity's implicit Vector4-to-Vector3 conversion drops w, so each entry ends up
        /// equal to its vertex.
        /// </summary>
        public Vector3[] _vertices4;
        /// <summary>
        /// 三角数组
        /// </summary>

        protected int[] _triangles;
        /// <summary>
        /// 纹理数组
        /// </summary>

        protected Vector2[] _uvs;

        /// <summary>
        /// In 2D every vertex gets Vector3.back. In 3D each face of four vertices gets one axis
        /// direction, assigned at the end of CalVertices3D in slot order.
        /// </summary>
        protected Vector3[] _normals;
        /// <summary>
        /// 顶点-3D效果
        /// </summary>
        private Vector3[] verticesDFX;

        /// <summary>
        /// 构件截面宽度,以中线为准，单位M
        /// </summary>

        protected float _barWidthM;
        /// <summary>
        /// 构件位置
        /// </summary>



        public BarPosition _barPosition;
        /// <summary>
        /// 构件切割类型
        /// </summary>

        public BarCutType _barCutType;

        /// <summary>
        /// Chooses how a sloped end is shaped in the Left, Right and Top vertex methods, including
        /// their 3D versions. After construction, only the slope-taking UpdateBar overload changes
        /// it, and that overload resets it to StraightInclined when the argument is omitted.
        /// </summary>
        public QuaDrangleBarJoinType _quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined;
        /// <summary>
        /// 构件对齐方式-上，下，左，右，中
        /// </summary>
        public BarAlign _barAlign;
        /// <summary>
        /// 构件的倾斜角度，单位度
        /// </summary>
        public float _topslope;

        /// <summary>
        /// Selects the slope algorithm. FrameNormal reshapes corners according to the join type.
        /// FrameCA uses one line through the unshifted top corner. FrameCAS (Top only) offsets the
        /// P1M–P2M edge by one width. The first constructor sets Null, which skips every slope
        /// branch that checks this field; the 3D Top, 3D Right and 3D Vertical branches that check
        /// only the angle still run.
        /// </summary>
        private TopslopeArea topslopeArea;

        /// <summary>
        /// Centre of a FrameCASAny bar. CalVerticesFrameCASAnyValue and its 3D version write it
        /// before they shift the vertices, and CenterPtM returns it for that position. Until one of
        /// those methods runs it is (0,0).
        /// </summary>
        Vector2 centerPtAny;

        /// <summary>
        /// Centre of Any, AnyHorizental and AnyVertical bars. The 2D methods set it to the average
        /// of the input points, while CalVerticesAnyValue3D sets it to the GetLineUpPt result.
        /// CenterPtM and PosOffset2M both return it for these positions, so it has to be written
        /// before any CenterPtM3 subtraction.
        /// </summary>
        Vector2 centerPtAnyHV;
        /// <summary>
        /// 构件左侧面到达范围边界的距离
        /// </summary>
        protected float profileLengthLeft;
        /// <summary>
        /// 构件右侧面到达范围边界的距离
        /// </summary>
        protected float profileLengthRight;

        /// <summary>
        /// Signed end difference set by the 2D vertex methods and the point-list 3D methods; its
        /// meaning and sign rule differ by position (see each method). The 3D Left, Right, Top,
        /// Bottom, Horizental and Vertical methods do not write it, so in 3D mode those bars keep
        /// the last value.
        /// </summary>
        protected float topOffset;

        /// <summary>
        /// Written by the same methods as topOffset, with a sign rule that is usually mirrored at
        /// the other end. Read through BottomOffset.
        /// </summary>
        protected float bottomOffset;

        /// <summary>
        /// Four world-space points for a FrameCASAny bar. Points 0 and 1 define the edge that the
        /// centre is offset from, and the others supply the offset tests. The caller's list is
        /// stored by reference, not copied.
        /// </summary>
        private List<Vector3> AnyFrameCASVertices;

        /// <summary>
        /// World-space input for Any bars (four points) and FrameTF bars (five points; index 4 is
        /// the fan's last corner in 2D and the box's lower-right corner in 3D). The list is stored
        /// by reference.
        /// </summary>
        public List<Vector3> AnyVertices;

        /// <summary>
        /// World-space input for AnyHorizental and AnyVertical bars. The list-taking UpdateBar
        /// overload also replaces it, and GetAnyVertices and GetVerticesOffset read it.
        /// </summary>
        public List<Vector3> AnyHVVertices;
        /// <summary>
        /// z方向位置
        /// </summary>
        protected float zPos = 0f;

        /// <summary>
        /// z方向长度
        /// </summary>
        protected float zLength = 0.1f;

        /// <summary>
        /// Creates a bar with no geometry: the vertex arrays and neighbour lists stay null until
        /// other code fills them and calls CalVertices or ReCal.
        /// </summary>
        public Bar() : base() { }

        /// <summary>
        /// Builds a straight bar with the slope fixed at 0 and topslopeArea set to Null. Because of
        /// Null, a slope given later through UpdateBar is ignored by the slope branches that check
        /// topslopeArea: 2D Left, Right, Top and Vertical, and 3D Left. The 3D Top, Right and
        /// Vertical methods check only the angle and still apply it.
        /// </summary>
        public Bar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float barWidthM)
        {
            // TypeName is a plain tag. ReCal compares neighbours' TypeName with "Glass" to choose
            // how to resize them.
            this.TypeName = "Bar";
            this._topslope = 0f;
            this.topslopeArea = TopslopeArea.Null;
            this.P1M = _p1;
            this.P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            this._barWidthM = barWidthM;
            InitAttactBar();
            InitAlign();
            // CalVertices runs last because it reads every field assigned above: position, cut
            // type, width, slope and slope area. It also reads P1M and P2M through CenterPtM and
            // HalfLengthM.
            CalVertices();
        }

        /// <summary>
        /// Accepts only FrameCASAny. Any other position logs an error and returns before any field
        /// is set, so no geometry is built. The cut type is always Cut90, and the outline comes
        /// entirely from _anyVertices.
        /// </summary>
        public Bar(BarPosition barPosition, Vector2 _p1, Vector2 _p2, float barWidthM, List<Vector3> _anyVertices)
        {
            if (barPosition != BarPosition.FrameCASAny)
            {
                Debug.LogError("barPosition error");
                return;
            }
            this.TypeName = "Bar";
            // The slope is the VirtualCCHelper.AngleBetween value of the x axis and the P1M-to-P2M
            // vector. The FrameCASAny vertex methods do not read _topslope, so it affects only
            // other readers of the field.
            this._topslope = VirtualCCHelper.AngleBetween(Vector2.right, _p2 - _p1);
            this.topslopeArea = TopslopeArea.FrameCASAny;
            // The caller's list is kept as-is. Later edits to it are picked up the next time
            // CalVertices copies from it.
            this.AnyFrameCASVertices = _anyVertices;
            this.P1M = _p1;
            this.P2M = _p2;
            _barPosition = barPosition;
            _barCutType = BarCutType.Cut90;
            this._barWidthM = barWidthM;
            InitAttactBar();
            InitAlign();
            CalVertices();
        }


        /// <summary>
        /// Covers the point-list positions. AnyHorizental and AnyVertical store the list in
        /// AnyHVVertices, while Any and FrameTF store it in AnyVertices. InitAlign is never called
        /// here, so _barAlign keeps the barAlign argument (Center by default). It is assigned
        /// before the position check, so it is set even when an unsupported position logs an error
        /// and returns without geometry.
        /// </summary>
        public Bar(BarPosition barPosition, Vector2 _p1, Vector2 _p2, List<Vector3> _anyVertices, float barWidthM, BarAlign barAlign = BarAlign.Center)
        {
            _barAlign = barAlign;
            if (barPosition == BarPosition.AnyHorizental || barPosition == BarPosition.AnyVertical)
            {
                this.TypeName = "Bar";

                this.AnyHVVertices = _anyVertices;
                this.P1M = _p1;
                this.P2M = _p2;
                _barPosition = barPosition;
                this._barWidthM = barWidthM;
                InitAttactBar();
                CalVertices();
            }
            else if (barPosition == BarPosition.Any)
            {
                this.TypeName = "Bar";

                this.AnyVertices = _anyVertices;
                this.P1M = _p1;
                this.P2M = _p2;
                _barPosition = barPosition;
                this._barWidthM = barWidthM;
                InitAttactBar();
                CalVertices();
            }
            else if (barPosition == BarPosition.FrameTF)
            {
                this.TypeName = "Bar";
                this.AnyVertices = _anyVertices;
                this.P1M = _p1;
                this.P2M = _p2;
                _barPosition = barPosition;
                this._barWidthM = barWidthM;
                InitAttactBar();
                CalVertices();
            }
            else
            {
                Debug.LogError("barPosition error");
                return;
            }

        }



        /// <summary>
        /// General frame-bar constructor with an optional slope in degrees. Unlike the first
        /// constructor, its topslopeArea defaults to FrameNormal, so a non-zero topslope reshapes
        /// Left, Right, Top and Vertical bars right away. The shape follows _quaDrangleBarJoinType,
        /// which is StraightInclined unless changed later.
        /// </summary>
        public Bar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float barWidthM, float topslope = 0f, TopslopeArea _topslopeArea = TopslopeArea.FrameNormal)
        {
            this.TypeName = "Bar";
            this.topslopeArea = _topslopeArea;
            this.P1M = _p1;
            this.P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            this._barWidthM = barWidthM;
            // The slope has to be stored before CalVertices, which reads it directly and also
            // through HalfLengthM (GetBarlenghtM) and CenterPtM.
            this._topslope = topslope;
            InitAttactBar();
            InitAlign();
            CalVertices();
        }



        /// <summary>
        /// 中心点，单位M
        /// </summary>
        public override Vector2 CenterPtM
        {
            get
            {
                // For FrameCASAny the centre is whatever the vertex method last stored in
                // centerPtAny; it is not derived from P1M and P2M.
                if (_barPosition == BarPosition.FrameCASAny)
                {
                    return centerPtAny;
                }
                else if (_barPosition == BarPosition.AnyHorizental || _barPosition == BarPosition.AnyVertical || _barPosition == BarPosition.Any)
                {
                    // The point-list positions return centerPtAnyHV, which is also written only
                    // inside their vertex methods.
                    return centerPtAnyHV;
                }
                else if (_barPosition == BarPosition.Top && Math.Abs(_topslope) > VirtualCCHelper.FloatEpsilon)
                {
                    var m0 = (P1M + P2M) * 0.5f;
                    var line = new Line(P1M, P2M);
                    var pt = new UnitPoint(m0.x, m0.y);
                    var div = pt.Move(line.Normal * -1 * _barWidthM * 0.5);
                    var pm = new Vector2((float)div.X, (float)div.Y);
                    return pm;
                }
                else
                {
                    // Every other position, FrameTF included, uses the plain midpoint of P1M and
                    // P2M. For example, P1M (0,0) and P2M (0.06,1.2) give (0.03,0.6).
                    return ((P1M + P2M) * 0.5f);
                }
            }
        }

        public Vector3 CenterPtM3
        {
            get
            {
                // The z is always 0. The 2D point-list methods subtract this from input points,
                // which leaves each point's z unchanged.
                return new Vector3(CenterPtM.x, CenterPtM.y, 0);
            }
        }

        public Vector3 ProfileCenterPtM3
        {
            get
            {
                // For a sloped Vertical bar of either sign, x is the left edge plus half the
                // width. y is the centre's y plus the midpoint of vertices 0 and 1, the −x side
                // whose top was moved onto the slope. Example: L 1.2, w 0.06, θ 10°, P1M (0,0).
                // Vertex 1 sits at 0.6 − 0.06·tan10° ≈ 0.5894, the midpoint y is ≈ −0.0053, and
                // the result is (0.03, 0.5947, 0).
                if (_barPosition == BarPosition.Vertical)
                {
                    if (_topslope > VirtualCCHelper.FloatEpsilon)
                    {
                        return (new Vector3(this.P1M.x + 0.5f * _barWidthM, 0.5f * (_vertices[0].y + _vertices[1].y) + CenterPtM.y, 0));
                    }
                    else if (_topslope < -VirtualCCHelper.FloatEpsilon)
                    {
                        return (new Vector3(this.P1M.x + 0.5f * _barWidthM, 0.5f * (_vertices[0].y + _vertices[1].y) + CenterPtM.y, 0));
                    }
                }
                // Every other position, and any slope within FloatEpsilon of 0, falls back to the
                // plain 3D centre.
                return (CenterPtM3);
            }

        }

        /// <summary>
        /// 长度，单位M
        /// </summary>
        public float LengthM
        {
            get
            {
                return this.GetBarlenghtM();
            }
        }
        /// <summary>
        /// 长度,单位MM
        /// </summary>
        public float LengthMM
        {
            get
            {
                // Millimetres are metres times 1000; for example 1.2 m gives 1200.
                return this.GetBarlenghtM() * 1000;
            }
        }
        /// <summary>
        /// 半长度，单位M
        /// </summary>
        public float HalfLengthM
        {
            get
            {
                return this.GetBarlenghtM() * 0.5f;
            }
        }
        /// <summary>
        /// 半长度，单位mM
        /// </summary>
        public float HalfLengthMM
        {
            get
            {
                return this.GetBarlenghtM() * 1000 * 0.5f;
            }
        }

        public Vector3[] Vertices
        {
            // Returns the live array, not a copy. Every CalVertices call replaces the array, so a
            // reference taken earlier keeps the old geometry.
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
        /// 单位M
        /// </summary>
        public float WidthM
        {
            get
            {
                // This is the raw x span of the two points, not _barWidthM. For a vertical box bar
                // it equals the width; for a horizontal one it equals the length.
                return P2M.x - P1M.x;
            }
        }
        /// <summary>
        /// 单位M
        /// </summary>
        public float HeightM
        {
            get
            {
                return (P2M.y - P1M.y);
            }
        }




        /// <summary>
        /// The measure depends on the position. FrameCASAny uses the straight P1M–P2M distance;
        /// vertical kinds use the y span and horizontal kinds the x span. A sloped Top bar also
        /// uses the distance, because its points are the ends of the slanted edge. Example: (0,1)
        /// to (1.2,1.5) gives 1.3 rather than 1.2. Any, FrameTF and unknown positions return 0,
        /// which makes HalfLengthM 0 for them.
        /// </summary>
        public float GetBarlenghtM()
        {

            if (_barPosition == BarPosition.FrameCASAny)
            {
                return Vector2.Distance(P1M, P2M);
            }
            else if (IsVertical())
            {
                return P2M.y - P1M.y;
            }
            else if (IsHorizontal())
            {
                // Slopes within FloatEpsilon of 0 count as flat, so the x span is used.
                if (Math.Abs(this._topslope) <= VirtualCCHelper.FloatEpsilon)
                {
                    return P2M.x - P1M.x;
                }
                else
                {
                    if (_barPosition == BarPosition.Top)
                    {
                        return Vector2.Distance(P1M, P2M);
                    }
                    else
                    {
                        return P2M.x - P1M.x;
                    }

                }
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// 偏移量，单位M
        /// </summary>
        public Vector2 PosOffset2M
        {
            get
            {
                // Unlike CenterPtM, this ignores FrameCASAny and the sloped-Top shift, giving the
                // plain midpoint for them. ReCal makes up for that by placing those bars at
                // CenterPtM instead.
                if (_barPosition == BarPosition.AnyHorizental || _barPosition == BarPosition.AnyVertical || _barPosition == BarPosition.Any)
                {
                    return centerPtAnyHV;
                }
                return ((P2M + P1M) * 0.5f);
            }
        }
        /// <summary>
        /// 偏移量，单位M
        /// </summary>
        public Vector3 PosOffset3M
        {
            get
            {
                return new Vector3(PosOffset2M.x, PosOffset2M.y, 0);
            }
        }

        public Vector2 AlignPM
        {
            get
            {
                return GetAlignPM();
            }
        }
        /// <summary>
        /// 单位MM
        /// </summary>
        public Vector2 P1MMCC
        {
            get
            {
                // Converts to millimetres the point on the centre line at the P1M end. Vertical
                // bars step half a width right; all other positions step half a width up. Example:
                // vertical P1M (0,0), width 0.06 gives (30,0); horizontal P1M (0,1) gives
                // (0,1030).
                if (IsVertical())
                {
                    return (P1M + new Vector2(+0.5f * _barWidthM, 0)) * 1000;
                }
                else if (IsHorizontal())
                {
                    return (P1M + new Vector2(0, +0.5f * _barWidthM)) * 1000;
                }
                else
                {
                    return (P1M + new Vector2(0, +0.5f * _barWidthM)) * 1000;
                }
            }
        }
        /// <summary>
        /// 单位MM
        /// </summary>
        public Vector2 P2MMCC
        {
            get
            {
                if (IsVertical())
                {
                    // Mirror of P1MMCC, stepping half a width back from P2M. Example: vertical P2M
                    // (0.06,1.2), width 0.06 gives (30,1200).
                    return (P2M - new Vector2(+0.5f * _barWidthM, 0)) * 1000;
                }
                else if (IsHorizontal())
                {
                    return (P2M - new Vector2(0, +0.5f * _barWidthM)) * 1000;
                }
                else
                {
                    return (P2M - new Vector2(0, +0.5f * _barWidthM)) * 1000;
                }
            }
        }

        public float HalfZLength
        {
            // The 3D methods put the back face at zPos minus this and the front face at zPos plus
            // this. With the defaults zPos 0 and zLength 0.1, the box spans z −0.05 to 0.05.
            get { return 0.5f * zLength; }
        }

        public float ZLength
        {
            get { return zLength; }
            // A new depth reaches the mesh only after the next CalVertices or ReCal in 3D mode.
            // The 2D vertex methods do not use it.
            set { zLength = value; }
        }

        public Vector3[] VerticesDFX
        {
            get
            {
                // Holds a copy of the 2D vertices taken at the end of CalVertices2D. CalVertices3D
                // does not refresh it, so in 3D mode it keeps what an earlier 2D pass or the
                // setter left.
                return verticesDFX;
            }

            set
            {
                verticesDFX = value;
            }
        }

        public float TopOffset
        {
            get { return topOffset; }
        }

        public float BottomOffset
        {
            get { return bottomOffset; }
        }

        public float ProfileLengthLeft
        {
            get
            {
                return profileLengthLeft;
            }

            set
            {
                // Writable, but the vertex methods that compute profile lengths overwrite both
                // values, so a value set here lasts only until the next such pass.
                profileLengthLeft = value;
            }
        }

        public float ProfileLengthRight
        {
            get
            {
                return profileLengthRight;
            }

            set
            {
                profileLengthRight = value;
            }
        }

        public float ProfileLengthMax
        {


            get
            {
                // Example: a Cut45 left bar of length 1.0 and width 0.06 has profiles 1.0 and
                // 0.88, so this returns 1.0.
                return Mathf.Max(profileLengthLeft, profileLengthRight);
            }
        }

        public bool IsVertical()
        {
            // FrameCASAny, Any and FrameTF count as neither vertical nor horizontal. That sends
            // Any and FrameTF to GetBarlenghtM's 0, all three to the last branch of P1MMCC and
            // P2MMCC, and all three to the ReCal branch that resizes no neighbours.
            if (_barPosition == BarPosition.Left || _barPosition == BarPosition.Right || _barPosition == BarPosition.Vertical || _barPosition == BarPosition.AnyVertical)
            {
                return true;
            }
            return false;
        }

        public bool IsHorizontal()
        {
            // Top, Bottom, Horizental and AnyHorizental are horizontal. ReCal uses this to resize
            // UpList and DownList, and GetAlignPM uses it to choose which alignment rules apply.
            if (_barPosition == BarPosition.Top || _barPosition == BarPosition.Bottom || _barPosition == BarPosition.Horizental || _barPosition == BarPosition.AnyHorizental)
            {
                return true;
            }
            return false;
        }

        public List<Vector3> GetAnyVertices()
        {
            // Returns the stored list itself, not a copy, for the three point-list kinds. It
            // returns null for every other position, including FrameTF, even though FrameTF also
            // keeps AnyVertices.
            if (_barPosition == BarPosition.AnyHorizental || _barPosition == BarPosition.AnyVertical)
            {
                return AnyHVVertices;
            }
            if (_barPosition == BarPosition.Any)
            {
                return AnyVertices;
            }
            return null;
        }

        /// <summary>
        /// Builds new lists and leaves the stored points untouched. AnyHorizental points are
        /// shifted down by the mean y of P1M and P2M; AnyVertical points are shifted left by their
        /// mean x. Example: AnyHorizental with P1M.y 1.0 and P2M.y 1.06 turns (0.2, 1.0, 0) into
        /// (0.2, −0.03, 0). Other positions return null.
        /// </summary>
        public List<Vector3> GetVerticesOffset()
        {
            if (_barPosition == BarPosition.AnyHorizental)
            {
                var result = AnyHVVertices.Select
                                ((x) =>
                                {
                                    return x - new Vector3(0, 0.5f * (P1M.y + P2M.y), 0);
                                }).ToList();
                return result;
            }
            if (_barPosition == BarPosition.AnyVertical)
            {
                var result = AnyHVVertices.Select
                                ((x) =>
                                {
                                    return x - new Vector3(0.5f * (P1M.x + P2M.x), 0, 0);

                                }).ToList();
                return result;
            }
            return null;
        }

        protected void InitAttactBar()
        {
            // ReCal iterates these lists without a null check, so they must exist before ReCal
            // runs.
            this.UpList = new List<CCBase>();
            this.DownList = new List<CCBase>();
            this.LeftList = new List<CCBase>();
            this.RightList = new List<CCBase>();
        }

        protected void InitAlign()
        {
            // Maps the four outer-frame positions to the alignment with the same name; every other
            // position keeps whatever _barAlign already holds. GetAlignPM later reads this to
            // choose the anchor point.
            switch (_barPosition)
            {
                case (BarPosition.Left):
                    this._barAlign = BarAlign.Left;
                    break;
                case (BarPosition.Right):
                    this._barAlign = BarAlign.Right;
                    break;
                case (BarPosition.Top):
                    this._barAlign = BarAlign.Top;
                    break;
                case (BarPosition.Bottom):
                    this._barAlign = BarAlign.Bottom;
                    break;
                default:
                    break;
            }
        }

        public void CalVertices()
        {
            // Only ThreeDMode builds the box; TwoDMode and any other mode build the flat quad.
            // Both paths replace the vertex, normal, UV and triangle arrays, so the mode must be
            // set before this runs, and a later mode change needs another call.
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
            // Allocates four-entry arrays and sets the default index list, then lets the position
            // method fill _vertices. UVs and copies come after, because they read the finished
            // vertices. FrameCASAny and the point-list kinds replace _vertices with a copy of
            // their input. The copy loop at the end writes into four-entry arrays, so those inputs
            // need exactly four points; FrameTF needs five and gets its own arrays.
            _vertices = new Vector3[4];
            _normals = new Vector3[4];
            _vertices4 = new Vector3[4];
            _vertices4World = new Vector3[4];
            // Indices 0,1,2 and 3,2,1 form two triangles that share the 1–2 diagonal. They cover
            // the quad whose corners are ordered low-left, high-left, low-right, high-right in the
            // Cut90 layouts. FrameTF swaps in its own fan inside CalVerticesFrameTFValue.
            _triangles = new int[6] { 0, 1, 2, 3, 2, 1 };
            switch (_barPosition)
            {
                case (BarPosition.Left):
                    CalVerticesLeftValue();
                    break;
                case (BarPosition.Right):
                    CalVerticesRightValue();
                    break;
                case (BarPosition.Top):
                    CalVerticesTopValue();
                    break;
                case (BarPosition.Bottom):
                    CalVerticesBottomValue();
                    break;
                case (BarPosition.Horizental):
                    CalVerticesHorizentalValue();
                    break;
                case (BarPosition.Vertical):
                    CalVerticesVerticalValue();
                    break;
                case (BarPosition.FrameCASAny):
                    CalVerticesFrameCASAnyValue();
                    break;
                case (BarPosition.AnyHorizental):
                    CalVerticesAnyHorizentalValue();
                    break;
                case (BarPosition.AnyVertical):
                    CalVerticesAnyVerticalValue();
                    break;
                case (BarPosition.Any):
                    CalVerticesAnyValue();
                    break;
                case (BarPosition.FrameTF):
                    CalVerticesFrameTFValue();
                    break;
                // Unknown positions leave all four vertices at (0,0,0), so the UVs and mesh
                // collapse to a point.
                default:
                    break;
            }

            // Vertical-type bars map u across the width (0 on −x, 1 on +x) and v to each vertex's
            // height above vertex 0, in metres. Example: Cut45 left bar, length 1.0, width 0.06
            // gives v values 0, 1.0, 0.06 and 0.94.
            if (_barPosition == BarPosition.Left || _barPosition == BarPosition.Vertical || _barPosition == BarPosition.AnyVertical)
            {
                _uvs = new Vector2[]
                {
                    new Vector2(0.0f, 0.0f),
                    new Vector2(0.0f, _vertices[1].y - _vertices[0].y),
                    new Vector2(1f, _vertices[2].y - _vertices[0].y),
                    new Vector2(1f,  _vertices[3].y- _vertices[0].y)
                };
            }
            else if (_barPosition == BarPosition.FrameTF)
            {
                // FrameTF has five vertices, so it gets five UVs: u runs 0, 0, 0.5, 1, 1, with v
                // as each vertex's height above vertex 0.
                _uvs = new Vector2[]
                {
                    new Vector2(0.0f, 0.0f),
                    new Vector2(0.0f, _vertices[1].y  - _vertices[0].y),
                    new Vector2(0.5f, _vertices[2].y  - _vertices[0].y),
                    new Vector2(1f,  _vertices[3].y   - _vertices[0].y),
                    new Vector2(1f,  _vertices[4].y   - _vertices[0].y)
                };

            }
            else if (_barPosition == BarPosition.Right)
            {
                // Right bars measure v from vertex 2, the bottom of the full-length +x side, which
                // maps to (1,0). Example: Cut45, length 1.0, width 0.06 gives v values 0.06, 0.94,
                // 0 and 1.0.
                _uvs = new Vector2[]
                {
                    new Vector2(0.0f, _vertices[0].y - _vertices[2].y),
                    new Vector2(0.0f,  _vertices[1].y - _vertices[2].y),
                    new Vector2(1f, 0f),
                    new Vector2(1f,  _vertices[3].y - _vertices[2].y)
                };
            }
            else if (_barPosition == BarPosition.Bottom || _barPosition == BarPosition.Horizental || _barPosition == BarPosition.AnyHorizental)
            {
                // Horizontal-type bars run v along the length using each vertex's x offset from
                // vertex 0, with u alternating 1, 0, 1, 0. Example: Cut45 bottom bar, length 1.0,
                // width 0.06 gives v values 0, 0.06, 1.0 and 0.94.
                _uvs = new Vector2[]
                {
                    new Vector2(1f, 0.0f),
                    new Vector2(0.0f,  _vertices[1].x - _vertices[0].x),
                    new Vector2(1f,  _vertices[2].x - _vertices[0].x),
                    new Vector2(0.0f,  _vertices[3].x - _vertices[0].x)
                };
            }
            else if (_barPosition == BarPosition.Top)
            {
                // Top bars choose among three layouts. FrameCAS compares the two diagonals; the
                // other areas compare the lower edge 0–2 with the upper edge 1–3. The
                // distance-based layouts measure v from a helper point pm placed one width off a
                // corner along an edge normal, so a slanted edge is textured along its own
                // direction.
                if (topslopeArea == TopslopeArea.FrameCAS)
                {
                    var d0 = Vector2.Distance(_vertices[0], _vertices[3]);
                    var d1 = Vector2.Distance(_vertices[1], _vertices[2]);
                    // When diagonal 1–2 is longer, pm is vertex 1 moved one width along −Normal of
                    // edge 1–3, and vertex 1 gets v 0. Otherwise pm is vertex 0 moved along
                    // +Normal of edge 0–2, and vertex 0 gets v 0.
                    if (d1 > d0)
                    {
                        var m0 = _vertices[1];
                        var line = new Line(_vertices[1], _vertices[3]);
                        var pt = new UnitPoint(m0.x, m0.y);
                        var div = pt.Move(-line.Normal * _barWidthM);
                        var pm = new Vector2((float)div.X, (float)div.Y);
                        _uvs = new Vector2[]
                        {
                        new Vector2(1f, Vector2.Distance(_vertices[0], pm)),
                        new Vector2(0.0f, 0),
                        new Vector2(1f,  Vector2.Distance(_vertices[2], pm)),
                        new Vector2(0.0f,  Vector2.Distance(_vertices[1], _vertices[3]))
                        };
                    }
                    else
                    {
                        var m0 = _vertices[0];
                        var line = new Line(_vertices[0], _vertices[2]);
                        var pt = new UnitPoint(m0.x, m0.y);
                        var div = pt.Move(line.Normal * _barWidthM);
                        var pm = new Vector2((float)div.X, (float)div.Y);
                        _uvs = new Vector2[]
                        {
                        new Vector2(1f, 0),
                        new Vector2(0.0f, Vector2.Distance(_vertices[1], pm)),
                        new Vector2(1f,  Vector2.Distance(_vertices[2], _vertices[0])),
                        new Vector2(0.0f,  Vector2.Distance(_vertices[3], pm))
                        };
                    }
                }
                else
                {
                    // An unsloped Cut90 top has equal edges, and a Cut45 top has a lower edge two
                    // widths shorter. Both therefore fail d2 > d1 and take the distance layout;
                    // only a lower edge longer than the upper one takes the x-offset layout.
                    var d1 = Vector2.Distance(_vertices[1], _vertices[3]);
                    var d2 = Vector2.Distance(_vertices[0], _vertices[2]);
                    var m0 = _vertices[1];
                    var line = new Line(_vertices[1], _vertices[3]);
                    var pt = new UnitPoint(m0.x, m0.y);
                    var div = pt.Move(-line.Normal * _barWidthM);
                    var pm = new Vector2((float)div.X, (float)div.Y);
                    pt = new UnitPoint(_vertices[3].x, _vertices[3].y);
                    div = pt.Move(-line.Normal * _barWidthM);
                    var pm2 = new Vector2((float)div.X, (float)div.Y);
                    if (d2 > d1)
                    {

                        _uvs = new Vector2[]
                        {
                            new Vector2(1f, 0.0f),

                            new Vector2(0.0f,  _vertices[1].x - _vertices[0].x),
                            new Vector2(1f,  _vertices[2].x - _vertices[0].x),
                            new Vector2(0.0f,  _vertices[3].x - _vertices[0].x)
                        };
                    }
                    else
                    {
                        _uvs = new Vector2[]
                        {
                            new Vector2(1f, Vector2.Distance(_vertices[0], pm)),
                            new Vector2(0.0f, 0),
                            new Vector2(1f,  Vector2.Distance(_vertices[2], pm)),
                            new Vector2(0.0f,  Vector2.Distance(_vertices[1], _vertices[3]))
                        };
                    }
                }
            }
            else if (_barPosition == BarPosition.Any)
            {
                // Any bars always take the horizontal x-offset layout, whatever direction their
                // points actually run.
                _uvs = new Vector2[]
                {
                    new Vector2(1f, 0.0f),
                    new Vector2(0.0f,  _vertices[1].x - _vertices[0].x),
                    new Vector2(1f,  _vertices[2].x - _vertices[0].x),
                    new Vector2(0.0f,  _vertices[3].x - _vertices[0].x)
                };
            }
            else
            {
                // The remaining positions (FrameCASAny and unknown ones) map u across and v to the
                // bar length. For FrameCASAny that length is the P1M–P2M distance.
                _uvs = new Vector2[]
                {
                    new Vector2(0.0f, 0.0f),
                    new Vector2(0.0f, GetBarlenghtM() ),
                    new Vector2(1f, 0.0f),
                    new Vector2(1f,GetBarlenghtM() )
                };
            }
            if (_barPosition == BarPosition.FrameTF)
            {
                // FrameTF needs five-entry arrays here, because its vertex method replaced
                // _vertices with five points after the four-entry arrays above were allocated.
                _normals = new Vector3[5];
                _vertices4 = new Vector3[5];
                _vertices4World = new Vector3[5];
                verticesDFX = new Vector3[5];
                for (int i = 0; i < _vertices.Length; i++)
                {
                    verticesDFX[i] = _vertices[i];
                    _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0f);
                }
                _normals[0] = Vector3.back;
                _normals[1] = Vector3.back;
                _normals[2] = Vector3.back;
                _normals[3] = Vector3.back;
                _normals[4] = Vector3.back;
            }
            else
            {
                // verticesDFX gets its own array of struct copies, so later edits to it do not
                // move _vertices.
                verticesDFX = new Vector3[4];
                for (int i = 0; i < _vertices.Length; i++)
                {
                    verticesDFX[i] = _vertices[i];
                    _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0f);
                }
                _normals[0] = Vector3.back;
                _normals[1] = Vector3.back;
                _normals[2] = Vector3.back;
                _normals[3] = Vector3.back;
            }

        }

        /// <summary>
        /// 左构件-主要计算偏移量
        /// </summary>
        void CalVerticesLeftValue()
        {
            // Lays out a left bar with x across the width (−w/2 to +w/2) and y along the length
            // (−L/2 to +L/2), centred on zero. The array must already exist; CalVertices2D
            // allocates it first.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            // Cut45 shortens the +x side by one width at each end, Cut90 keeps a rectangle, and
            // any other cut falls back to the Cut45 shape. Example: L 1.0, w 0.06 gives
            // (−0.03,−0.5), (−0.03,0.5), (0.03,−0.44) and (0.03,0.44).
            if (_barCutType == BarCutType.Cut45)
            {
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth + barWidth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth - barWidth);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth);
            }
            else //默认值45度切割
            {
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth + barWidth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth - barWidth);
            }

            if (topslopeArea == TopslopeArea.FrameNormal)
            {
                // A slope within FloatEpsilon of 0 leaves the cut shape untouched. The slope is
                // stored in degrees and converted to radians for the trigonometry.
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        // point0 is the top −x corner shifted right by w/sin θ, and point1 lies
                        // one unit from it in direction θ. A horizontal shift d moves a line of
                        // angle θ by d·sin θ, so this line runs parallel to the slope through
                        // (−w/2, L/2) at distance w. startPoint1 and startPoint2 both have x =
                        // w/2, so vertex 3 is placed on that vertical. Example: θ 30°, w 0.06 puts
                        // it at y ≈ L/2 − 0.0346.
                        var point0 = new Vector2((float)(-barWidth2 + barWidth / Math.Sin(radian)), barHalflenth);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(barWidth2, barWidth);
                        var startPoint2 = new Vector2(barWidth2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[3] = result1;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        // StraightH uses the same parallel line and also moves vertex 1 onto it at
                        // x = −w/2. There the line is w/cos θ below L/2; for θ 30° and w 0.06 that
                        // is 0.0693.
                        var point0 = new Vector2((float)(-barWidth2 + barWidth / Math.Sin(radian)), barHalflenth);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(barWidth2, barWidth);
                        var startPoint2 = new Vector2(barWidth2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[3] = result1;
                        var startPoint3 = new Vector2(-barWidth2, barWidth);
                        var startPoint4 = new Vector2(-barWidth2, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[1] = result2;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        // StraightV starts the line at vertex 1 itself, so vertex 3 lands at y =
                        // L/2 + w·tan θ. Example: θ 10°, w 0.06 gives 0.5 + 0.0106 for L 1.0.
                        var point0 = _vertices[1];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(barWidth2, barWidth);
                        var startPoint2 = new Vector2(barWidth2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[3] = result1;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        // Slopes strictly between 0 and 180 degrees level vertex 3 with vertex 1,
                        // giving a square top. Slopes strictly between −180 and 0 use the inclined
                        // construction. Exactly ±180 or values beyond leave the corners as cut.
                        if (_topslope > 0 && _topslope < 180)
                        {
                            this._vertices[3] = new Vector2(barWidth2, _vertices[1].y);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            var point0 = new Vector2((float)(-barWidth2 + barWidth / Math.Sin(radian)), barHalflenth);
                            var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                            var startPoint1 = new Vector2(barWidth2, barWidth);
                            var startPoint2 = new Vector2(barWidth2, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                            this._vertices[3] = result1;
                        }
                    }


                }
            }
            else if (topslopeArea == TopslopeArea.FrameCA)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    // FrameCA starts the line at the unshifted corner (−w/2, L/2), so only vertex
                    // 3 moves, onto the slope through that corner.
                    var point0 = new Vector2(-barWidth2, barHalflenth);
                    var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                    var startPoint1 = new Vector2(barWidth2, barWidth);
                    var startPoint2 = new Vector2(barWidth2, 0f);
                    var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                    this._vertices[3] = result1;
                }
            }
            // topOffset is how far vertex 3 sits above vertex 1 and bottomOffset how far vertex 2
            // sits above vertex 0. The profile lengths are the −x and +x side lengths. Cut45
            // example with L 1.0 and w 0.06: topOffset −0.06, bottomOffset 0.06, left 1.0, right
            // 0.88.
            topOffset = _vertices[3].y - _vertices[1].y;
            bottomOffset = _vertices[2].y - _vertices[0].y;
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
            profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);



        }


        /// <summary>
        /// 右侧构件
        /// </summary>
        void CalVerticesRightValue()
        {
            // A right bar mirrors the left bar. Cut45 shortens the −x side, and the slope reshapes
            // vertex 1 (plus vertex 3 for StraightH), with lines built from the +x top corner
            // (w/2, L/2).
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;

            // Cut45 example: L 1.0, w 0.06 gives (−0.03,−0.44), (−0.03,0.44), (0.03,−0.5) and
            // (0.03,0.5).
            if (_barCutType == BarCutType.Cut45)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth + barWidth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth - barWidth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth);
            }
            else  //默认值45度切割
            {
                //按识图来
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth + barWidth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth - barWidth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth);
            }


            if (topslopeArea == TopslopeArea.FrameNormal)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        // Here point0 is (w/2 + w/sin θ, L/2), so the parallel line is shifted off
                        // the +x top corner, and startPoint1 and startPoint2 fix vertex 1 on x =
                        // −w/2.
                        var point0 = new Vector2((float)(barWidth2 + barWidth / Math.Sin(radian)), barHalflenth);
                        //point1
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        //startPoint
                        var startPoint1 = new Vector2(-barWidth2, barWidth);
                        var startPoint2 = new Vector2(-barWidth2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = result1;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2((float)(barWidth2 + barWidth / Math.Sin(radian)), barHalflenth);
                        //point1
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        //startPoint
                        var startPoint1 = new Vector2(-barWidth2, barWidth);
                        var startPoint2 = new Vector2(-barWidth2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = result1;

                        // Under StraightH vertex 3 also moves onto the same line at x = w/2, which
                        // lies w/cos θ below L/2.
                        var startPoint3 = new Vector2(barWidth2, barWidth);
                        var startPoint4 = new Vector2(barWidth2, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[3] = result2;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        // StraightV runs the line through vertex 3 itself, so vertex 1 lands at y
                        // = L/2 − w·tan θ.
                        var point0 = _vertices[3];
                        //point1
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        //startPoint
                        var startPoint1 = new Vector2(-barWidth2, barWidth);
                        var startPoint2 = new Vector2(-barWidth2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = result1;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        // The mirror of the left rule: positive slopes use the inclined
                        // construction, and negative slopes level vertex 1 with vertex 3.
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point0 = new Vector2((float)(barWidth2 + barWidth / Math.Sin(radian)), barHalflenth);
                            //point1
                            var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                            //startPoint
                            var startPoint1 = new Vector2(-barWidth2, barWidth);
                            var startPoint2 = new Vector2(-barWidth2, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                            this._vertices[1] = result1;
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            this._vertices[1] = new Vector2(-barWidth2, _vertices[3].y);
                        }
                    }


                }
            }
            else if (topslopeArea == TopslopeArea.FrameCA)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    // FrameCA starts the line at the unshifted corner (w/2, L/2), so only vertex 1
                    // moves.
                    var point0 = new Vector2(barWidth2, barHalflenth);
                    var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                    var startPoint1 = new Vector2(-barWidth2, barWidth);
                    var startPoint2 = new Vector2(-barWidth2, 0f);
                    var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                    this._vertices[1] = result1;
                }
            }

            // The sides are swapped relative to the left bar. topOffset compares the lower ends
            // (vertex 2 above vertex 0) and bottomOffset the upper ends (vertex 3 above vertex 1).
            // profileLengthLeft is the +x side. Cut45 example with L 1.0 and w 0.06: topOffset
            // −0.06, bottomOffset 0.06, left 1.0, right 0.88.
            topOffset = _vertices[2].y - _vertices[0].y;
            bottomOffset = _vertices[3].y - _vertices[1].y;
            profileLengthLeft = Vector2.Distance(_vertices[2], _vertices[3]);
            profileLengthRight = Vector2.Distance(_vertices[0], _vertices[1]);
        }

        /// <summary>
        /// 上构件
        /// </summary>
        void CalVerticesTopValue()
        {
            // Lays out a top bar with x along the length and y across the width. The +y corners 1
            // and 3 span the full length, and Cut45 (also the fallback) insets the −y corners 0
            // and 2 by one width.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            //type
            if (_barCutType == BarCutType.Cut45)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth + barWidth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth - barWidth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2);
            }
            else  //默认值45度切割
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth + barWidth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth - barWidth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2);
            }
            //deal slope
            if (topslopeArea == TopslopeArea.FrameNormal)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    // With a slope, upper corners 1 and 3 become P1M and P2M relative to
                    // CenterPtM, so the upper edge follows the given points. CenterPtM already
                    // includes the half-width shift for sloped tops.
                    _vertices[1] = (P1M - CenterPtM);
                    _vertices[3] = (P2M - CenterPtM);

                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        // The lower edge lies on the line parallel to the slope, shifted w/sin θ
                        // in x from vertex 3, which is w away perpendicularly. The lower corners
                        // sit where that line meets x = vertex1.x + w and x = vertex3.x − w, one
                        // width in from each end.
                        var point0 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        //point1
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        //startPoint
                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        _vertices[0] = result1;
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        _vertices[2] = result2;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        // The lower corners drop straight below the upper ones by w/cos θ, the
                        // vertical thickness of a band of width w at angle θ. Example: θ 30°, w
                        // 0.06 gives a drop of 0.0693. As θ approaches ±90 the cosine approaches 0
                        // and the drop grows very large.
                        var point0 = new Vector2(_vertices[1].x, _vertices[1].y - (float)(barWidth / Math.Cos(radian)));
                        _vertices[0] = point0;

                        var point1 = new Vector2(_vertices[3].x, _vertices[3].y - (float)(barWidth / Math.Cos(radian)));
                        _vertices[2] = point1;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        // point0 is a copy of the original vertex 1, so both upper corners move
                        // along the same line through it, to x = v1.x + w and x = v3.x − w. The
                        // lower corners are then put on the parallel line w away, directly below
                        // the new upper corners.
                        var point0 = _vertices[1];
                        //point1
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        //startPoint
                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        _vertices[1] = result1;

                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        _vertices[3] = result2;

                        var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        //point3
                        var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                        //startPoint
                        var startPoint5 = new Vector2(_vertices[1].x, barWidth);
                        var startPoint6 = new Vector2(_vertices[1].x, 0f);
                        var result3 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                        _vertices[0] = result3;

                        var startPoint7 = new Vector2(_vertices[3].x, barWidth);
                        var startPoint8 = new Vector2(_vertices[3].x, 0f);
                        var result4 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                        _vertices[2] = result4;
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        // For positive slopes, the −x lower corner goes where the lower line meets
                        // the horizontal y = vertex1.y (startPoint5 and startPoint6 share that y),
                        // and the +x corner goes to x = v3.x − w. Negative slopes mirror this: x =
                        // v1.x + w on the −x end and the horizontal y = vertex3.y on the +x end.
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            //point3
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(0f, _vertices[1].y);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            _vertices[0] = result1;

                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, barWidth);
                            var startPoint8 = new Vector2(_vertices[3].x - barWidth, 0f);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            _vertices[2] = result2;
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            //point3
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            //startPoint
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(_vertices[1].x + barWidth, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            _vertices[0] = result1;

                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, _vertices[3].y);
                            var startPoint8 = new Vector2(0f, _vertices[3].y);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            _vertices[2] = result2;
                        }
                    }

                }
            }
            else if (topslopeArea == TopslopeArea.FrameCAS)
            {
                // FrameCAS takes the upper edge from P1M and P2M without checking the angle. The
                // lower edge pm–pm2 is that edge moved one width along −Normal. The lower corners
                // lie straight below the upper ones, on the verticals through vertex1.x and
                // vertex3.x; the 100 and 0 y values only fix those verticals.
                _vertices[1] = (P1M - CenterPtM);
                _vertices[3] = (P2M - CenterPtM);
                var m0 = _vertices[1];
                var m2 = _vertices[3];
                var line = new Line(_vertices[1], _vertices[3]);
                var pt = new UnitPoint(m0.x, m0.y);
                var pt2 = new UnitPoint(m2.x, m2.y);
                var div = pt.Move(-line.Normal * _barWidthM);
                var divEnd = pt2.Move(-line.Normal * _barWidthM);
                var pm = new Vector2((float)div.X, (float)div.Y);
                var pm2 = new Vector2((float)(divEnd.X), (float)(divEnd.Y));
                var point0 = new Vector2(_vertices[1].x, 100);
                var point1 = new Vector2(_vertices[1].x, 0);
                var result1 = VirtualCCHelper.GetIntersection(pm, pm2, point0, point1);
                _vertices[0] = result1;

                var point2 = new Vector2(_vertices[3].x, 100f);
                var point3 = new Vector2(_vertices[3].x, 0f);
                var result2 = VirtualCCHelper.GetIntersection(pm, pm2, point2, point3);
                _vertices[2] = result2;
            }
            // The offsets move each lower corner one width back along +Normal of edge 0–2, then
            // take its distance to the matching upper corner. The sign is negative when the moved
            // point lies left of that corner: point 2 is compared with vertex 3 for topOffset,
            // point 0 with vertex 1 for bottomOffset.
            var m1 = _vertices[0];
            var m3 = _vertices[2];
            var line1 = new Line(_vertices[0], _vertices[2]);
            var ptone = new UnitPoint(m1.x, m1.y);
            var pttwo = new UnitPoint(m3.x, m3.y);
            var div1 = ptone.Move(line1.Normal * _barWidthM);
            var div2 = pttwo.Move(line1.Normal * _barWidthM);
            var pm1 = new Vector2((float)div1.X, (float)div1.Y);
            var pm3 = new Vector2((float)(div2.X), (float)(div2.Y));
            if (pm3.x < _vertices[3].x)
            {
                topOffset = -Vector2.Distance(pm3, _vertices[3]);
            }
            else
            {
                topOffset = Vector2.Distance(pm3, _vertices[3]);
            }
            if (pm1.x < _vertices[1].x)
            {
                bottomOffset = -Vector2.Distance(pm1, _vertices[1]);
            }
            else
            {
                bottomOffset = Vector2.Distance(pm1, _vertices[1]);
            }

            // profileLengthLeft is the upper edge length and profileLengthRight the lower edge
            // length.
            profileLengthLeft = Vector2.Distance(_vertices[1], _vertices[3]);
            profileLengthRight = Vector2.Distance(_vertices[0], _vertices[2]);
        }

        void CalVerticesBottomValue()
        {
            // A bottom bar mirrors the top layout: the −y corners 0 and 2 span the full length,
            // and Cut45 (also the fallback) insets the +y corners 1 and 3 by one width. This
            // method has no slope handling.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            if (_barCutType == BarCutType.Cut45)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth + barWidth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth - barWidth, barWidth2);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2);
            }
            else  //默认值45度切割
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth + barWidth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth - barWidth, barWidth2);
            }


            // Absolute x lets the same formula work at both ends. Cut45 with L 1.0 and w 0.06
            // gives topOffset 0.44 − 0.5 = −0.06 and bottomOffset 0.5 − 0.44 = 0.06.
            // profileLengthLeft is the lower edge (1.0) and profileLengthRight the upper edge
            // (0.88).
            topOffset = Math.Abs(_vertices[1].x) - Math.Abs(_vertices[0].x);
            bottomOffset = Math.Abs(_vertices[2].x) - Math.Abs(_vertices[3].x);
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
            profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);
        }

        void CalVerticesHorizentalValue()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            // Only Cut90 produces a rectangle. Any other cut puts all four vertices at the origin,
            // so both profile lengths come out 0. Both offsets are always 0.
            if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2);
            }
            else
            {
                this._vertices[0] = Vector3.zero;
                this._vertices[1] = Vector3.zero;
                this._vertices[2] = Vector3.zero;
                this._vertices[3] = Vector3.zero;
            }
            bottomOffset = 0;
            topOffset = 0;
            profileLengthLeft = Vector2.Distance(_vertices[1], _vertices[3]);
            profileLengthRight = Vector2.Distance(_vertices[0], _vertices[2]);

        }

        void CalVerticesVerticalValue()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            // Vertical bars also accept only Cut90; any other cut collapses the quad to the
            // origin.
            if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth);
            }
            else
            {
                this._vertices[0] = Vector3.zero;
                this._vertices[1] = Vector3.zero;
                this._vertices[2] = Vector3.zero;
                this._vertices[3] = Vector3.zero;
            }

            // With FrameNormal and a slope, vertex 1 moves to where the line at θ through the top
            // +x corner (w/2, L/2) crosses x = −w/2; the ±100 points just span that vertical. That
            // gives y = L/2 − w·tan θ. Example: L 1.2, w 0.06, θ 10° puts vertex 1 at ≈ 0.5894.
            if (topslopeArea == TopslopeArea.FrameNormal && Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
            {
                var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                var point0 = new Vector2(barWidth2, barHalflenth);
                var point2 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                var startPoint1 = new Vector2(-barWidth2, 100);
                var startPoint2 = new Vector2(-barWidth2, -100);
                var result3 = VirtualCCHelper.GetIntersection(point0, point2, startPoint1, startPoint2);
                _vertices[1] = result3;
            }
            // bottomOffset compares the lower ends and topOffset the upper ends. For the sloped
            // example above, topOffset is 0.6 − 0.5894 ≈ 0.0106. profileLengthLeft is the −x side.
            bottomOffset = _vertices[2].y - _vertices[0].y;
            topOffset = _vertices[3].y - _vertices[1].y;
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
            profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);
        }

        void CalVerticesFrameCASAnyValue()
        {
            // Points 0 and 1 of the input define the reference edge. The centre is that edge's
            // midpoint moved half a width along −Normal, and it must be stored before the shift
            // below, because CenterPtM3 reads centerPtAny for this position.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // ToArray copies the list, so shifting the vertices leaves AnyFrameCASVertices
            // unchanged. p1 to p4 are struct copies taken before the shift, so the offset code
            // below works in world coordinates.
            _vertices = this.AnyFrameCASVertices.ToArray();
            var p1 = _vertices[0];
            var p2 = _vertices[1];
            var p3 = _vertices[2];
            var p4 = _vertices[3];
            var m0 = (p1 + p2) * 0.5f;
            var line = new Line(p1, p2);
            var pt = new UnitPoint(m0.x, m0.y);
            var div = pt.Move(line.Normal * -1 * _barWidthM * 0.5);
            var pm = new Vector2((float)div.X, (float)div.Y);
            //设置中心点
            centerPtAny = pm;


            for (int i = 0; i < _vertices.Length; i++)
            {

                _vertices[i] -= CenterPtM3;
            }


            // new0 and new1 are points 0 and 1 moved one full width along −Normal: where the
            // opposite edge would start and end if it were parallel to the reference edge and as
            // long.
            var pt0 = new UnitPoint(p1.x, p1.y);
            var pp0 = pt0.Move(line.Normal * -1 * _barWidthM);
            var new0 = new Vector2((float)pp0.X, (float)pp0.Y);

            var pt1 = new UnitPoint(p2.x, p2.y);
            var pp1 = pt1.Move(line.Normal * -1 * _barWidthM);
            var new1 = new Vector2((float)pp1.X, (float)pp1.Y);



            // If new1 falls outside the x range of p3 and p4, topOffset is minus its distance to
            // p4; otherwise it is plus. bottomOffset uses the opposite signs, with new0 and p3.
            // Example: with p3.x 0 and p4.x 1, new1 at x 1.05 is outside, so topOffset = −|new1 −
            // p4|.
            if (new1.x > Math.Max(p3.x, p4.x) || new1.x < Math.Min(p3.x, p4.x))
            {
                topOffset = -Vector2.Distance(new1, p4);
            }
            else
            {
                topOffset = Vector2.Distance(new1, p4);
            }

            if (new0.x > Math.Max(p3.x, p4.x) || new0.x < Math.Min(p3.x, p4.x))
            {
                bottomOffset = Vector2.Distance(new0, p3);
            }
            else
            {
                bottomOffset = -Vector2.Distance(new0, p3);
            }


            // The profile lengths are the 0–1 and 2–3 edges. Shifting all points by the same
            // vector does not change these distances.
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
            profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);
        }



        void CalVerticesAnyHorizentalValue()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // Copies the points and centres them on their average. Example: (0,0), (0,0.06),
            // (1,0), (1,0.06) give centre (0.5,0.03) and local corners at x ±0.5, y ±0.03.
            _vertices = this.AnyHVVertices.ToArray();
            var x = this.AnyHVVertices.Average((item) => { return item.x; });
            var y = this.AnyHVVertices.Average((item) => { return item.y; });
            centerPtAnyHV = new Vector2(x, y);

            for (int i = 0; i < _vertices.Length; i++)
            {

                _vertices[i] -= CenterPtM3;
            }



            // These formulas match the Bottom layout, so they expect point 0 low-left, 1
            // high-left, 2 low-right and 3 high-right. With the example points both offsets are 0
            // and both profiles are 1.0.
            topOffset = Math.Abs(_vertices[1].x) - Math.Abs(_vertices[0].x);
            bottomOffset = Math.Abs(_vertices[2].x) - Math.Abs(_vertices[3].x);
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
            profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);
        }

        void CalVerticesAnyVerticalValue()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // Centred on the average as for AnyHorizental. Example: (0,0), (0,1), (0.06,0),
            // (0.06,1) give local corners (±0.03, ±0.5), both offsets 0 and both profiles 1.0.
            _vertices = this.AnyHVVertices.ToArray();
            var x = this.AnyHVVertices.Average((item) => { return item.x; });
            var y = this.AnyHVVertices.Average((item) => { return item.y; });
            centerPtAnyHV = new Vector2(x, y);

            for (int i = 0; i < _vertices.Length; i++)
            {

                _vertices[i] -= CenterPtM3;
            }


            // Only absolute x is compared, so a vertical bar whose ends differ in y alone gives
            // offsets of 0.
            topOffset = Math.Abs(_vertices[3].x) - Math.Abs(_vertices[1].x);
            bottomOffset = Math.Abs(_vertices[2].x) - Math.Abs(_vertices[0].x);
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
            profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);
        }

        void CalVerticesAnyValue()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // The centre is the average of the points. The offsets are signed x differences (v0 −
            // v1 and v3 − v2), measuring how far the points staggered across each end are offset.
            // Example: local (−0.5,−0.03), (−0.47,0.03), (0.5,−0.03), (0.47,0.03) give topOffset
            // −0.03 and bottomOffset −0.03.
            _vertices = this.AnyVertices.ToArray();
            var x = this.AnyVertices.Average((item) => { return item.x; });
            var y = this.AnyVertices.Average((item) => { return item.y; });
            centerPtAnyHV = new Vector2(x, y);

            for (int i = 0; i < _vertices.Length; i++)
            {

                _vertices[i] -= CenterPtM3;
            }

            topOffset = _vertices[0].x - _vertices[1].x;
            bottomOffset = _vertices[3].x - _vertices[2].x;
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
            profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);
        }

        void CalVerticesFrameTFValue()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // FrameTF has no stored centre, so CenterPtM3 here is the plain P1M/P2M midpoint, and
            // all five input points are shifted by it.
            _vertices = this.AnyVertices.ToArray();
            for (int i = 0; i < _vertices.Length; i++)
            {

                _vertices[i] -= CenterPtM3;
            }
            // The offsets and profiles use the Any formulas on points 0–3; point 4 enters only the
            // mesh.
            topOffset = _vertices[0].x - _vertices[1].x;
            bottomOffset = _vertices[3].x - _vertices[2].x;
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
            profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);
            // Replaces the six-index default from CalVertices2D with a fan from vertex 0: (0,1,2),
            // (0,2,3), (0,3,4). It must run after that default is set, or it would be overwritten.
            _triangles = new int[9] { 0, 1, 2, 0, 2, 3, 0, 3, 4 };
        }

        /// <summary>
        /// Builds a box of six faces with four vertices each, so each face can carry its own normal
        /// and UVs. The position method fills the eight corners, with 0–3 at the back depth and 4–7
        /// at the front, then copies them into the faces at slots 8–23. FrameTF enlarges the arrays
        /// to 30. UVs and normals come after the position method because they read its final
        /// vertices and array sizes.
        /// </summary>
        public virtual void CalVertices3D()
        {
            var Number = 36;
            _vertices = new Vector3[24];
            _normals = new Vector3[24];
            _vertices4 = new Vector3[24];
            _vertices4World = new Vector3[24];

            _uvs = new Vector2[24];
            _triangles = new int[Number];
            int x = 0;
            int y = 0;
            // Each pass turns the four vertices y to y+3 of one face into the triangles (y, y+1,
            // y+2) and (y+3, y+2, y+1). Trace: x 0, y 0 gives 0,1,2,3,2,1; x 6, y 4 gives
            // 4,5,6,7,6,5; the last pass is x 30, y 20.
            while (x < Number)
            {
                _triangles[x] = y;
                _triangles[x + 1] = y + 1;
                _triangles[x + 2] = y + 2;
                _triangles[x + 3] = y + 3;
                _triangles[x + 4] = y + 2;
                _triangles[x + 5] = y + 1;
                x = x + 6;
                y = y + 4;
            }
            switch (_barPosition)
            {
                case (BarPosition.Left):
                    CalVerticesLeftValue3D();
                    break;
                case (BarPosition.Right):
                    CalVerticesRightValue3D();
                    break;
                case (BarPosition.Top):
                    CalVerticesTopValue3D();
                    break;
                case (BarPosition.Bottom):
                    CalVerticesBottomValue3D();
                    break;
                case (BarPosition.Horizental):
                    CalVerticesHorizentalValue3D();
                    break;
                case (BarPosition.Vertical):
                    CalVerticesVerticalValue3D();
                    break;
                case (BarPosition.FrameCASAny):
                    CalVerticesFrameCASAnyValue3D();
                    break;
                case (BarPosition.AnyHorizental):
                    CalVerticesAnyHorizentalValue3D();
                    break;
                case (BarPosition.AnyVertical):
                    CalVerticesAnyVerticalValue3D();
                    break;
                case (BarPosition.Any):
                    CalVerticesAnyValue3D();
                    break;
                case (BarPosition.FrameTF):
                    CalVerticesFrameTFValue3D();
                    break;
                default:
                    break;
            }
            // Each face reuses the 2D UV for the matching corner slot, so all six faces show the
            // flat quad's mapping under the same per-position rules as CalVertices2D.
            if (_barPosition == BarPosition.Left || _barPosition == BarPosition.Vertical || _barPosition == BarPosition.AnyVertical)
            {
                _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(0.0f, 0.0f);
                _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, _vertices[1].y - _vertices[0].y);
                _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, _vertices[2].y - _vertices[0].y);
                _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(1f, _vertices[3].y - _vertices[0].y);
            }
            else if (_barPosition == BarPosition.FrameTF)
            {
                // FrameTF's first 24 UVs follow the vertical rule. Slots 24 to 29 exist only
                // because CalVerticesFrameTFValue3D enlarged _uvs before this point. 24–26 get u
                // 0, 0.5, 1 with the heights of vertices 1, 25 and 3; 27–29 take the same values
                // in reverse order.
                _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(0.0f, 0.0f);
                _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, _vertices[1].y - _vertices[0].y);
                _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, _vertices[2].y - _vertices[0].y);
                _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(1f, _vertices[3].y - _vertices[0].y);
                //新加特殊
                _uvs[24] = new Vector2(0.0f, _vertices[1].y - _vertices[0].y);
                _uvs[25] = new Vector2(0.5f, _vertices[25].y - _vertices[0].y);
                _uvs[26] = new Vector2(1f, _vertices[3].y - _vertices[0].y);
                _uvs[29] = new Vector2(0.0f, _vertices[1].y - _vertices[0].y);
                _uvs[28] = new Vector2(0.5f, _vertices[25].y - _vertices[0].y);
                _uvs[27] = new Vector2(1f, _vertices[3].y - _vertices[0].y);
            }
            else if (_barPosition == BarPosition.Right)
            {
                _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(0.0f, _vertices[0].y - _vertices[2].y);
                _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, _vertices[1].y - _vertices[2].y);
                _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, 0f);
                _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(1f, _vertices[3].y - _vertices[2].y);
            }
            else if (_barPosition == BarPosition.Bottom || _barPosition == BarPosition.Horizental || _barPosition == BarPosition.AnyHorizental)
            {
                _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1f, 0f);
                _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, _vertices[1].x - _vertices[0].x);
                _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, _vertices[2].x - _vertices[0].x);
                _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0.0f, _vertices[3].x - _vertices[0].x);
            }
            else if (_barPosition == BarPosition.Top)
            {
                if (topslopeArea == TopslopeArea.FrameCAS)
                {
                    var d0 = Vector2.Distance(_vertices[0], _vertices[3]);
                    var d1 = Vector2.Distance(_vertices[1], _vertices[2]);
                    if (d1 > d0)
                    {
                        var m0 = _vertices[1];
                        var line = new Line(_vertices[1], _vertices[3]);
                        var pt = new UnitPoint(m0.x, m0.y);
                        var div = pt.Move(-line.Normal * _barWidthM);
                        var pm = new Vector2((float)div.X, (float)div.Y);
                        _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1f, Vector2.Distance(_vertices[0], pm));
                        _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, 0);
                        _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, Vector2.Distance(_vertices[2], pm));
                        _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0.0f, Vector2.Distance(_vertices[1], _vertices[3]));
                    }
                    else
                    {
                        var m0 = _vertices[0];
                        var line = new Line(_vertices[0], _vertices[2]);
                        var pt = new UnitPoint(m0.x, m0.y);
                        var div = pt.Move(line.Normal * _barWidthM);
                        var pm = new Vector2((float)div.X, (float)div.Y);
                        _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1f, 0);
                        _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, Vector2.Distance(_vertices[1], pm));
                        _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, Vector2.Distance(_vertices[2], _vertices[0]));
                        _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0.0f, Vector2.Distance(_vertices[3], pm));
                    }
                }
                else
                {
                    var d1 = Vector2.Distance(_vertices[1], _vertices[3]);
                    var d2 = Vector2.Distance(_vertices[0], _vertices[2]);
                    var m0 = _vertices[1];
                    var line = new Line(_vertices[1], _vertices[3]);
                    var pt = new UnitPoint(m0.x, m0.y);
                    var div = pt.Move(-line.Normal * _barWidthM);
                    var pm = new Vector2((float)div.X, (float)div.Y);
                    pt = new UnitPoint(_vertices[3].x, _vertices[3].y);
                    div = pt.Move(-line.Normal * _barWidthM);
                    var pm2 = new Vector2((float)div.X, (float)div.Y);
                    if (d2 > d1)
                    {
                        _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1f, 0.0f);
                        _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, _vertices[1].x - _vertices[0].x);
                        _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, _vertices[2].x - _vertices[0].x);
                        _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0.0f, _vertices[3].x - _vertices[0].x);
                    }
                    else
                    {
                        _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1f, Vector2.Distance(_vertices[0], pm));
                        _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, 0);
                        _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, Vector2.Distance(_vertices[2], pm));
                        _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0.0f, Vector2.Distance(_vertices[1], _vertices[3]));
                    }
                }
            }
            else if (_barPosition == BarPosition.Any)
            {
                _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(1f, 0.0f);
                _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, _vertices[1].x - _vertices[0].x);
                _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, _vertices[2].x - _vertices[0].x);
                _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(0.0f, _vertices[3].x - _vertices[0].x);
            }
            else
            {
                _uvs[0] = _uvs[4] = _uvs[8] = _uvs[12] = _uvs[16] = _uvs[20] = new Vector2(0.0f, 0.0f);
                _uvs[1] = _uvs[5] = _uvs[9] = _uvs[13] = _uvs[17] = _uvs[21] = new Vector2(0.0f, GetBarlenghtM());
                _uvs[2] = _uvs[6] = _uvs[10] = _uvs[14] = _uvs[18] = _uvs[22] = new Vector2(1f, 0.0f);
                _uvs[3] = _uvs[7] = _uvs[11] = _uvs[15] = _uvs[19] = _uvs[23] = new Vector2(1f, GetBarlenghtM());
            }
            // This also covers FrameTF's six extra vertices, because the arrays were enlarged
            // together.
            for (int i = 0; i < _vertices.Length; i++)
            {
                _vertices4[i] = new Vector4(_vertices[i].x, _vertices[i].y, _vertices[i].z, 0f);
            }
            // This loop writes positions into every fourth normal. All 24 normals, and FrameTF's
            // six extra ones, are then overwritten below, so the final normals come only from the
            // fixed list.
            for (int i = 0; i < _normals.Length; i = i + 4)
            {
                _normals[i] = _vertices[i];
            }
            // Face normals in slot order: back 0–3, forward 4–7, left 8–11, right 12–15, up 16–19,
            // down 20–23. The position methods copy corners to match: 8–11 are corners 6, 7, 0, 1
            // on the −x side, 12–15 are 2, 3, 4, 5 on the +x side, 16–19 are 1, 7, 3, 5 on top,
            // and 20–23 are 2, 4, 0, 6 at the bottom.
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
            // FrameTF's extra triangle gets back normals on its back-depth copy and forward
            // normals on its front-depth copy.
            if (_barPosition == BarPosition.FrameTF)
            {
                _normals[24] = _normals[25] = _normals[26] = Vector3.back;
                _normals[27] = _normals[28] = _normals[29] = Vector3.forward;
            }
        }

        /// <summary>
        /// 左构件-主要计算偏移量
        /// </summary>
        void CalVerticesLeftValue3D()
        {
            // Gives the same x/y outline as CalVerticesLeftValue at two depths. Corners 0–3 sit at
            // zPos − half and 4–7 at zPos + half; 4/5 are twins of 2/3 and 6/7 twins of 0/1. Each
            // slope change writes a back corner and its twin, keeping each one's z. Offsets and
            // profile lengths are not recomputed here.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            float width = _barWidthM;
            float width2 = width * 0.5f;
            float height = this.HalfLengthM;
            float zHalfLength = this.HalfZLength;
            if (_barCutType == BarCutType.Cut45)
            {
                this._vertices[0] = new Vector3(-width2, -height, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-width2, height, zPos - zHalfLength);
                this._vertices[2] = new Vector3(width2, -height + width, zPos - zHalfLength);
                this._vertices[3] = new Vector3(width2, height - width, zPos - zHalfLength);
                this._vertices[4] = new Vector3(width2, -height + width, zPos + zHalfLength);
                this._vertices[5] = new Vector3(width2, height - width, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-width2, -height, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-width2, height, zPos + zHalfLength);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                this._vertices[0] = new Vector3(-width2, -height, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-width2, height, zPos - zHalfLength);
                this._vertices[2] = new Vector3(width2, -height, zPos - zHalfLength);
                this._vertices[3] = new Vector3(width2, height, zPos - zHalfLength);
                this._vertices[4] = new Vector3(width2, -height, zPos + zHalfLength);
                this._vertices[5] = new Vector3(width2, height, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-width2, -height, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-width2, height, zPos + zHalfLength);
            }
            else //默认值45度切割
            {
                this._vertices[0] = new Vector3(-width2, -height, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-width2, height, zPos - zHalfLength);
                this._vertices[2] = new Vector3(width2, -height + width, zPos - zHalfLength);
                this._vertices[3] = new Vector3(width2, height - width, zPos - zHalfLength);
                this._vertices[4] = new Vector3(width2, -height + width, zPos + zHalfLength);
                this._vertices[5] = new Vector3(width2, height - width, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-width2, -height, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-width2, height, zPos + zHalfLength);
            }
            // The slope constructions match the 2D left bar: vertex 3 changes together with its
            // twin 5, and vertex 1 together with its twin 7.
            if (topslopeArea == TopslopeArea.FrameNormal)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        var point0 = new Vector2((float)(-width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(width2, width);
                        var startPoint2 = new Vector2(width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);

                        this._vertices[3] = new Vector3(result1.x, result1.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result1.x, result1.y, this._vertices[5].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2((float)(-width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(width2, width);
                        var startPoint2 = new Vector2(width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);

                        this._vertices[3] = new Vector3(result1.x, result1.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result1.x, result1.y, this._vertices[5].z);

                        var startPoint3 = new Vector2(-width2, width);
                        var startPoint4 = new Vector2(-width2, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);

                        this._vertices[1] = new Vector3(result2.x, result2.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result2.x, result2.y, this._vertices[7].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        // point0 copies back corner 1; only its x and y feed the line.
                        var point0 = _vertices[1];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(width2, width);
                        var startPoint2 = new Vector2(width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[3] = new Vector3(result1.x, result1.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result1.x, result1.y, this._vertices[5].z);
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            this._vertices[3] = new Vector3(width2, _vertices[1].y, this._vertices[3].z);
                            this._vertices[5] = new Vector3(width2, _vertices[1].y, this._vertices[5].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            var point0 = new Vector2((float)(-width2 + width / Math.Sin(radian)), height);
                            var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                            var startPoint1 = new Vector2(width2, width);
                            var startPoint2 = new Vector2(width2, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                            this._vertices[3] = new Vector3(result1.x, result1.y, this._vertices[3].z);
                            this._vertices[5] = new Vector3(result1.x, result1.y, this._vertices[5].z);
                        }
                    }
                }
            }
            else if (topslopeArea == TopslopeArea.FrameCA)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    var point0 = new Vector2(-width2, height);
                    var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                    var startPoint1 = new Vector2(width2, width);
                    var startPoint2 = new Vector2(width2, 0f);
                    var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);

                    this._vertices[3] = new Vector3(result1.x, result1.y, this._vertices[3].z);
                    this._vertices[5] = new Vector3(result1.x, result1.y, this._vertices[5].z);
                }
            }
            // With the corners final, the side faces are copied from them. This has to follow the
            // slope step so the faces pick up moved corners.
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
        /// 右侧构件
        /// </summary>
        void CalVerticesRightValue3D()
        {
            // In the 3D right bar, the Cut45 branch sets only corners 0–7. The Cut90 and default
            // branches also apply the angle-gated slope by join type and copy the faces. The block
            // after them applies the topslopeArea-based slope and copies the faces again, so every
            // cut ends with faces built from its final corners. Offsets and profile lengths are
            // not recomputed.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            float width = _barWidthM;
            float width2 = width * 0.5f;
            float height = this.HalfLengthM;
            float zHalfLength = this.HalfZLength;
            if (_barCutType == BarCutType.Cut45)
            {
                //按识图来
                this._vertices[0] = new Vector3(-width2, -height + width, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-width2, height - width, zPos - zHalfLength);
                this._vertices[2] = new Vector3(width2, -height, zPos - zHalfLength);
                this._vertices[3] = new Vector3(width2, height, zPos - zHalfLength);
                this._vertices[4] = new Vector3(width2, -height, zPos + zHalfLength);
                this._vertices[5] = new Vector3(width2, height, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-width2, -height + width, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-width2, height - width, zPos + zHalfLength);
            }
            else if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-width2, -height, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-width2, height, zPos - zHalfLength);
                this._vertices[2] = new Vector3(width2, -height, zPos - zHalfLength);
                this._vertices[3] = new Vector3(width2, height, zPos - zHalfLength);
                this._vertices[4] = new Vector3(width2, -height, zPos + zHalfLength);
                this._vertices[5] = new Vector3(width2, height, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-width2, -height, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-width2, height, zPos + zHalfLength);
                // This step checks only the angle, so it runs even when topslopeArea is Null or
                // FrameCA.
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);

                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);

                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);

                        var startPoint3 = new Vector2(width2, width);
                        var startPoint4 = new Vector2(width2, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);

                        this._vertices[3] = new Vector3(result2.x, result2.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result2.x, result2.y, this._vertices[5].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        var point0 = _vertices[3];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                            var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                            var startPoint1 = new Vector2(-width2, width);
                            var startPoint2 = new Vector2(-width2, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                            this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                            this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            this._vertices[1] = new Vector3(-width2, _vertices[3].y, this._vertices[1].z);
                            this._vertices[7] = new Vector3(-width2, _vertices[3].y, this._vertices[7].z);
                        }
                    }
                }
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
            else
            {
                //按识图来
                this._vertices[0] = new Vector3(-width2, -height + width, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-width2, height - width, zPos - zHalfLength);
                this._vertices[2] = new Vector3(width2, -height, zPos - zHalfLength);
                this._vertices[3] = new Vector3(width2, height, zPos - zHalfLength);
                this._vertices[4] = new Vector3(width2, -height, zPos + zHalfLength);
                this._vertices[5] = new Vector3(width2, height, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-width2, -height + width, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-width2, height - width, zPos + zHalfLength);
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);

                        var startPoint3 = new Vector2(width2, width);
                        var startPoint4 = new Vector2(width2, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);

                        this._vertices[3] = new Vector3(result2.x, result2.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result2.x, result2.y, this._vertices[5].z);
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        var point0 = _vertices[3];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                            var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                            var startPoint1 = new Vector2(-width2, width);
                            var startPoint2 = new Vector2(-width2, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                            this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                            this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            this._vertices[1] = new Vector3(-width2, _vertices[3].y, this._vertices[1].z);
                            this._vertices[7] = new Vector3(-width2, _vertices[3].y, this._vertices[7].z);
                        }
                    }
                }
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

            // This block runs for every cut type. For FrameNormal it reads only the width, the
            // half length and vertex 3, which the first pass leaves as this pass expects for the
            // same join type, so it reproduces the same corners. For FrameCA it places vertex 1
            // and its twin on the line from the unshifted corner.
            if (topslopeArea == TopslopeArea.FrameNormal)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);


                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);

                        var startPoint3 = new Vector2(width2, width);
                        var startPoint4 = new Vector2(width2, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[3] = new Vector3(result2.x, result2.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result2.x, result2.y, this._vertices[5].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        var point0 = _vertices[3];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(-width2, width);
                        var startPoint2 = new Vector2(-width2, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point0 = new Vector2((float)(width2 + width / Math.Sin(radian)), height);
                            var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                            var startPoint1 = new Vector2(-width2, width);
                            var startPoint2 = new Vector2(-width2, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                            this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                            this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            this._vertices[1] = new Vector3(-width2, _vertices[3].y, this._vertices[1].z);
                            this._vertices[7] = new Vector3(-width2, _vertices[3].y, this._vertices[7].z);
                        }
                    }
                }
            }
            else if (topslopeArea == TopslopeArea.FrameCA)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    var point0 = new Vector2(width2, height);
                    var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                    var startPoint1 = new Vector2(-width2, width);
                    var startPoint2 = new Vector2(-width2, 0f);
                    var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                    this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                    this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                }
            }
            // The faces are copied again so they follow corners changed by the block above; for
            // Cut45 this is the only face copy.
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
        /// 上构件
        /// </summary>
        void CalVerticesTopValue3D()
        {
            // In the 3D top bar, Cut45 and the default cut apply the join-type constructions
            // whenever the angle is non-zero, whatever topslopeArea holds. Cut90 runs the FrameCAS
            // construction when topslopeArea is FrameCAS and the angle-gated constructions
            // otherwise. Every branch finishes by copying the faces. Offsets and profile lengths
            // are not recomputed here.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            var zHalfLength = HalfZLength;
            //type
            if (_barCutType == BarCutType.Cut45)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth + barWidth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth - barWidth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth - barWidth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth + barWidth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth, barWidth2, zPos + zHalfLength);
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    // CenterPtM is read once into cc. Upper corners 1 and 3 and their twins 7 and
                    // 5 become P1M and P2M relative to it, each keeping its own depth.
                    var cc = CenterPtM;
                    _vertices[1] = new Vector3((P1M - cc).x, (P1M - cc).y, this._vertices[1].z);
                    _vertices[3] = new Vector3((P2M - cc).x, (P2M - cc).y, this._vertices[3].z);
                    _vertices[7] = new Vector3((P1M - cc).x, (P1M - cc).y, this._vertices[7].z);
                    _vertices[5] = new Vector3((P2M - cc).x, (P2M - cc).y, this._vertices[5].z);

                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        // The lower corners 0 and 2 and their twins 6 and 4 use the same
                        // parallel-line construction as CalVerticesTopValue.
                        var point0 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        // Example: θ 20°, w 0.06 gives a drop of 0.06 / 0.940 ≈ 0.0639 below each
                        // upper corner.
                        var point0 = new Vector2(_vertices[1].x, _vertices[1].y - (float)(barWidth / Math.Cos(radian)));
                        this._vertices[0] = new Vector3(point0.x, point0.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(point0.x, point0.y, this._vertices[6].z);

                        var point1 = new Vector2(_vertices[3].x, _vertices[3].y - (float)(barWidth / Math.Cos(radian)));
                        this._vertices[2] = new Vector3(point1.x, point1.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(point1.x, point1.y, this._vertices[4].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        // point0 is a copy of the original corner 1, so both upper corners move
                        // along one line even though vertex 1 is overwritten first.
                        var point0 = _vertices[1];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[3] = new Vector3(result2.x, result2.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result2.x, result2.y, this._vertices[5].z);

                        var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                        var startPoint5 = new Vector2(_vertices[1].x, barWidth);
                        var startPoint6 = new Vector2(_vertices[1].x, 0f);
                        var result3 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                        this._vertices[0] = new Vector3(result3.x, result3.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(result3.x, result3.y, this._vertices[6].z);
                        var startPoint7 = new Vector2(_vertices[3].x, barWidth);
                        var startPoint8 = new Vector2(_vertices[3].x, 0f);
                        var result4 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                        this._vertices[2] = new Vector3(result4.x, result4.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(result4.x, result4.y, this._vertices[4].z);


                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            // For positive slopes the −x lower corner lies on the horizontal y =
                            // vertex1.y; negative slopes put the +x lower corner on y = vertex3.y
                            // instead.
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(0f, _vertices[1].y);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                            this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, barWidth);
                            var startPoint8 = new Vector2(_vertices[3].x - barWidth, 0f);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                            this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(_vertices[1].x + barWidth, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                            this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, _vertices[3].y);
                            var startPoint8 = new Vector2(0f, _vertices[3].y);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                            this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                        }
                    }
                }
                // Face copy for Cut45, taken after the slope step.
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
            else if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth, barWidth2, zPos + zHalfLength);
                // In the 3D FrameCAS case the verticals for the lower corners are given by points
                // at y = barWidth and y = 0. Any two points with the same x fix the same vertical,
                // so the corners match the 2D result.
                if (topslopeArea == TopslopeArea.FrameCAS)
                {
                    _vertices[1] = new Vector3((P1M - CenterPtM).x, (P1M - CenterPtM).y, zPos - zHalfLength);
                    _vertices[3] = new Vector3((P2M - CenterPtM).x, (P2M - CenterPtM).y, zPos - zHalfLength);
                    _vertices[7] = new Vector3((P1M - CenterPtM).x, (P1M - CenterPtM).y, zPos + zHalfLength);
                    _vertices[5] = new Vector3((P2M - CenterPtM).x, (P2M - CenterPtM).y, zPos + zHalfLength);

                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    var m0 = _vertices[1];
                    var m2 = _vertices[3];
                    var line = new Line(_vertices[1], _vertices[3]);
                    var pt = new UnitPoint(m0.x, m0.y);
                    var pt2 = new UnitPoint(m2.x, m2.y);
                    var div = pt.Move(-line.Normal * _barWidthM);
                    var div2 = pt2.Move(-line.Normal * _barWidthM);
                    var pm = new Vector2((float)div.X, (float)div.Y);
                    var pm2 = new Vector2((float)(div2.X), (float)(div2.Y));
                    var point0 = new Vector2(_vertices[1].x, barWidth);
                    var point1 = new Vector2(_vertices[1].x, 0f);
                    var result1 = VirtualCCHelper.GetIntersection(pm, pm2, point0, point1);
                    this._vertices[0] = new Vector3(result1.x, result1.y, zPos - zHalfLength);
                    this._vertices[6] = new Vector3(result1.x, result1.y, zPos + zHalfLength);

                    var point2 = new Vector2(_vertices[3].x, barWidth);
                    var point3 = new Vector2(_vertices[3].x, 0f);
                    var result2 = VirtualCCHelper.GetIntersection(pm, pm2, point2, point3);
                    this._vertices[2] = new Vector3(result2.x, result2.y, zPos - zHalfLength);
                    this._vertices[4] = new Vector3(result2.x, result2.y, zPos + zHalfLength);


                }
                else if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    // Without FrameCAS, Cut90 uses the same angle-gated constructions as Cut45.
                    var cc = CenterPtM;
                    _vertices[1] = new Vector3((P1M - cc).x, (P1M - cc).y, this._vertices[1].z);
                    _vertices[3] = new Vector3((P2M - cc).x, (P2M - cc).y, this._vertices[3].z);
                    _vertices[7] = new Vector3((P1M - cc).x, (P1M - cc).y, this._vertices[7].z);
                    _vertices[5] = new Vector3((P2M - cc).x, (P2M - cc).y, this._vertices[5].z);

                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        var point0 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));

                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);

                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2(_vertices[1].x, _vertices[1].y - (float)(barWidth / Math.Cos(radian)));
                        this._vertices[0] = new Vector3(point0.x, point0.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(point0.x, point0.y, this._vertices[6].z);

                        var point1 = new Vector2(_vertices[3].x, _vertices[3].y - (float)(barWidth / Math.Cos(radian)));
                        this._vertices[2] = new Vector3(point1.x, point1.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(point1.x, point1.y, this._vertices[4].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        var point0 = _vertices[1];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[3] = new Vector3(result2.x, result2.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result2.x, result2.y, this._vertices[5].z);

                        var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                        var startPoint5 = new Vector2(_vertices[1].x, barWidth);
                        var startPoint6 = new Vector2(_vertices[1].x, 0f);
                        var result3 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                        this._vertices[0] = new Vector3(result3.x, result3.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(result3.x, result3.y, this._vertices[6].z);
                        var startPoint7 = new Vector2(_vertices[3].x, barWidth);
                        var startPoint8 = new Vector2(_vertices[3].x, 0f);
                        var result4 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                        this._vertices[2] = new Vector3(result4.x, result4.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(result4.x, result4.y, this._vertices[4].z);


                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(0f, _vertices[1].y);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                            this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, barWidth);
                            var startPoint8 = new Vector2(_vertices[3].x - barWidth, 0f);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                            this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(_vertices[1].x + barWidth, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                            this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, _vertices[3].y);
                            var startPoint8 = new Vector2(0f, _vertices[3].y);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                            this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                        }
                    }
                }
                // Face copy for Cut90, taken after both slope paths.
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
            else
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth + barWidth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth - barWidth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth - barWidth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth + barWidth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth, barWidth2, zPos + zHalfLength);
                // In the default-cut branch the back corners 1 and 3 and their front twins 7 and 5
                // are moved to P1M/P2M.
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var cc = CenterPtM;
                    _vertices[1] = new Vector3((P1M - cc).x, (P1M - cc).y, this._vertices[1].z);
                    _vertices[3] = new Vector3((P2M - cc).x, (P2M - cc).y, this._vertices[3].z);
                    _vertices[7] = new Vector3((P1M - cc).x, (P1M - cc).y, this._vertices[7].z);
                    _vertices[5] = new Vector3((P2M - cc).x, (P2M - cc).y, this._vertices[5].z);

                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);

                    if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightInclined)
                    {
                        // The default-cut constructions are identical to Cut45; only the starting
                        // inset corners differ from Cut90.
                        var point0 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));

                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);

                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightH)
                    {
                        var point0 = new Vector2(_vertices[1].x, _vertices[1].y - (float)(barWidth / Math.Cos(radian)));
                        this._vertices[0] = new Vector3(point0.x, point0.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(point0.x, point0.y, this._vertices[6].z);

                        var point1 = new Vector2(_vertices[3].x, _vertices[3].y - (float)(barWidth / Math.Cos(radian)));
                        this._vertices[2] = new Vector3(point1.x, point1.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(point1.x, point1.y, this._vertices[4].z);

                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightV)
                    {
                        var point0 = _vertices[1];
                        var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                        var startPoint1 = new Vector2(_vertices[1].x + barWidth, barWidth);
                        var startPoint2 = new Vector2(_vertices[1].x + barWidth, 0f);
                        var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                        this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                        this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                        var startPoint3 = new Vector2(_vertices[3].x - barWidth, barWidth);
                        var startPoint4 = new Vector2(_vertices[3].x - barWidth, 0f);
                        var result2 = VirtualCCHelper.GetIntersection(point0, point1, startPoint3, startPoint4);
                        this._vertices[3] = new Vector3(result2.x, result2.y, this._vertices[3].z);
                        this._vertices[5] = new Vector3(result2.x, result2.y, this._vertices[5].z);

                        var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                        var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                        var startPoint5 = new Vector2(_vertices[1].x, barWidth);
                        var startPoint6 = new Vector2(_vertices[1].x, 0f);
                        var result3 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                        this._vertices[0] = new Vector3(result3.x, result3.y, this._vertices[0].z);
                        this._vertices[6] = new Vector3(result3.x, result3.y, this._vertices[6].z);
                        var startPoint7 = new Vector2(_vertices[3].x, barWidth);
                        var startPoint8 = new Vector2(_vertices[3].x, 0f);
                        var result4 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                        this._vertices[2] = new Vector3(result4.x, result4.y, this._vertices[2].z);
                        this._vertices[4] = new Vector3(result4.x, result4.y, this._vertices[4].z);


                    }
                    else if (_quaDrangleBarJoinType == QuaDrangleBarJoinType.StraightLowCut)
                    {
                        if (_topslope > 0 && _topslope < 180)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(0f, _vertices[1].y);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                            this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, barWidth);
                            var startPoint8 = new Vector2(_vertices[3].x - barWidth, 0f);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                            this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                        }
                        else if (_topslope > -180 && _topslope < 0)
                        {
                            var point2 = new Vector2((float)(_vertices[3].x + barWidth / Math.Sin(radian)), _vertices[3].y);
                            var point3 = new Vector2((float)(point2.x + Math.Cos(radian)), (float)(point2.y + Math.Sin(radian)));
                            var startPoint5 = new Vector2(_vertices[1].x + barWidth, _vertices[1].y);
                            var startPoint6 = new Vector2(_vertices[1].x + barWidth, 0f);
                            var result1 = VirtualCCHelper.GetIntersection(point2, point3, startPoint5, startPoint6);
                            this._vertices[0] = new Vector3(result1.x, result1.y, this._vertices[0].z);
                            this._vertices[6] = new Vector3(result1.x, result1.y, this._vertices[6].z);
                            var startPoint7 = new Vector2(_vertices[3].x - barWidth, _vertices[3].y);
                            var startPoint8 = new Vector2(0f, _vertices[3].y);
                            var result2 = VirtualCCHelper.GetIntersection(point2, point3, startPoint7, startPoint8);
                            this._vertices[2] = new Vector3(result2.x, result2.y, this._vertices[2].z);
                            this._vertices[4] = new Vector3(result2.x, result2.y, this._vertices[4].z);
                        }
                    }
                }
                // Face copy for the default cut, taken after the slope step.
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
        }
        /// <summary>
        /// 下构件
        /// </summary>
        void CalVerticesBottomValue3D()
        {
            // The 3D bottom bar has no slope handling. Each cut writes the eight corners and
            // copies the faces inside its own branch. Cut45 and the fallback inset the +y corners
            // by one width at both ends, as in CalVerticesBottomValue.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            var zHalfLength = HalfZLength;
            if (_barCutType == BarCutType.Cut45)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth + barWidth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth - barWidth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth - barWidth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth + barWidth, barWidth2, zPos + zHalfLength);
                this._vertices[8] = _vertices[6];
                this._vertices[9] = _vertices[7];
                this._vertices[10] = _vertices[0];
                this._vertices[11] = _vertices[1];
                this._vertices[12] = _vertices[2];
                this._vertices[13] = _vertices[3];
                this._vertices[14] = _vertices[4];
                this._vertices[15] = _vertices[5];
                this._vertices[16] = _vertices[1];
                this._vertices[17] = _vertices[7];
                this._vertices[18] = _vertices[3];
                this._vertices[19] = _vertices[5];
                this._vertices[20] = _vertices[2];
                this._vertices[21] = _vertices[4];
                this._vertices[22] = _vertices[0];
                this._vertices[23] = _vertices[6];


            }
            else if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[8] = _vertices[6];
                this._vertices[9] = _vertices[7];
                this._vertices[10] = _vertices[0];
                this._vertices[11] = _vertices[1];
                this._vertices[12] = _vertices[2];
                this._vertices[13] = _vertices[3];
                this._vertices[14] = _vertices[4];
                this._vertices[15] = _vertices[5];
                this._vertices[16] = _vertices[1];
                this._vertices[17] = _vertices[7];
                this._vertices[18] = _vertices[3];
                this._vertices[19] = _vertices[5];
                this._vertices[20] = _vertices[2];
                this._vertices[21] = _vertices[4];
                this._vertices[22] = _vertices[0];
                this._vertices[23] = _vertices[6];


            }
            else  //默认值45度切割
            {
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth + barWidth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth - barWidth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth - barWidth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth + barWidth, barWidth2, zPos + zHalfLength);
                this._vertices[8] = _vertices[6];
                this._vertices[9] = _vertices[7];
                this._vertices[10] = _vertices[0];
                this._vertices[11] = _vertices[1];
                this._vertices[12] = _vertices[2];
                this._vertices[13] = _vertices[3];
                this._vertices[14] = _vertices[4];
                this._vertices[15] = _vertices[5];
                this._vertices[16] = _vertices[1];
                this._vertices[17] = _vertices[7];
                this._vertices[18] = _vertices[3];
                this._vertices[19] = _vertices[5];
                this._vertices[20] = _vertices[2];
                this._vertices[21] = _vertices[4];
                this._vertices[22] = _vertices[0];
                this._vertices[23] = _vertices[6];


            }
        }

        void CalVerticesHorizentalValue3D()
        {
            // Only Cut90 gives a box. Every other cut sets all 24 vertices to the origin.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            var zHalfLength = HalfZLength;
            if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barHalflenth, -barWidth2, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barHalflenth, barWidth2, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barHalflenth, -barWidth2, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barHalflenth, barWidth2, zPos + zHalfLength);
                this._vertices[8] = _vertices[6];
                this._vertices[9] = _vertices[7];
                this._vertices[10] = _vertices[0];
                this._vertices[11] = _vertices[1];
                this._vertices[12] = _vertices[2];
                this._vertices[13] = _vertices[3];
                this._vertices[14] = _vertices[4];
                this._vertices[15] = _vertices[5];
                this._vertices[16] = _vertices[1];
                this._vertices[17] = _vertices[7];
                this._vertices[18] = _vertices[3];
                this._vertices[19] = _vertices[5];
                this._vertices[20] = _vertices[2];
                this._vertices[21] = _vertices[4];
                this._vertices[22] = _vertices[0];
                this._vertices[23] = _vertices[6];


            }
            else
            {
                this._vertices[0] = Vector3.zero;
                this._vertices[1] = Vector3.zero;
                this._vertices[2] = Vector3.zero;
                this._vertices[3] = Vector3.zero;
                this._vertices[4] = Vector3.zero;
                this._vertices[5] = Vector3.zero;
                this._vertices[6] = Vector3.zero;
                this._vertices[7] = Vector3.zero;
                this._vertices[8] = Vector3.zero;
                this._vertices[9] = Vector3.zero;
                this._vertices[10] = Vector3.zero;
                this._vertices[11] = Vector3.zero;
                this._vertices[12] = Vector3.zero;
                this._vertices[13] = Vector3.zero;
                this._vertices[14] = Vector3.zero;
                this._vertices[15] = Vector3.zero;
                this._vertices[16] = Vector3.zero;
                this._vertices[17] = Vector3.zero;
                this._vertices[18] = Vector3.zero;
                this._vertices[19] = Vector3.zero;
                this._vertices[20] = Vector3.zero;
                this._vertices[21] = Vector3.zero;
                this._vertices[22] = Vector3.zero;
                this._vertices[23] = Vector3.zero;


            }
        }

        void CalVerticesVerticalValue3D()
        {
            // Cut90 only. The slope is applied whenever the angle is non-zero, without checking
            // topslopeArea. Vertex 1 and twin 7 move to where the line at θ through (w/2, L/2)
            // meets x = −w/2, at y = L/2 − w·tan θ as in 2D. Other cuts zero every vertex.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点及三角数组异常");
            }
            var barWidth = _barWidthM;
            var barWidth2 = barWidth * 0.5f;
            var barHalflenth = HalfLengthM;
            var zHalfLength = HalfZLength;
            if (_barCutType == BarCutType.Cut90)
            {
                //按识图来
                this._vertices[0] = new Vector3(-barWidth2, -barHalflenth, zPos - zHalfLength);
                this._vertices[1] = new Vector3(-barWidth2, barHalflenth, zPos - zHalfLength);
                this._vertices[2] = new Vector3(barWidth2, -barHalflenth, zPos - zHalfLength);
                this._vertices[3] = new Vector3(barWidth2, barHalflenth, zPos - zHalfLength);
                this._vertices[4] = new Vector3(barWidth2, -barHalflenth, zPos + zHalfLength);
                this._vertices[5] = new Vector3(barWidth2, barHalflenth, zPos + zHalfLength);
                this._vertices[6] = new Vector3(-barWidth2, -barHalflenth, zPos + zHalfLength);
                this._vertices[7] = new Vector3(-barWidth2, barHalflenth, zPos + zHalfLength);
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    var radian = VirtualCCHelper.ConvertDegreesToRadians(_topslope);
                    var point0 = new Vector2(barWidth2, barHalflenth);
                    var point1 = new Vector2((float)(point0.x + Math.Cos(radian)), (float)(point0.y + Math.Sin(radian)));
                    var startPoint1 = new Vector2(-barWidth2, barWidth);
                    var startPoint2 = new Vector2(-barWidth2, 0f);
                    var result1 = VirtualCCHelper.GetIntersection(point0, point1, startPoint1, startPoint2);
                    this._vertices[1] = new Vector3(result1.x, result1.y, this._vertices[1].z);
                    this._vertices[7] = new Vector3(result1.x, result1.y, this._vertices[7].z);
                }
                this._vertices[8] = _vertices[6];
                this._vertices[9] = _vertices[7];
                this._vertices[10] = _vertices[0];
                this._vertices[11] = _vertices[1];
                this._vertices[12] = _vertices[2];
                this._vertices[13] = _vertices[3];
                this._vertices[14] = _vertices[4];
                this._vertices[15] = _vertices[5];
                this._vertices[16] = _vertices[1];
                this._vertices[17] = _vertices[7];
                this._vertices[18] = _vertices[3];
                this._vertices[19] = _vertices[5];
                this._vertices[20] = _vertices[2];
                this._vertices[21] = _vertices[4];
                this._vertices[22] = _vertices[0];
                this._vertices[23] = _vertices[6];


            }
            else
            {
                this._vertices[0] = Vector3.zero;
                this._vertices[1] = Vector3.zero;
                this._vertices[2] = Vector3.zero;
                this._vertices[3] = Vector3.zero;
                this._vertices[4] = Vector3.zero;
                this._vertices[5] = Vector3.zero;
                this._vertices[6] = Vector3.zero;
                this._vertices[7] = Vector3.zero;
                this._vertices[8] = Vector3.zero;
                this._vertices[9] = Vector3.zero;
                this._vertices[10] = Vector3.zero;
                this._vertices[11] = Vector3.zero;
                this._vertices[12] = Vector3.zero;
                this._vertices[13] = Vector3.zero;
                this._vertices[14] = Vector3.zero;
                this._vertices[15] = Vector3.zero;
                this._vertices[16] = Vector3.zero;
                this._vertices[17] = Vector3.zero;
                this._vertices[18] = Vector3.zero;
                this._vertices[19] = Vector3.zero;
                this._vertices[20] = Vector3.zero;
                this._vertices[21] = Vector3.zero;
                this._vertices[22] = Vector3.zero;
                this._vertices[23] = Vector3.zero;


            }
        }

        void CalVerticesFrameCASAnyValue3D()
        {
            // Reads AnyFrameCASVertices directly. centerPtAny is set as in 2D before the first
            // CenterPtM3 read. The corners take the input points' x and y, while z is replaced by
            // the box depths; front corners 4/5 come from points 2/3 and 6/7 from points 0/1.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }

            var p1 = AnyFrameCASVertices[0];
            var p2 = AnyFrameCASVertices[1];
            var p3 = AnyFrameCASVertices[2];
            var p4 = AnyFrameCASVertices[3];
            var m0 = (p1 + p2) * 0.5f;
            var line = new Line(p1, p2);
            var pt = new UnitPoint(m0.x, m0.y);
            var div = pt.Move(line.Normal * -1 * _barWidthM * 0.5);
            var pm = new Vector2((float)div.X, (float)div.Y);
            //设置中心点
            centerPtAny = pm;
            var zHalfLength = HalfZLength;
            this._vertices[0] = new Vector3((AnyFrameCASVertices[0] - CenterPtM3).x, (AnyFrameCASVertices[0] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[1] = new Vector3((AnyFrameCASVertices[1] - CenterPtM3).x, (AnyFrameCASVertices[1] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[2] = new Vector3((AnyFrameCASVertices[2] - CenterPtM3).x, (AnyFrameCASVertices[2] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[3] = new Vector3((AnyFrameCASVertices[3] - CenterPtM3).x, (AnyFrameCASVertices[3] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[4] = new Vector3((AnyFrameCASVertices[2] - CenterPtM3).x, (AnyFrameCASVertices[2] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[5] = new Vector3((AnyFrameCASVertices[3] - CenterPtM3).x, (AnyFrameCASVertices[3] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[6] = new Vector3((AnyFrameCASVertices[0] - CenterPtM3).x, (AnyFrameCASVertices[0] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[7] = new Vector3((AnyFrameCASVertices[1] - CenterPtM3).x, (AnyFrameCASVertices[1] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[8] = _vertices[6];
            this._vertices[9] = _vertices[7];
            this._vertices[10] = _vertices[0];
            this._vertices[11] = _vertices[1];
            this._vertices[12] = _vertices[2];
            this._vertices[13] = _vertices[3];
            this._vertices[14] = _vertices[4];
            this._vertices[15] = _vertices[5];
            this._vertices[16] = _vertices[1];
            this._vertices[17] = _vertices[7];
            this._vertices[18] = _vertices[3];
            this._vertices[19] = _vertices[5];
            this._vertices[20] = _vertices[2];
            this._vertices[21] = _vertices[4];
            this._vertices[22] = _vertices[0];
            this._vertices[23] = _vertices[6];

            // The offsets use the world-space p1 to p4 with the same rule as the 2D method, so
            // both modes give the same values for the same input.
            var pt0 = new UnitPoint(p1.x, p1.y);
            var pp0 = pt0.Move(line.Normal * -1 * _barWidthM);
            var new0 = new Vector2((float)pp0.X, (float)pp0.Y);

            var pt1 = new UnitPoint(p2.x, p2.y);
            var pp1 = pt1.Move(line.Normal * -1 * _barWidthM);
            var new1 = new Vector2((float)pp1.X, (float)pp1.Y);



            if (new1.x > Math.Max(p3.x, p4.x) || new1.x < Math.Min(p3.x, p4.x))
            {
                topOffset = -Vector2.Distance(new1, p4);
            }
            else
            {
                topOffset = Vector2.Distance(new1, p4);
            }

            if (new0.x > Math.Max(p3.x, p4.x) || new0.x < Math.Min(p3.x, p4.x))
            {
                bottomOffset = Vector2.Distance(new0, p3);
            }
            else
            {
                bottomOffset = -Vector2.Distance(new0, p3);
            }


            // These are back-face corners with equal z, so the distances equal the 2D ones.
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
            profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);
        }

        void CalVerticesAnyHorizentalValue3D()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            // The centre is the average of the points, set before the first CenterPtM3 read.
            // Corners take x and y from the points and z from the box depths.
            var zHalfLength = HalfZLength;
            var x = this.AnyHVVertices.Average((item) => { return item.x; });
            var y = this.AnyHVVertices.Average((item) => { return item.y; });
            this.centerPtAnyHV = new Vector2(x, y);
            this._vertices[0] = new Vector3((AnyHVVertices[0] - CenterPtM3).x, (AnyHVVertices[0] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[1] = new Vector3((AnyHVVertices[1] - CenterPtM3).x, (AnyHVVertices[1] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[2] = new Vector3((AnyHVVertices[2] - CenterPtM3).x, (AnyHVVertices[2] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[3] = new Vector3((AnyHVVertices[3] - CenterPtM3).x, (AnyHVVertices[3] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[4] = new Vector3((AnyHVVertices[2] - CenterPtM3).x, (AnyHVVertices[2] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[5] = new Vector3((AnyHVVertices[3] - CenterPtM3).x, (AnyHVVertices[3] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[6] = new Vector3((AnyHVVertices[0] - CenterPtM3).x, (AnyHVVertices[0] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[7] = new Vector3((AnyHVVertices[1] - CenterPtM3).x, (AnyHVVertices[1] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[8] = _vertices[6];
            this._vertices[9] = _vertices[7];
            this._vertices[10] = _vertices[0];
            this._vertices[11] = _vertices[1];
            this._vertices[12] = _vertices[2];
            this._vertices[13] = _vertices[3];
            this._vertices[14] = _vertices[4];
            this._vertices[15] = _vertices[5];
            this._vertices[16] = _vertices[1];
            this._vertices[17] = _vertices[7];
            this._vertices[18] = _vertices[3];
            this._vertices[19] = _vertices[5];
            this._vertices[20] = _vertices[2];
            this._vertices[21] = _vertices[4];
            this._vertices[22] = _vertices[0];
            this._vertices[23] = _vertices[6];

            // These are the same formulas as the 2D AnyHorizental method; they read only x, so the
            // depth does not change them.
            topOffset = Math.Abs(_vertices[1].x) - Math.Abs(_vertices[0].x);
            bottomOffset = Math.Abs(_vertices[2].x) - Math.Abs(_vertices[3].x);
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
            profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);


        }

        void CalVerticesAnyVerticalValue3D()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }

            // Centring and corner layout match AnyHorizental in 3D; only the offset formulas
            // differ.
            var zHalfLength = HalfZLength;
            var x = this.AnyHVVertices.Average((item) => { return item.x; });
            var y = this.AnyHVVertices.Average((item) => { return item.y; });
            this.centerPtAnyHV = new Vector2(x, y);
            this._vertices[0] = new Vector3((AnyHVVertices[0] - CenterPtM3).x, (AnyHVVertices[0] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[1] = new Vector3((AnyHVVertices[1] - CenterPtM3).x, (AnyHVVertices[1] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[2] = new Vector3((AnyHVVertices[2] - CenterPtM3).x, (AnyHVVertices[2] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[3] = new Vector3((AnyHVVertices[3] - CenterPtM3).x, (AnyHVVertices[3] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[4] = new Vector3((AnyHVVertices[2] - CenterPtM3).x, (AnyHVVertices[2] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[5] = new Vector3((AnyHVVertices[3] - CenterPtM3).x, (AnyHVVertices[3] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[6] = new Vector3((AnyHVVertices[0] - CenterPtM3).x, (AnyHVVertices[0] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[7] = new Vector3((AnyHVVertices[1] - CenterPtM3).x, (AnyHVVertices[1] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[8] = _vertices[6];
            this._vertices[9] = _vertices[7];
            this._vertices[10] = _vertices[0];
            this._vertices[11] = _vertices[1];
            this._vertices[12] = _vertices[2];
            this._vertices[13] = _vertices[3];
            this._vertices[14] = _vertices[4];
            this._vertices[15] = _vertices[5];
            this._vertices[16] = _vertices[1];
            this._vertices[17] = _vertices[7];
            this._vertices[18] = _vertices[3];
            this._vertices[19] = _vertices[5];
            this._vertices[20] = _vertices[2];
            this._vertices[21] = _vertices[4];
            this._vertices[22] = _vertices[0];
            this._vertices[23] = _vertices[6];

            // These are the same formulas as the 2D AnyVertical method.
            topOffset = Math.Abs(_vertices[3].x) - Math.Abs(_vertices[1].x);
            bottomOffset = Math.Abs(_vertices[2].x) - Math.Abs(_vertices[0].x);
            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[1]);
            profileLengthRight = Vector2.Distance(_vertices[2], _vertices[3]);


        }

        void CalVerticesAnyValue3D()
        {
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            var zHalfLength = HalfZLength;

            // The centre here is not the average: GetLineUpPt gets points 0 and 2, their midpoint
            // and half the width, and its result becomes centerPtAnyHV. The 2D and 3D paths may
            // therefore centre the same points differently. The value is logged with four
            // decimals.
            this.centerPtAnyHV = VirtualCCHelper.GetLineUpPt(AnyVertices[0], AnyVertices[2], (AnyVertices[0] + AnyVertices[2]) * 0.5f, _barWidthM * 0.5f);
            Debug.Log("centerPtAnyHV:" + centerPtAnyHV.ToString("F4"));
            this._vertices[0] = new Vector3((AnyVertices[0] - CenterPtM3).x, (AnyVertices[0] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[1] = new Vector3((AnyVertices[1] - CenterPtM3).x, (AnyVertices[1] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[2] = new Vector3((AnyVertices[2] - CenterPtM3).x, (AnyVertices[2] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[3] = new Vector3((AnyVertices[3] - CenterPtM3).x, (AnyVertices[3] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[4] = new Vector3((AnyVertices[2] - CenterPtM3).x, (AnyVertices[2] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[5] = new Vector3((AnyVertices[3] - CenterPtM3).x, (AnyVertices[3] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[6] = new Vector3((AnyVertices[0] - CenterPtM3).x, (AnyVertices[0] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[7] = new Vector3((AnyVertices[1] - CenterPtM3).x, (AnyVertices[1] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[8] = _vertices[6];
            this._vertices[9] = _vertices[7];
            this._vertices[10] = _vertices[0];
            this._vertices[11] = _vertices[1];
            this._vertices[12] = _vertices[2];
            this._vertices[13] = _vertices[3];
            this._vertices[14] = _vertices[4];
            this._vertices[15] = _vertices[5];
            this._vertices[16] = _vertices[1];
            this._vertices[17] = _vertices[7];
            this._vertices[18] = _vertices[3];
            this._vertices[19] = _vertices[5];
            this._vertices[20] = _vertices[2];
            this._vertices[21] = _vertices[4];
            this._vertices[22] = _vertices[0];
            this._vertices[23] = _vertices[6];
            // pt0 and pt1 come from GetLineUpPt with a full width at points 0 and 2. Each is
            // tested for lying on segment 1–3: if its distances to points 1 and 3 add up to the
            // segment length within FloatEpsilon, it is on the segment. Example: points 1 (0,0.06)
            // and 3 (1,0.06) with pt0 (0.03,0.06) give 0.03 + 0.97 − 1 = 0, so topOffset = +0.03.
            var pt0 = VirtualCCHelper.GetLineUpPt(AnyVertices[0], AnyVertices[2], AnyVertices[0], _barWidthM);
            var pt1 = VirtualCCHelper.GetLineUpPt(AnyVertices[0], AnyVertices[2], AnyVertices[2], _barWidthM);
            var offsetn = Vector2.Distance(pt0, AnyVertices[1]);
            var offsetf = Vector2.Distance(pt1, AnyVertices[3]);
            if (Vector2.Distance(pt0, AnyVertices[1]) + Vector2.Distance(pt0, AnyVertices[3]) - Vector2.Distance(AnyVertices[1], AnyVertices[3]) <= VirtualCCHelper.FloatEpsilon)
            {
                topOffset = offsetn;
            }
            else
            {
                topOffset = -offsetn;
            }
            // The rule for pt1 is mirrored: on the segment, bottomOffset is minus the distance to
            // point 3; off it, plus.
            if (Vector2.Distance(pt1, AnyVertices[1]) + Vector2.Distance(pt1, AnyVertices[3]) - Vector2.Distance(AnyVertices[1], AnyVertices[3]) <= VirtualCCHelper.FloatEpsilon)
            {
                bottomOffset = -offsetf;
            }
            else
            {
                bottomOffset = offsetf;
            }


            profileLengthLeft = Vector2.Distance(_vertices[0], _vertices[2]);
            profileLengthRight = Vector2.Distance(_vertices[1], _vertices[3]);


        }

        void CalVerticesFrameTFValue3D()
        {
            // Uses five points. The box faces are built from points 0, 1, 4 and 3, with 4 in the
            // low-right slot. Six extra vertices form a triangle of points 1, 2 and 3 at each
            // depth. Array.Resize keeps existing entries, so the triangle list still holds the 36
            // indices from CalVertices3D until the loop below rewrites part of it.
            if (_vertices == null)
            {
                throw new Exception("Bar未初始化，顶点数组异常");
            }
            //添加额外的顶点用于构建蛋形框
            Array.Resize(ref _vertices, _vertices.Length + 6);
            Array.Resize(ref _normals, _normals.Length + 6);
            Array.Resize(ref _vertices4, _vertices4.Length + 6);
            Array.Resize(ref _vertices4World, _vertices4World.Length + 6);
            Array.Resize(ref _uvs, _uvs.Length + 6);
            Array.Resize(ref _triangles, _triangles.Length + 6);
            var zHalfLength = HalfZLength;
            // Box corners take points 0, 1, 4, 3 at the back depth; the front twins repeat 4, 3,
            // 0, 1 as in every other 3D layout.
            this._vertices[0] = new Vector3((AnyVertices[0] - CenterPtM3).x, (AnyVertices[0] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[1] = new Vector3((AnyVertices[1] - CenterPtM3).x, (AnyVertices[1] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[2] = new Vector3((AnyVertices[4] - CenterPtM3).x, (AnyVertices[4] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[3] = new Vector3((AnyVertices[3] - CenterPtM3).x, (AnyVertices[3] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[4] = new Vector3((AnyVertices[4] - CenterPtM3).x, (AnyVertices[4] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[5] = new Vector3((AnyVertices[3] - CenterPtM3).x, (AnyVertices[3] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[6] = new Vector3((AnyVertices[0] - CenterPtM3).x, (AnyVertices[0] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[7] = new Vector3((AnyVertices[1] - CenterPtM3).x, (AnyVertices[1] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[8] = _vertices[6];
            this._vertices[9] = _vertices[7];
            this._vertices[10] = _vertices[0];
            this._vertices[11] = _vertices[1];
            this._vertices[12] = _vertices[2];
            this._vertices[13] = _vertices[3];
            this._vertices[14] = _vertices[4];
            this._vertices[15] = _vertices[5];
            this._vertices[16] = _vertices[1];
            this._vertices[17] = _vertices[7];
            this._vertices[18] = _vertices[3];
            this._vertices[19] = _vertices[5];
            this._vertices[20] = _vertices[2];
            this._vertices[21] = _vertices[4];
            this._vertices[22] = _vertices[0];
            this._vertices[23] = _vertices[6];
            //新加
            this._vertices[24] = new Vector3((AnyVertices[1] - CenterPtM3).x, (AnyVertices[1] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[25] = new Vector3((AnyVertices[2] - CenterPtM3).x, (AnyVertices[2] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[26] = new Vector3((AnyVertices[3] - CenterPtM3).x, (AnyVertices[3] - CenterPtM3).y, zPos - zHalfLength);
            this._vertices[27] = new Vector3((AnyVertices[1] - CenterPtM3).x, (AnyVertices[1] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[28] = new Vector3((AnyVertices[2] - CenterPtM3).x, (AnyVertices[2] - CenterPtM3).y, zPos + zHalfLength);
            this._vertices[29] = new Vector3((AnyVertices[3] - CenterPtM3).x, (AnyVertices[3] - CenterPtM3).y, zPos + zHalfLength);
            int x = 0;
            int y = 0;
            // Rewrites the first 24 indices, for the faces at vertices 0–15, with the same pattern
            // as CalVertices3D.
            while (x < 24)
            {
                _triangles[x] = y;
                _triangles[x + 1] = y + 1;
                _triangles[x + 2] = y + 2;
                _triangles[x + 3] = y + 3;
                _triangles[x + 4] = y + 2;
                _triangles[x + 5] = y + 1;
                x = x + 6;
                y = y + 4;
            }
            // Entries 24–29 hold the extra triangles: back (24,25,26) and front (29,28,27), wound
            // in opposite orders. They replace the indices of the face at vertices 16–19, while
            // entries 30–35 keep the face at 20–23 from CalVertices3D.
            _triangles[24] = 24;
            _triangles[25] = 25;
            _triangles[26] = 26;
            _triangles[27] = 29;
            _triangles[28] = 28;
            _triangles[29] = 27;

            // Both offsets are 0 and both profile lengths equal the P1M–P2M distance.
            topOffset = 0;
            bottomOffset = 0;
            profileLengthLeft = Vector2.Distance(P2M, P1M);
            profileLengthRight = profileLengthLeft;

        }

        /// <summary>
        /// Returns an anchor point in the same coordinates as P1M and P2M. Horizontal bars anchor
        /// at x = P2M.x, with y from the alignment: Top P2M.y, Bottom P1M.y, Center their mean.
        /// Vertical bars anchor at y = P1M.y, with x from Left, Center or Right. Other combinations
        /// return (0,0). Example: horizontal P1M (0,1), P2M (1.2,1.06), Center gives (1.2,1.03).
        /// </summary>
        private Vector2 GetAlignPM()
        {
            Vector2 point = Vector2.zero;

            if (IsHorizontal())
            {
                if (_barAlign == BarAlign.Top)
                {
                    point.x = P2M.x;
                    point.y = P2M.y;
                }
                else if (_barAlign == BarAlign.Bottom)
                {
                    point.x = P2M.x;
                    point.y = P1M.y;
                }
                else if (_barAlign == BarAlign.Center)
                {
                    point.x = P2M.x;
                    point.y = 0.5f * (P1M.y + P2M.y);
                }
                else
                {

                }
            }
            else if (IsVertical())
            {
                if (_barAlign == BarAlign.Left)
                {
                    point.x = P1M.x;
                    point.y = P1M.y;
                }
                else if (_barAlign == BarAlign.Center)
                {
                    point.x = 0.5f * (P1M.x + P2M.x);
                    point.y = P1M.y;
                }
                else if (_barAlign == BarAlign.Right)
                {
                    point.x = P2M.x;
                    point.y = P1M.y;
                }
                else
                {

                }
            }
            return point;
        }


        /// <summary>
        /// 更新构建-线段
        /// </summary>
        /// <param name="barPosition"></param>
        /// <param name="barCutType"></param>
        /// <param name="_p1"></param>
        /// <param name="_p2"></param>
        public virtual void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2)
        {
            // Stores the new points and kind without rounding or recalculating, so ReCal or
            // CalVertices must follow. The slope is reset to 0, but the join type and topslopeArea
            // are kept.
            this.P1M = _p1;
            this.P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            this._topslope = 0f;
        }
        /// <summary>
        /// 更新构建-倾斜线段
        /// </summary>
        /// <param name="barPosition"></param>
        /// <param name="barCutType"></param>
        /// <param name="_p1"></param>
        /// <param name="_p2"></param>
        /// <param name="topslope"></param>
        public virtual void UpdateBar(BarPosition barPosition, BarCutType barCutType, Vector2 _p1, Vector2 _p2, float topslope, QuaDrangleBarJoinType quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined)
        {
            // Also stores the join type, which becomes StraightInclined when the argument is
            // omitted. Nothing is recalculated here.
            this.P1M = _p1;
            this.P2M = _p2;
            _barPosition = barPosition;
            _barCutType = barCutType;
            this._quaDrangleBarJoinType = quaDrangleBarJoinType;
            this._topslope = topslope;
        }
        /// <summary>
        /// 更新构建-线段
        /// </summary>
        /// <param name="_p1"></param>
        /// <param name="_p2"></param>
        public virtual void UpdateBar(Vector2 _p1, Vector2 _p2)
        {
            // Unlike the two overloads above, this rounds both points with VirtualCCHelper.RoundM
            // before storing; position, cut and slope stay as they are. UpdateSize routes here.
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
        }
        /// <summary>
        /// 更新构建-倾斜线段
        /// </summary>
        /// <param name="_p1"></param>
        /// <param name="_p2"></param>
        public virtual void UpdateBar(Vector2 _p1, Vector2 _p2, float topslope)
        {
            // Stores rounded points plus a new slope, keeping the join type.
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
            this._topslope = topslope;
        }

        public virtual void UpdateBar(Vector2 _p1, Vector2 _p2, List<Vector3> _anyHorizentalVertices)
        {
            // Replaces AnyHVVertices with the caller's list, which the next CalVertices
            // re-centres. AnyVertices is untouched, so Any and FrameTF bars keep their old
            // outline.
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);
            this.AnyHVVertices = _anyHorizentalVertices;
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            // When ReCal on a neighbouring bar resizes this Bar through UpdateSize, the new
            // corners are rounded here.
            UpdateBar(_p1, _p2);
        }

        public override void ReCal()
        {
            // The geometry is recomputed first, then applied to the attached object, then the
            // neighbours are resized and recalculated. Without an AttachObject the method stops
            // after CalVertices, leaving the neighbours unchanged.
            CalVertices();
            if (AttachObject == null)
            {
                Debug.Log("FROM Bar:AttactObject is null    " + this._barPosition);
                return;
            }
            MeshRenderer meshRenderer = AttachObject.GetComponent<MeshRenderer>();
            // Follows the same mode split as CalVertices: Materials/BarThree only in ThreeDMode,
            // Materials/Bar otherwise. If Resources.Load finds nothing, the current material
            // stays.
            if (VirtualCCHelper.GALSARENShowMode == ShowMode.TwoDMode)
            {
                Material mat = Resources.Load<Material>("Materials/Bar");
                if (mat != null)
                {
                    meshRenderer.material = mat;
                }
            }
            else if (VirtualCCHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {
                Material mat = Resources.Load<Material>("Materials/BarThree");
                if (mat != null)
                {
                    meshRenderer.material = mat;
                }
            }
            else
            {
                Material mat = Resources.Load<Material>("Materials/Bar");
                if (mat != null)
                {
                    meshRenderer.material = mat;
                }
            }
            MeshFilter filter = AttachObject.GetComponent<MeshFilter>();
            // A new Mesh is built on every call. Vertices are assigned before triangles because
            // Unity checks triangle indices against the current vertex count.
            Mesh m = new Mesh();
            m.vertices = _vertices;
            m.triangles = _triangles;
            m.uv = _uvs;
            m.normals = _normals;
            filter.mesh = m;
            SelfManager selfMange = AttachObject.GetComponent<SelfManager>();
            // Placement defaults to PosOffset3M. Sloped Top and Left bars switch to CenterPtM, and
            // FrameCASAny bars to CenterPtM3, whose stored centre PosOffset2M ignores.
            selfMange.LocalPos = PosOffset3M;
            if (_barPosition == BarPosition.Top || _barPosition == BarPosition.Left)
            {
                if (Math.Abs(this._topslope) >= VirtualCCHelper.FloatEpsilon)
                {
                    selfMange.LocalPos = CenterPtM;
                }
            }
            else if (_barPosition == BarPosition.FrameCASAny)
            {
                selfMange.LocalPos = CenterPtM3;
            }
            // SelfManager receives the live local vertex array and its count, then Refresh.
            selfMange.Vertices4World = Vertices;
            selfMange.ptNumber = Vertices.Length;
            selfMange.Refresh();
            // A horizontal bar pulls its DownList neighbours' top edges to its P1M.y and its
            // UpList neighbours' bottom edges to its P2M.y. Each neighbour is then recalculated,
            // and a neighbouring Bar's ReCal resizes its own neighbours in turn.
            if (IsHorizontal())
            {
                DownList.ForEach((x) =>
                {
                    if (x.TypeName == "Glass")
                    {
                        // For a Glass neighbour with an outline, outline points at its top (within
                        // FloatEpsilon of its P2M.y) move to this bar's P1M.y before its corners
                        // change. Example: glass top 1.50 and this P1M.y 1.46 move the points at
                        // 1.50 to 1.46 and leave the rest.
                        if (x.VertexArray != null)
                        {
                            var tempVectorArray = new List<Vector2>();
                            float maxY = x.P2M.y;
                            x.VertexArray.ForEach((pt) =>
                            {
                                if (Math.Abs(pt.y - maxY) <= VirtualCCHelper.FloatEpsilon)
                                {
                                    tempVectorArray.Add(new Vector2(pt.x, this.P1M.y));
                                }
                                else
                                {
                                    tempVectorArray.Add(pt);
                                }
                            });
                            x.UpdateSize(tempVectorArray);
                            x.UpdateSize(x.P1M, new Vector2(x.P2M.x, this.P1M.y));
                        }
                        else
                        {
                            x.UpdateSize(x.P1M, new Vector2(x.P2M.x, this.P1M.y));
                        }
                    }
                    else
                    {
                        x.UpdateSize(x.P1M, new Vector2(x.P2M.x, this.P1M.y));
                    }
                    x.ReCal();
                });
                UpList.ForEach((x) =>
                {
                    if (x.TypeName == "Glass")
                    {
                        // For upper Glass neighbours, outline points at their bottom (P1M.y) move
                        // to this bar's P2M.y.
                        if (x.VertexArray != null)
                        {
                            var tempVectorArray = new List<Vector2>();
                            float minY = x.P1M.y;
                            x.VertexArray.ForEach((pt) =>
                            {
                                if (Math.Abs(pt.y - minY) <= VirtualCCHelper.FloatEpsilon)
                                {
                                    tempVectorArray.Add(new Vector2(pt.x, this.P2M.y));
                                }
                                else
                                {
                                    tempVectorArray.Add(pt);
                                }
                            });
                            x.UpdateSize(tempVectorArray);
                            x.UpdateSize(new Vector2(x.P1M.x, this.P2M.y), x.P2M);
                        }
                        else
                        {
                            x.UpdateSize(new Vector2(x.P1M.x, this.P2M.y), x.P2M);
                        }
                    }
                    else
                    {
                        x.UpdateSize(new Vector2(x.P1M.x, this.P2M.y), x.P2M);
                    }
                    x.ReCal();
                });
            }
            else if (IsVertical())
            {
                LeftList.ForEach((x) =>
                {
                    if (x.TypeName == "Glass")
                    {
                        // Outline points at the Glass neighbour's right edge (its P2M.x) move to
                        // this bar's P1M.x.
                        if (x.VertexArray != null)
                        {
                            var tempVectorArray = new List<Vector2>();
                            float maxX = x.P2M.x;
                            x.VertexArray.ForEach((pt) =>
                            {
                                if (Math.Abs(pt.x - maxX) <= VirtualCCHelper.FloatEpsilon)
                                {
                                    tempVectorArray.Add(new Vector2(this.P1M.x, pt.y));
                                }
                                else
                                {
                                    tempVectorArray.Add(pt);
                                }
                            });
                            x.UpdateSize(tempVectorArray);
                            x.UpdateSize(x.P1M, new Vector2(this.P1M.x, x.P2M.y));
                        }
                        else
                        {
                            x.UpdateSize(x.P1M, new Vector2(this.P1M.x, x.P2M.y));
                        }
                    }
                    else
                    {
                        x.UpdateSize(x.P1M, new Vector2(this.P1M.x, x.P2M.y));
                    }
                    x.ReCal();
                });
                RightList.ForEach((x) =>
                {
                    if (x.TypeName == "Glass")
                    {
                        // Outline points at the Glass neighbour's left edge (its P1M.x) move to
                        // this bar's P2M.x.
                        if (x.VertexArray != null)
                        {
                            var tempVectorArray = new List<Vector2>();
                            float minX = x.P1M.x;
                            x.VertexArray.ForEach((pt) =>
                            {
                                if (Math.Abs(pt.x - minX) <= VirtualCCHelper.FloatEpsilon)
                                {
                                    tempVectorArray.Add(new Vector2(this.P2M.x, pt.y));
                                }
                                else
                                {
                                    tempVectorArray.Add(pt);
                                }
                            });
                            x.UpdateSize(tempVectorArray);
                            x.UpdateSize(new Vector2(this.P2M.x, x.P1M.y), x.P2M);
                        }
                        else
                        {
                            x.UpdateSize(new Vector2(this.P2M.x, x.P1M.y), x.P2M);
                        }
                    }
                    else
                    {
                        x.UpdateSize(new Vector2(this.P2M.x, x.P1M.y), x.P2M);
                    }
                    x.ReCal();
                });
            }
            else
            {
                //不作处理
            }

        }

        /// <summary>
        /// Finds the lowest local vertex y and converts it to parent coordinates by adding
        /// CenterPtM3.y. The search starts at 1000, so with no vertices, or all of them above 1000,
        /// it returns 1000 plus the centre's y. Example: local minimum −0.6 and centre y 0.6 return
        /// 0.
        /// </summary>
        public virtual float GetMinY()
        {
            float minY = 1000;
            if (_vertices!=null)
            {
                for (int i = 0; i < _vertices.Length; i++)
                {
                    if (_vertices[i].y<minY)
                    {
                        minY = _vertices[i].y;
                    }
                }
            }
            return minY + CenterPtM3.y;
        }
    }
}
