using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Dest.Math;

using SunHouse.Bean;
using SunHouse.Event;

using Newtonsoft.Json;

using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using Assets.Scripts.Comm;
using Assets.Scripts.LanreRel.House;
using Assets.Scripts.App.Scene;
using Assets.Comm.Scripts;
using Assets.House.Scripts.Extensions;
/// <summary>
/// 平面,一系列梁组成
/// </summary>
public class SunHousePlaneBean : SunHouseBaseBean
{
    public bool Select;

    [JsonIgnore]
    public List<SunHouseLiangBean> HengLiangBeans = new List<SunHouseLiangBean>();

    [JsonIgnore]
    public List<SunHouseLiangBean> ShuLiangBeans = new List<SunHouseLiangBean>();

    /// <summary>
    /// The serialized edge list that defines the face. SortLiangList replaces it with a new list
    /// object and empties the old one, and SortLiangStartEnd flips Start/End on its elements. Code
    /// holding an older reference to the list, or expecting a liang's original orientation, sees
    /// different data after calls such as IsClosed, GetPath or CanCreatePlane.
    /// </summary>
    public List<SunHouseLiangBean> SunHouseLiangBeans;

    public int HengLiangCount;
    public int ShuLiangCount;

    public const float Thick = 0.02f;

    
    public bool LiQingWaEnable;
    
    public bool IsSlantEnabel;

    /// <summary>
    /// ccmodel文件路径
    /// </summary>
    public string CCModelPath = string.Empty;

    /// <summary>
    /// cc模型位置
    /// </summary>
    public Vector3 CCModelPosition = new Vector3();

    /// <summary>
    /// cc模型旋转
    /// </summary>
    public Vector3 CCModelRotation = new Vector3();

    /// <summary>
    /// cc模型缩放
    /// </summary>
    public Vector3 CCModelScale = new Vector3();


    /// <summary>
    /// cc模型canguid
    /// </summary>
    public string CCModelGUID = string.Empty;
    /// <summary>
    /// 离墙板的纹理id
    /// </summary>
    public string LiQingWaTextureUrl = string.Empty;

    /// <summary>
    /// 地板纹理id
    /// </summary>
    public string FloorTextureUrl = string.Empty;


    /// <summary>
    /// A non-empty value makes IsIndependentSlant return true; unlike the other texture URLs,
    /// ClearIndependentInfo does not reset it.
    /// </summary>
    public string SlantTextureUrl = string.Empty;
    /// <summary>
    /// 根据改cGuid 可以取到窗帘以及天花吊顶的信息
    /// </summary>
    [JsonIgnore]
    public string SoucePlaneGUID;

    /// <summary>
    /// Starts at 1. The OpenCC save callback sets it to 0.3 for horizontal faces, and
    /// ChangeCCModelAngelScale clamps any new value into 0.1 to 1.
    /// </summary>
    public float CCModelAngelScale = 1;

    /// <summary>
    /// CanCreatePlane reports PingMian when every point, arc tops included, lies within 0.03 of one
    /// plane. It reports HuMian when that fails but CanCreateHuPlane accepts the liangs.
    /// </summary>
    public enum PlaneType
    {
        PingMian = 0,
        HuMian = 1
    }

    /// <summary>
    /// 墙的类型
    /// </summary>
    public WallType WallTp = WallType.ZhuanQiang;


    public enum WallType
    {
        Dalishi,
        ZhuanQiang,
        QiQiang
    }

    /// <summary>
    /// A non-empty value makes IsIndependentWall return true; ClearIndependentInfo resets it.
    /// </summary>
    public string WallTextureUrl = string.Empty;

    public string WallTexturePath;

    ///
    /// 是否填充墙 解决多次填充墙问题
    ///
    [JsonIgnore]
    public bool FillWall;
    
    /// <summary>
    /// 法线是否翻转
    /// </summary>
    public bool NormalFlip;

    /// <summary>
    /// 两段信息多边形
    /// </summary>
    public class Polygon
    {
        /// <summary>
        /// Each Segment mirrors one liang: its two end points and its arc top.
        /// </summary>
        public List<Segment> Segments = new List<Segment>();

        /// <summary>
        /// 单段信息
        /// </summary>
        public class Segment
        {
            public Vector3 Start;
            public Vector3 End;
            public Vector3 HuTop;

            /// <summary>
            /// A zero vector is the "no arc" value, so a HuTop placed exactly at the world origin
            /// counts as straight.
            /// </summary>
            public bool IsHu()
            {
                return HuTop != new Vector3();
            }

            /// <summary>
            /// Points closer than 0.1 units count as the same. For example, (0,0,0) and (0.05,0,0)
            /// match, but (0.2,0,0) does not.
            /// </summary>
            private bool SamePoint(Vector3 lsh, Vector3 rsh)
            {
                return Vector3.Distance(lsh, rsh) < 0.1f;
            }

            private bool Contains(Vector3 point)
            {
                return SamePoint(Start, point) || SamePoint(End, point);
            }

            /// <summary>
            /// Direction is ignored: each of the other segment's ends must lie near one of this
            /// segment's ends, so (0,0,0)-(1,0,0) matches (1,0,0)-(0,0,0).
            /// </summary>
            private bool SameEndPoint(Segment other)
            {
                return Contains(other.Start) && Contains(other.End);
            }

            /// <summary>
            /// A straight segment never equals an arc. Two arcs must also share their top point
            /// within the 0.1 tolerance.
            /// </summary>
            public bool Same(Segment other)
            {
                if (!IsHu() && !other.IsHu())
                {
                    return SameEndPoint(other);
                }
                if (IsHu() && other.IsHu())
                {
                    return SameEndPoint(other) && SamePoint(HuTop, other.HuTop);
                }
                return false;
            }
        }

        /// <summary>
        /// Compares without regard to order: the counts must be equal, and every segment of other
        /// must find some match here. Matches are not used up, so one segment of this polygon may
        /// satisfy several of other's segments.
        /// </summary>
        public bool Same(Polygon other)
        {
            
            if (Segments.Count != other.Segments.Count)
            {
                return false;
            }

            for (int i = 0; i < other.Segments.Count; i++)
            {
                var seg = other.Segments[i];
                var re = Segments.Find((itr) => itr.Same(seg));

                if (re == null)
                {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// The segment list is cleared first and refilled only for a valid flat face, so an invalid
        /// or arched plane leaves it empty. CanCreatePlane has already sorted the liangs by the
        /// time the loop runs, so segments come out in chain order.
        /// </summary>
        public void Update(SunHousePlaneBean bean)
        {
            Segments.Clear();
            PlaneType type;
            if (bean.CanCreatePlane(out type) && type == PlaneType.PingMian)
            {
                bean.SunHouseLiangBeans.ForEach(liang =>
                {
                    Segment seg = new Segment();
                    seg.Start = liang.Start.Point;
                    seg.End = liang.End.Point;
                    seg.HuTop = liang.HuTop;
                    Segments.Add(seg);
                });
            }
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public SunHousePlaneBean()
    {
        SunHouseLiangBeans = new List<SunHouseLiangBean>();
    }


    /// <summary>
    /// Set by QuickFillCCModel. SetDesignCCData(true) invokes it only when it is set; the non-quick
    /// path uses OpenCC instead.
    /// </summary>
    private Action<Matrix4x4, Vector3, string> QuickCreateCCModel;

    /// <summary>
    /// 获取法线
    /// </summary>
    /// <returns></returns>
    public Vector3 Normal()
    {
        // The bounds of the current house decide which side of the face counts as outward, so the
        // result depends on the whole house and not only on this face's points.
        Bounds houseCenter = App.Data.SunHouseData.CurSunHouse.GetBounds();
        var ps = GetPoints();
        List<Vector3> points = PolygonPlane.GetLinearlyIndependentPoint(ps);   //对于梁的排序要求 点存在于梁的起始
        if (points.Count == 0)
        {
            return Vector3.up;
        }
        // The three points returned by PolygonPlane.GetLinearlyIndependentPoint fix the face
        // plane. The cross product of (p0 - p1) and (p2 - p1) gives a candidate normal whose sign
        // is not yet known.
        var linePlane = new Plane(points[0], points[1], points[2]);
        var adaPlaneCross = Vector3.Cross(points[0] - points[1], points[2] - points[1]).normalized;
        // SameSide is true when the house centre and a point one unit along the candidate lie on
        // the same side of the face. In that case the candidate points inward and is negated,
        // leaving it pointing away from the house.
        bool side = linePlane.SameSide(houseCenter.center, points[0] + adaPlaneCross.normalized);
        if (side)
        {
            adaPlaneCross = -adaPlaneCross;
        }
        // Applied after the outward flip, this overrides it for faces whose normal is within 88
        // degrees of straight down. Example: a floor at y = 0 with the house above gets (0,-1,0)
        // from the outward step and then becomes (0,1,0). A wall's horizontal normal is 90 degrees
        // from down and stays outward.
        if (Vector3.Angle(adaPlaneCross, Vector3.down) < 88)
        {
            adaPlaneCross = -adaPlaneCross;
        }

        // NormalFlip is applied last, so it reverses whatever the two automatic rules chose.
        if (NormalFlip)
        {
            adaPlaneCross = -adaPlaneCross;
        }
      
        return adaPlaneCross.normalized;
    }

    

    /// <summary>
    /// 获取中心点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCenterPoint()
    {
        // Plain average of the distinct vertex objects. For example, a 4 by 2 rectangle at (0,0),
        // (4,0), (4,2), (0,2) gives (2,1). With no vertices the division is by zero and the
        // components become NaN.
        var allVertex = GetAllVertex();
        Vector3 addUpPoint = Vector3.zero;
        for (int i = 0; i < allVertex.Count; i++)
        {
            addUpPoint += allVertex[i].Point;
        }
        Vector3 centerPoint = addUpPoint / allVertex.Count;
        return centerPoint;
    }

    /// <summary>
    /// 获取设计数据文件全路径
    /// </summary>
    public string GetCCFilePathWithGuid()
    {
        // With a GUID, the result is the export directory plus the GUID, with no extension.
        // Without one, a CCModelPath that yields a file name gives the bare export directory, and
        // an empty or null path gives null.
        string path = null;
        if (!string.IsNullOrEmpty(CCModelGUID))
        {
            path = SunHouseHelper.CCFileExportPath + CCModelGUID;
        }
        else if (CCModelPath != null)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(CCModelPath);
            if (!string.IsNullOrEmpty(name))
            {
                path = SunHouseHelper.CCFileExportPath;
            }
        }
        return path;
    }
   
    /// <summary>
    /// Makes the same three-way choice as GetCCFilePathWithGuid, but based on
    /// SunHouseHelper.CCCmdExportPath.
    /// </summary>
    public string GetCCCmdPathWithGuid()
    {
        string path = null;
        if (!string.IsNullOrEmpty(CCModelGUID))
        {
            path = SunHouseHelper.CCCmdExportPath + CCModelGUID;
        }
        else if (CCModelPath != null)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(CCModelPath);
            if (!string.IsNullOrEmpty(name))
            {
                path = SunHouseHelper.CCCmdExportPath;
            }
        }
        return path;
    }

    /// <summary>
    /// 获取面的法线向外面的向量
    /// </summary>
    /// <returns></returns>
    public Vector3? GetPlaneOutsideNormal()
    {
        // IsClosed sorts and reorients the liangs as a side effect before the coplanarity test
        // runs.
        if (!IsClosed() || !IsCoplanar())
        {
            Debug.LogError("尝试获取非平面的法线");
            return null;
        }
        Vector3 owner = GetCenterPoint();

        // GetCornelVertex drops straight-angle vertices. The cross product of the vectors from the
        // centroid to the first two corners gives a normal whose sign is chosen on the return
        // line, so at least two corners are needed.
        var listVer = GetCornelVertex();
        Vector3 outsideNormal = Vector3.Cross(listVer[0].Point - owner, listVer[1].Point - owner).normalized;
        Vector3 center = GameObject.Find("HouseCenter").transform.position;
        // The comparison measures distance from points offset along each normal from the face
        // centre to the house centre. This needs a scene object named HouseCenter, and
        // GameObject.Find returns null without one.
        return Vector3.Distance(owner + outsideNormal, center) > Vector3.Distance(owner - outsideNormal, center) ? outsideNormal : -outsideNormal;
    }


    /// <summary>
    /// 找到梁中最短的梁
    /// </summary>
    public SunHouseLiangBean FindShortestLiang()
    {
        // Bubble-sorts a copy by Len() in ascending order, so SunHouseLiangBeans keeps its order.
        // On equal lengths the earlier liang stays first because only a strictly longer one is
        // swapped. An empty list makes templiste[0] throw.
        List<SunHouseLiangBean> templiste = new List<SunHouseLiangBean>(SunHouseLiangBeans);
        for (int i = 0; i < templiste.Count; i++)
        {
            for (int j = 0; j < templiste.Count - 1 - i; j++)
            {
                if (templiste[j].Len() > templiste[j + 1].Len())
                {
                    SunHouseLiangBean tempLiang = templiste[j];
                    templiste[j] = templiste[j + 1];
                    templiste[j + 1] = tempLiang;
                }
            }
        }
        return templiste[0];
    }
    /// <summary>
    /// 是否是矩形
    /// </summary>
    /// <returns></returns>
    public bool IsRect()
    {
        // Requires a closed, coplanar loop. After GetCornelVertex removes vertices with 0 or 180
        // degree angles, there must be exactly four corners, each within 0.1 degrees of 90. A
        // square with an extra vertex in the middle of one side still passes.
        if (!IsClosed() || !IsCoplanar())
        {
            Debug.Log("非平面");
            return false;
        }
        var corners = GetCornelVertex();
        if (corners.Count != 4)
            return false;
        var sortedpositions = new List<Vector3>();
        corners.ForEach(s =>
        {
           
            sortedpositions.Add(s.Point);
        });
        for (int i = 0; i < sortedpositions.Count; i++)
        {
            // Indices wrap around: with four corners, i = 0 uses corners 3 and 1, and i = 3 uses
            // corners 2 and 0.
            Vector3 p0 = sortedpositions[(i - 1 + sortedpositions.Count) % sortedpositions.Count] - sortedpositions[i];
            Vector3 p2 = sortedpositions[(i + 1 + sortedpositions.Count) % sortedpositions.Count] - sortedpositions[i];
        
            float angle = Vector3.Angle(p0, p2);
            if (Mathf.Abs(angle - 90) < 0.1f)
                continue;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 设置弧高
    /// </summary>
    /// <param name="hugao"></param>
    public void SetHu(float hugao)
    {
        // The pair list decides which two opposite liangs receive the arc height. A four-liang
        // rectangle yields two pairs, so GetNeedBecomenLiangs makes the choice, defaulting to
        // liangs 0 and 2. The two-arc and rectangle-with-extra-joints cases yield one pair, which
        // is used directly. Both SetHu calls sit in one UndoTransaction scope.
        var info = CanCreateHuPlane();
        if (info == null)
        {
            Debug.LogError(hugao);
            return;
        }
        var pairs = CanCreateHuPlane();
        using (var trans = new UndoMethods.UndoTransaction("设置弧面"))
        {
            if (pairs.Count > 1)
            {
                SunHouseLiangBean liang1 = SunHouseLiangBeans[0];
                SunHouseLiangBean liang2 = SunHouseLiangBeans[2];
                var list = GetNeedBecomenLiangs();
                if (list != null && list.Count == 2)
                {
                    liang1 = list[0];
                    liang2 = list[1];
                }
                liang1.SetHu(hugao, Normal());
                liang2.SetHu(hugao, Normal());
            }
            else
            {
                Debug.LogError("o");
                pairs[0][0].SetHu(hugao, Normal());
                pairs[0][1].SetHu(hugao, Normal());
            }
        }

    }
    public bool IsInsidePoint(Vector3 point)
    {
        return true;
    }

    /// <summary>
    /// 获取需要构成面的梁的配对
    /// </summary>
    /// <returns></returns>
    private List<SunHouseLiangBean> GetNeedBecomenLiangs()
    {
        // Chooses the two liangs to bend. If exactly two arc liangs exist, they are chosen. A face
        // whose normal is horizontal (a wall) returns all horizontal liangs. Otherwise the
        // non-horizontal liangs are returned, unless there are none or four, in which case the
        // shorter opposite pair is picked.
        var huliangdatas = SunHouseLiangBeans.FindAll(liang => liang.IsHuLiang());
        if (huliangdatas.Count == 2)
        {
            return huliangdatas;
        }
        // A horizontal normal means the angle to up is within 0.01 degrees of 90.
        float AngelNormalAndUpAngel = Vector3.Angle(Vector3.up, Normal());
        var IsHp = Mathf.Abs(AngelNormalAndUpAngel - 90f) < 0.01;
        if (IsHp)
        {
            huliangdatas = SunHouseLiangBeans.FindAll(liang => liang.Horizontal());
            return huliangdatas;
        }
        //获取垂直的梁
        var szlj = SunHouseLiangBeans.FindAll(liang => !liang.Horizontal());

        //当垂直的梁ui不存在或者个数等于4的话
        if (szlj.Count == 0 || szlj.Count == 4)
        {
            //面板开始的梁
            SunHouseLiangBean daul1, daul2;
            SunHouseLiangBean xiaul1, xiaul2;
            // This branch indexes liangs 0 to 3, so it needs at least four, and in chain order 0/2
            // and 1/3 are opposite sides. Only liang 0 and liang 1 are measured: lengths 5 and 3
            // return liangs 1 and 3, while lengths 3 and 5 return 0 and 2.
            daul1 = SunHouseLiangBeans[0];
            daul2 = SunHouseLiangBeans[2];
            xiaul1 = SunHouseLiangBeans[1];
            xiaul2 = SunHouseLiangBeans[3];

            float xllen = daul1.Len();
            float xalen = xiaul1.Len();

            if (xllen > xalen)
            {
                return new List<SunHouseLiangBean>()
                {
                    xiaul1,xiaul2
                };
            }
            return new List<SunHouseLiangBean>()
            {
                daul1,daul2
            };
        }
        return szlj;
    }
    /// <summary>
    /// CC editing only requires the points and arc tops to be coplanar; closure and linear
    /// independence are not checked here.
    /// </summary>
    public bool CanEditWithCC()
    {
        return IsCoplanar();
    }

    /// <summary>
    /// 检测该面是否可以生成
    /// </summary>
    /// <returns></returns>
    public bool CanCreatePlane(out PlaneType planeType)
    {
        // planeType is PingMian on every false return. The checks run in order and stop at the
        // first failure. IsClosed reorders and reorients the liang list, so the coplanarity and
        // arc tests see a sorted chain.
        Debug.Log(ID);
        planeType = PlaneType.PingMian;
        if (SunHouseLiangBeans.Count < 3)
        {
            return false;
        }
        if (!IsLinearlyIndependent())
        {
            return false;
        }
        if (!IsSinglePath())
        {
            return false;
        }
        if (!IsClosed())
        {
            Debug.LogWarning("无法成面：因为无法形成回环");
            return false;
        }
        if (IsCoplanar())
        {
            planeType = PlaneType.PingMian;
            return true;
        }
        // Reached only when some point or arc top lies more than 0.03 off the fitted plane. The
        // face is HuMian only if CanCreateHuPlane returns a pair list.
        planeType = PlaneType.HuMian;
        var info = CanCreateHuPlane();
        if (info == null)
        {
            Debug.LogWarning("无法成面：因为无法生成弧面");
            return false;
        }
        return true;
    }


    #region 判断面合法性
    /// <summary>
    /// The face is accepted only when GetLinearlyIndependentPoint returns exactly three points.
    /// </summary>
    private bool IsLinearlyIndependent()
    {
        var ps = GetPoints();
        List<Vector3> points = PolygonPlane.GetLinearlyIndependentPoint(ps);   //对于梁的排序要求 点存在于梁的起始
        return points.Count == 3;
    }




    /// <summary>
    /// 是否形成单链
    /// </summary>
    public bool IsSinglePath()
    {
        // Fails if any vertex touches more than two liangs (a branch), or if four or more vertices
        // touch exactly one liang. One open chain has two such ends and passes; two separate
        // chains have four and fail.
        List<SunHouseVertexBean> allVertex = GetAllVertex();
        int noUsedVertexCount = 0;
        for (int i = 0; i < allVertex.Count; i++)
        {
            SunHouseVertexBean itr = allVertex[i];
            var res = FindLiangByVertex(itr);
            if (res.Count > 2)
            {
                return false;
            }
            if (VertexIsAlone(itr))
            {
                noUsedVertexCount++;
            }
        }
        if (noUsedVertexCount >= 4)
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// True for the end of an open chain, where exactly one liang contains the vertex.
    /// </summary>
    public bool VertexIsAlone(SunHouseVertexBean vertex)
    {
        var liangs = FindLiangByVertex(vertex);
        return liangs.Count == 1;
    }


    /// <summary>
    /// 是否是水平面
    /// </summary>
    /// <returns></returns>
    public bool Horizontal()
    {
        // Calls CanCreatePlane, so it also sorts the liangs. A face is horizontal when the x and z
        // parts of its unit normal have a length under 0.01, which means the normal points almost
        // straight up or down.
        PlaneType info;
        bool success = CanCreatePlane(out info);

        if (!success)
        {
            return false;
        }
        if (info == PlaneType.HuMian)
        {
            return false;
        }

        Vector3 normal = Normal();
        Vector3 center = Vector3.zero;
        Vector3 referenceNormal = new Vector3(normal.x, 0, normal.z);
        float length = Vector3.Distance(center, referenceNormal);
        return length < 0.01;
    }

    /// <summary>
    /// 是否是垂直面
    /// </summary>
    /// <returns></returns>
    public bool Verticality()
    {
        PlaneType info;
        bool success = CanCreatePlane(out info);
        if (!success)
        {
            return false;
        }
        if (info == PlaneType.HuMian)
        {
            return false;
        }
        // Vertical faces are flat ones whose unit normal has |y| under 0.01. Arched faces always
        // return false here, unlike in IsLiMian.
        return Mathf.Abs(Normal().y) < 0.01;
    }

    #endregion
    public List<SunHouseVertexBean> GetAllVertex()
    {
        // Collects each liang's Start and End once, in order of first appearance. Null liangs and
        // null ends are skipped, and duplicates are detected with List.Contains on the vertex
        // objects.
        var ret = new List<SunHouseVertexBean>();

        SunHouseLiangBeans.ForEach(liang =>
        {
            if (liang == null)
            {
                return;
            }
            if (liang.Start != null)
            {
                if (!ret.Contains(liang.Start))
                {
                    ret.Add(liang.Start);
                }
            }
            if (liang.End != null)
            {
                if (!ret.Contains(liang.End))
                {
                    ret.Add(liang.End);
                }
            }

        });
        return ret;
    }

    /// <summary>
    /// Returns every liang whose ContainsVertex accepts the vertex, in list order, skipping null
    /// entries. IsSinglePath uses the count to detect branches and open ends.
    /// </summary>
    public List<SunHouseLiangBean> FindLiangByVertex(SunHouseVertexBean vertex)
    {
        var ret = new List<SunHouseLiangBean>();

        SunHouseLiangBeans.ForEach(
            liang =>
            {
                if (liang == null)
                {
                    return;
                }
                if (liang.ContainsVertex(vertex))
                {
                    ret.Add(liang);
                }
            }
        );
        return ret;
    }

    public SunHouseLiangBean FindLiangByStartEnd(Vector3 start, Vector3 end)
    {
        // Looks up a liang regardless of direction: the first one that contains both points, or
        // null. Split and GetLiangByPath rely on the null to skip point pairs that have no liang.
        return SunHouseLiangBeans.Find(liang => liang.ContainsPoint(start) && liang.ContainsPoint(end));
    }

    public string Info()
    {
        // Debug text that lists each liang's two end points after the count.
        string ret = string.Empty;

        SunHouseLiangBeans.ForEach(liang =>
        {
            ret = ret + liang.Start.Point + " " + liang.End.Point;
        });

        return "梁个数 = " + SunHouseLiangBeans.Count + ret;
    }

    //有弧面的法线和弧高方向一一对应
    public bool isHuAlongWithNormal()   //水平墙等于或垂直于地板的墙 弧高方向应与法线垂直
    {
        // Requires a flat outline (isFlat) and then checks each arc liang. The unit vector from
        // the chord midpoint to HuTop must be within 0.1 of +Normal or -Normal, which is about 5.7
        // degrees. Straight liangs are not checked, so a face without arcs passes whenever it is
        // flat.
        if (!isFlat())
        {
            return false;
        }
        var arc2dHu = SunHouseLiangBeans.FindAll(v => v.HuTop != new Vector3());
        foreach (var v in arc2dHu)
        {
            Vector3 openingCenter = (v.Start.Point + v.End.Point) / 2;
            Vector3 dir = (v.HuTop - openingCenter).normalized;

            // The empty branch is the accepting case; only the else branch returns false.
            if (Vector3.Distance(dir, Normal().normalized) < 0.1 || Vector3.Distance(dir, -Normal().normalized) < 0.1)
            {

            }
            else
            {
                return false;
            }
        }
        return true;
    }
    public bool isFlat()            //判断一片墙是否为平的面 除了弧面的其余八种情况都需要进行该验证
    {

        // Sorting first puts GetPoints in chain order, so neighbours in the list are neighbours on
        // the loop. Arc tops are not included; only liang end points are tested.
        SortLiangStartEnd();
        List<Vector3> allPointList = GetPoints();
        Vector3 tmpNorm = new Vector3();

        // The first vertex whose neighbours are not collinear (an angle not within 0.1 of 0 or 180
        // degrees) supplies the reference normal. If every vertex is collinear, the reference
        // stays zero.
        for (int i = 0; i < allPointList.Count; i++)       //检查是否有连线平行的情况 如果是初始化法线
        {      //判断 只有平行边或只有矩形
            float radian = Vector3.Angle(allPointList[(i + allPointList.Count - 1) % allPointList.Count] - allPointList[i],
            allPointList[(1 + i) % allPointList.Count] - allPointList[i]);
            if (Mathf.Abs(radian) >= 0.1 && Mathf.Abs(radian - 180) >= 0.1)
            {
                tmpNorm = Vector3.Cross(allPointList[(i + allPointList.Count - 1) % allPointList.Count] - allPointList[i],
                allPointList[(1 + i) % allPointList.Count] - allPointList[i]).normalized;
                break;
            }
        }
        // Each vertex's normal must match the reference in either sign within 0.1, or be almost
        // zero, which is what a collinear vertex produces. Example: an L-shaped outline in the xz
        // plane gives (0,±1,0) at every corner and passes; lifting one corner tilts its normal and
        // fails.
        for (int i = 0; i < allPointList.Count; i++)
        {
            Vector3 norm = Vector3.Cross(allPointList[(i + allPointList.Count - 1) % allPointList.Count] - allPointList[i],
                allPointList[(1 + i) % allPointList.Count] - allPointList[i]).normalized;
            if (Vector3.Distance(norm, tmpNorm) >= 0.1 && Vector3.Distance(norm, -tmpNorm) >= 0.1 && Vector3.Distance(norm, new Vector3()) >= 0.1)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 是否能成弧面
    /// </summary>
    /// <returns></returns>
    private List<SunHouseLiangBean[]> CanCreateHuPlane()
    {
        // Returns the opposite liang pairs that can carry an arc, or null.
        if (!isHuAlongWithNormal())
        {
            return null;
        }
        var huliangdatas = SunHouseLiangBeans.FindAll(v => v.IsHuLiang());
        int count = huliangdatas.Count;
        // Non-coplanar with one arc is rejected. Non-coplanar with two arcs makes those two the
        // single pair. Any other non-coplanar count falls through to the rectangle test below.
        if (!IsCoplanar())
        {
            if (count == 1)
            {
                return null;
            }
            if (count == 2)
            {
                return new List<SunHouseLiangBean[]>() { new SunHouseLiangBean[] { huliangdatas[0], huliangdatas[1] } };
            }
        }
        // The rectangle test needs at least four liangs.
        if (SunHouseLiangBeans.Count < 4)
        {
            return null;
        }
        SortLiangStartEnd();
        List<SunHouseLiangBean[]> result;               //对容器根据立梁起始点位置排序

        List<float> angels = new List<float>();
        // After SortLiangStartEnd, points[i] is liang i's Start, so a corner index is also the
        // index of the liang leaving that corner. Example: a square a-b-c-d gives points
        // [a,b,c,d], and liang 2 runs from c to d.
        List<Vector3> points = GetPoints();             //点和梁列表序号一样
        List<int> index = new List<int>();
        for (int i = 0; i < SunHouseLiangBeans.Count; i++)        //判断点列表中的点形成的角是不是90度的角 和平角
        {
            // Each vertex angle must be within 1 degree of 90 (a corner, recorded in index) or of
            // 0 or 180 (a straight joint). Any other angle rejects the face.
            float rad = Vector3.Angle(points[(i + points.Count - 1) % points.Count] - points[i],
                points[(1 + i) % points.Count] - points[i]);
            if (Mathf.Abs(rad - 90) < 1.0f)
            {
                index.Add(i);
                angels.Add(rad);
            }
            else if (Math.Abs(rad - 180) < 1.0f || Mathf.Abs(rad) < 1.0f)
            {
                angels.Add(rad);
                continue;
            }
            else
            {
                return null;
            }
        }
        // Exactly four right-angle corners are required. An L-shaped hexagon reports 90 degrees at
        // all six vertices and is rejected.
        if (index.Count != 4)        //判断90度的角的个数是否符合
        {
            return null;
        }
        // With four liangs the corners are 0, 1, 2 and 3, giving pairs (0, 2) and (1, 3): both
        // sets of opposite sides.
        if (SunHouseLiangBeans.Count == 4)
        {
            result = new List<SunHouseLiangBean[]>
                {
                     new SunHouseLiangBean[2]{ SunHouseLiangBeans[index[0]], SunHouseLiangBeans[index[2]]},
                     new SunHouseLiangBean[2] { SunHouseLiangBeans[index[1]], SunHouseLiangBeans[index[3]] }
                };


            return result;
        }
        else                        //刚性
        {

            // With extra straight joints, the first corner is paired with whichever neighbouring
            // point is also a corner, preferring the previous one. The liang between them and the
            // liang between the two remaining corners form the single pair. Example: six liangs
            // with corners at points 0, 1, 3 and 4. Point 5 is not a corner but point 1 is, so
            // pair = 1, i = 1 and temp = {2, 3}, giving liang 0-1 and liang 3-4.
            int lastV = (index[0] + points.Count - 1) % points.Count;
            int nextV = (1 + index[0]) % points.Count;
            int pair = index.Contains(lastV) ? lastV : nextV;
            if (!index.Contains(pair))
            {
                return null;
            }
            // i is the position of the paired corner inside index. It can be 1, 2 or 3 but never
            // 0, because pair differs from index[0].
            int i = index.FindIndex(v => v == pair);
            int[] temp = new int[2];
            // temp holds the positions of the two corners not yet used. FindLiangByStartEnd
            // returns null when no single liang spans them.
            switch (i)
            {
                case 1: temp[0] = 2; temp[1] = 3; break;         //每一个点都有点和它相离，本来是排序的但 角中间的点因为它有一半是经过其他面所以就做了因为角度而排序的处理
                case 2: temp[0] = 1; temp[1] = 3; break;
                case 3: temp[0] = 1; temp[1] = 2; break;
            }

            result = new List<SunHouseLiangBean[]>
                {

                    new SunHouseLiangBean[2] {
                        FindLiangByStartEnd(points[index[0]], points[index[i]]),
                        FindLiangByStartEnd(points[index[temp[0]]],points[index[temp[1]]])
                    }
                };
        }
        return result;
    }

    public List<SunHouseVertexBean> GetSortedVertices()
    {
        SortLiangList();
        var ret = new List<SunHouseVertexBean>();

        // SortLiangList orders the chain without flipping Start and End, so each step works out
        // which end is shared. The first vertex is the end of liang 0 that is not shared with
        // liang 1, compared with ==. At least two liangs are needed.
        if (SunHouseLiangBeans[0].Start == SunHouseLiangBeans[1].Start || SunHouseLiangBeans[0].Start == SunHouseLiangBeans[1].End)
        {
            ret.Add(SunHouseLiangBeans[0].End);
        }
        else
        {
            ret.Add(SunHouseLiangBeans[0].Start);
        }

        for (int i = 1; i < SunHouseLiangBeans.Count; i++)
        {

            // Each later liang contributes the vertex it shares with the previous one. Example:
            // liangs a-b, b-c, c-a give [a, b, c], one vertex per liang, with no repeat of a at
            // the end.
            if (SunHouseLiangBeans[i - 1].ContainsVertex(SunHouseLiangBeans[i].Start)) //就是上一个数据和这个数据是不是矛盾
            {
                ret.Add(SunHouseLiangBeans[i].Start);
            }
            else
            {
                ret.Add(SunHouseLiangBeans[i].End);
            }

        }

        return ret;
    }

    public SunHouseLiangBean GetadjacencyLiangByVertex(SunHouseLiangBean li,SunHouseVertexBean vertex)
    {
        // Returns the first liang other than li that touches the vertex, or null.
        foreach (var v in SunHouseLiangBeans)
        {
            if (v.ContainsVertex(vertex) && v!=li)
            {
                return v;
            }
        }
        return null;
    }
    public bool IsCoplanar()
    {
        // Start, End and, for arc liangs, HuTop all go into the plane fit. A real arc lifts its
        // top off the plane and makes the face non-coplanar, which is how CanCreatePlane separates
        // PingMian from HuMian.
        List<GraphTraverse<Vector3>.Vertex> allvetext = new List<GraphTraverse<Vector3>.Vertex>();
        for (int i = 0; i < SunHouseLiangBeans.Count; i++)
        {
            SunHouseLiangBean lib = SunHouseLiangBeans[i];
            allvetext.Add(new GraphTraverse<Vector3>.Vertex(lib.Start.Point));
            allvetext.Add(new GraphTraverse<Vector3>.Vertex(lib.End.Point));
            if (lib.IsHuLiang())
            {
                allvetext.Add(new GraphTraverse<Vector3>.Vertex(lib.HuTop));
            }
        }
        Plane plane;
        PolygonPlane.GetPlane(allvetext, out plane);
        for (int i = 0; i < allvetext.Count; i++)
        {
            // A point farther than 0.03 from the fitted plane fails the test; for example, an arc
            // top 0.05 off.
            var equation = System.Math.Abs(plane.GetDistanceToPoint(allvetext[i].data));
            if (equation > 0.03)
            {
                Debug.Log("无法构成平面 其中有点离平面的距离为:" + equation);
                return false;
            }
        }
        return true;
    }
    public bool IsHuPlane()
    {
        // The loop scans a copy and stops at the first pair found.
        List<SunHouseLiangBean> temp = new List<SunHouseLiangBean>();
        for (int i = 0; i < SunHouseLiangBeans.Count; i++)
        {
            temp.Add(SunHouseLiangBeans[i]);
        }
        List<SunHouseLiangBean> templiang = new List<SunHouseLiangBean>();
        for (int i = 0; i < temp.Count; i++)
        {
            bool Isfind = false;
            for (int j = i + 1; j < temp.Count; j++)
            {
                float r = Vector3.Angle(temp[i].HuDir(), temp[j].HuDir());
                // Arc directions within 4 degrees of each other, or of opposite, count as
                // parallel. Because j starts after i, a beam is never paired with itself.
                if (r < 4 || r > 176)
                {
                    templiang.Add(temp[i]);
                    templiang.Add(temp[j]);
                    Isfind = true;
                    break;
                }
            }
            if (Isfind)
            {
                break;
            }
        }
        // If no pair has near-parallel arc directions, the list stays empty and the result is
        // false.
        if (templiang.Count == 2)
        {

            // Only a pair whose arc tops are within 0.03 counts. The pair always holds two
            // different beams.
            if (System.Math.Abs((templiang[1].HuTop - templiang[0].HuTop).Length()) < 0.03f)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Rebuilds the list in chain order by repeatedly taking any remaining beam that shares an
    /// endpoint with the tail. If none connects, the chain is reversed and the other end is tried.
    /// If both ends are dead, the first remaining beam is appended and starts a new chain.
    /// </summary>
    public void SortLiangList()  //顺序排序
    {
        // An empty list makes RemoveAt(0) throw.
        List<SunHouseLiangBean> retList = new List<SunHouseLiangBean>();
        retList.Add(SunHouseLiangBeans[0]);
        SunHouseLiangBeans.RemoveAt(0);
        while (SunHouseLiangBeans.Count != 0)
        {
            var next = FindNext(retList[retList.Count - 1]);
            //当出现首尾不相连的时候植入数据
            if (next == null)
            {
                retList.Reverse();
                next = FindNext(retList[retList.Count - 1]);
            }
            if (next == null)
            {
                next = SunHouseLiangBeans[0];
            }
            SunHouseLiangBeans.Remove(next);
            retList.Add(next);
        }

        // The field now refers to retList. The list object it held before has been emptied by the
        // Remove calls.
        SunHouseLiangBeans = retList;
    }

    private static void RestoreMovedFile(string movedPath, string originalPath)
    {
        // A file is moved back only when it sits at the new path and the old path is free, so
        // moves that never happened are skipped.
        if (System.IO.File.Exists(movedPath) && !System.IO.File.Exists(originalPath))
        {
            System.IO.File.Move(movedPath, originalPath);
        }
    }

    private SunHouseLiangBean FindNext(SunHouseLiangBean sunHouseLiangBean)
    {
        for (int i = 0; i < SunHouseLiangBeans.Count; i++)
        {
            var tmp = SunHouseLiangBeans[i];
            // Matches on positions with Vector3 ==, which in Unity tolerates tiny differences. It
            // checks both ends of the given liang, so the tail may be extended from whichever end
            // connects.
            if (sunHouseLiangBean.End.Point == tmp.Start.Point ||
                sunHouseLiangBean.End.Point == tmp.End.Point ||
                sunHouseLiangBean.Start.Point == tmp.Start.Point ||
                sunHouseLiangBean.Start.Point == tmp.End.Point)
            {
                return tmp;
            }
        }
        return null;
    }

    /// <summary>
    /// 是否闭合了
    /// </summary>
    /// <returns></returns>
    public bool IsClosed()
    {
        //这个有顺序的判断，必须末尾结点等于首结点
        SortLiangStartEnd();

        // Needs a non-empty list, otherwise index 0 throws. After SortLiangStartEnd the liangs run
        // head to tail, so closure reduces to comparing the first Start with the last End using
        // ==. With one liang the sort is skipped, and the loop counts as closed only if that
        // liang's own Start and End compare equal.
        var first = SunHouseLiangBeans[0];
        var last = SunHouseLiangBeans[SunHouseLiangBeans.Count - 1];
        return first.Start == last.End;
    }

    /// <summary>
    /// 获取path
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetPath()
    {
        SortLiangStartEnd();

        var ret = new List<Vector3>();

        SunHouseLiangBeans.ForEach(liang =>
        {
            // Each liang contributes the points from GetLiangPath(false, true) in its oriented
            // direction. The first point is then appended again to close the path.
            ret.AddRange(liang.GetLiangPath(false, true));
        });
        ret.Add(ret[0]);
        // A path that PolygonClockWise reports as counterclockwise against Normal() is reversed,
        // so callers get a consistent winding.
        ClockDirection direction = PolygonClockWise.CalPoly3dDirection(ret, Normal());
        if (direction == ClockDirection.Counterclockwise)
        {
            ret.Reverse();
        }
        return ret;
    }

    /// <summary>
    /// 排序起始终点
    /// </summary>
    private void SortLiangStartEnd()
    {
        // Fewer than two liangs are left as they are. Otherwise SortLiangList chains the list and
        // every liang is turned to run head to tail.
        if (SunHouseLiangBeans.Count < 2)
        {
            return;
        }
        SortLiangList();
        var liangStart = SunHouseLiangBeans[0];
        var liangNext = SunHouseLiangBeans[1];
        // Liang 0 is flipped when its End is not shared with liang 1. Example: A = (b, a), B = (b,
        // c), C = (c, a). A.End a is not in B, so A becomes (a, b); then B.Start b equals A.End
        // and C.Start c equals B.End, giving a→b→c→a.
        bool equals = (liangStart.End == liangNext.Start) || (liangStart.End == liangNext.End);

        if (!equals)
        {
            var temp = liangStart.Start;
            liangStart.Start = liangStart.End;
            liangStart.End = temp;
        }

        // Each next liang is flipped when its Start differs from the current End. These swaps
        // change the liang objects themselves, not copies.
        for (int i = 0; i < SunHouseLiangBeans.Count - 1; i++)
        {
            var itr = SunHouseLiangBeans[i];
            var itrNext = SunHouseLiangBeans[i + 1];
            if (itr.End != itrNext.Start)
            {
                var temp = itrNext.Start;
                itrNext.Start = itrNext.End;
                itrNext.End = temp;
            }
        }
    }

    /// <summary>
    /// 获取所有的顶点
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetPoints()
    {
        // Returns unique positions in liang order. List.Contains uses Vector3.Equals, which
        // compares components exactly, unlike ==. For a sorted closed chain, points[i] is liang
        // i's Start.
        var ret = new List<Vector3>();
        SunHouseLiangBeans.ForEach(liang =>
        {
            if (!ret.Contains(liang.Start.Point))
            {
                ret.Add(liang.Start.Point);
            }
            if (!ret.Contains(liang.End.Point))
            {
                ret.Add(liang.End.Point);
            }
        });
        return ret;
    }

    private void SetCCModelInfo(CCModelInfo info)
    {
        Debug.Log("设置cc模型信息\n" + info.Info());
        // The old values are captured before assignment so the undo entry can restore them.
        CCModelInfo oldInfo = new CCModelInfo
        {
            Path = CCModelPath,
            Position = CCModelPosition,
            Rotation = CCModelRotation,
            Scale = CCModelScale,
            GUID = CCModelGUID
        };

        // The undo action calls this same method with the old values, so undoing also pushes a new
        // entry and dispatches the update event.
        UndoMethods.UndoRedoManager.Instance().
            Push(
                (ccinfo) =>
                {
                    SetCCModelInfo(ccinfo);
                },
                oldInfo,
                "设置cc模型信息");

        // The fields are replaced only after the undo entry is pushed, and
        // UpdatePlaneEvent.UpdatePlane is dispatched after the fields change.
        CCModelPath = info.Path;
        CCModelPosition = info.Position;
        CCModelRotation = info.Rotation;
        CCModelScale = info.Scale;
        CCModelGUID = info.GUID;
        App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.UpdatePlane, this));
    }

    public void ClearCCModelInfo()
    {
        // Returns early when CCModelPath is null or empty, even if other CC fields are set.
        // Otherwise a cleared struct (empty path and GUID, zero vectors including Scale) goes
        // through SetCCModelInfo, so clearing can be undone.
        if (CCModelPath == null || CCModelPath.Length == 0)
        {
            Debug.Log("不需要清空");
            return;
        }
        CCModelInfo info;
        info = new CCModelInfo();
        info.Clear();
        SetCCModelInfo(info);
    }



    /// <summary>
    /// Represents one edge of the face during ScaleByDistance. It holds links to the neighbouring
    /// edges plus the shared normal, centroid and offset distance.
    /// </summary>
    private class ScaleLine
    {
        public SunHouseVertexBean Start;
        public SunHouseVertexBean End;
        public ScaleLine PreviousLine;
        public ScaleLine NextLine;

        public Vector3 Normal;

        public Vector3 Center;

        public float Distance;

        public List<SunHouseLiangBean> OriginLiangBeans()
        {
            // Gets or creates the liang that directly joins the two corners and adds it to the
            // house. An edge that had straight joints between its corners therefore gets a single
            // liang for the new strip.
            var liang = SunHouseBean.Cur().GetOrCreateLiang(Start.Point, End.Point);
            SunHouseBean.Cur().AddLiang(liang);
            return new List<SunHouseLiangBean>() { liang };
        }

        public ScaleLine(SunHouseVertexBean start, SunHouseVertexBean end, ScaleLine previousLine, ScaleLine nextLine, Vector3 normal, Vector3 center, float distance)
        {
            this.Start = start;
            this.End = end;
            this.PreviousLine = previousLine;
            this.NextLine = nextLine;
            this.Normal = normal;
            this.Center = center;
            this.Distance = distance;
        }

        /// <summary>
        /// 根据property的直线移动方向，比如水平面往y轴，如此创造新的直线
        /// </summary>
        /// <returns></returns>
        private Vector3 MoveDir()
        {
            // The edge direction is turned around the normal with V3RotateAround(Normal, 90).
            Vector3 dir = Start.Point - End.Point;
            Vector3 instertPointsDir = dir.V3RotateAround(Normal, 90);

            // The test plane contains the edge and the normal. If the offset point lands on the
            // side away from the centroid, the direction is negated. A positive Distance therefore
            // moves the edge toward the centre and a negative one moves it away.
            bool sameSide = new Plane(Start.Point, End.Point, End.Point + Normal)
                .SameSide(Center, Start.Point + instertPointsDir);
            if (!sameSide)
            {
                instertPointsDir = -instertPointsDir;
            }
            return instertPointsDir;
        }

        private Plane3 GetPlane3()
        {
            // Shifts the edge by Distance along the inward direction. The plane through the
            // shifted edge, running along the normal, stands perpendicular to the face, so a
            // neighbour's offset line meets it at the new corner.
            Vector3 defaultDir = MoveDir().normalized * Distance;
            Vector3 InsertStart = Start.Point + defaultDir;
            Vector3 InsertEnd = End.Point + defaultDir;

            return new Plane3(InsertStart, InsertEnd, InsertEnd + Normal);
        }

        private Line3 GetNewLine3()
        {
            Vector3 defaultDir = MoveDir().normalized * Distance;
            Vector3 InsertStart = Start.Point + defaultDir;
            Vector3 InsertEnd = End.Point + defaultDir;

            return Line3.CreateFromTwoPoints(InsertStart, InsertEnd);

        }

        public SunHouseLiangBean CreateSunHousePlane()
        {

            // New corners come from intersecting this edge's offset line with the offset planes of
            // the previous and next edges. Example: a square from (0,0,0) to (10,0,10) in the xz
            // plane with Distance 1. The edge along z = 0 shifts to z = 1 and its neighbours shift
            // to x = 1 and x = 9, giving corners (1,0,1) and (9,0,1).
            Plane3 previousPlane = PreviousLine.GetPlane3();
            Plane3 nextPlane = NextLine.GetPlane3();
            Line3 oldLine = GetNewLine3();

            Line3Plane3Intr result;
            bool res = Intersection.FindLine3Plane3(ref oldLine, ref previousPlane, out result);
            var interInsertStar = result.Point;

            res = Intersection.FindLine3Plane3(ref oldLine, ref nextPlane, out result);
            var interInsertEnd = result.Point;

            using (var trans = new UndoMethods.UndoTransaction("插入面"))
            {
                // Inside one UndoTransaction, the two new vertices and three liangs are added to
                // the current house: the inner edge plus connectors back to the original corners.
                SunHouseVertexBean InsertStar = SunHouseBean.Cur().GetOrCreateVertex(interInsertStar);
                SunHouseVertexBean InsertEnd = SunHouseBean.Cur().GetOrCreateVertex(interInsertEnd);

                SunHouseBean.Cur().AddVertex(InsertStar);
                SunHouseBean.Cur().AddVertex(InsertEnd);

                var newLine = SunHouseBean.Cur().GetOrCreateLiang(interInsertStar, interInsertEnd);
                var retLine = newLine;
                var insertStart = SunHouseBean.Cur().GetOrCreateLiang(interInsertStar, Start.Point);
                var insertEnd = SunHouseBean.Cur().GetOrCreateLiang(interInsertEnd, End.Point);

                SunHouseBean.Cur().AddLiang(newLine);
                SunHouseBean.Cur().AddLiang(insertStart);
                SunHouseBean.Cur().AddLiang(insertEnd);

                // The strip between the old and new edge becomes its own four-liang plane: the new
                // edge, the two connectors and the original edge. Only the new edge is returned.
                SunHousePlaneBean istertLine = new SunHousePlaneBean();
                istertLine.SunHouseLiangBeans.Add(newLine);
                istertLine.SunHouseLiangBeans.Add(insertStart);
                istertLine.SunHouseLiangBeans.Add(insertEnd);
                istertLine.SunHouseLiangBeans.AddRange(OriginLiangBeans());

                SunHouseBean.Cur().AddPlane(istertLine);
                return retLine;
            }
        }
    }

    //设置生成文件信息

    private void OpenCC(Matrix4x4 matrix, Vector3 origin, string guid)
    {
        // FillWall is cleared, as in the non-wall fill methods. OnCCSave is assigned before the CC
        // scene starts loading.
        FillWall = false;
        SunHouseHelper.OnCCSave = () =>
        {
            // The saved model path is built from the export directory, SunHouseHelper.ExportName
            // and the model suffix. Rotation comes from the inverse of the face matrix, and scale
            // is always 1.
            CCModelInfo info = new CCModelInfo
            {
                Path = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCModelFileSuffix,
                Position = origin,
                Rotation = matrix.inverse.rotation.eulerAngles,
                Scale = new Vector3(1, 1, 1),
                GUID = guid
            };
            //这里有一个单例的addevent没有注销的地方 可能会报错 根本原因是异步生成模型导致生成之前进行了回掉
            App.Schedule.ScheduleByFrameOnce(2, () =>
            {
                SetCCModelInfo(info);
            });
            // Horizontal() runs CanCreatePlane again, which re-sorts the liangs.
            if (Horizontal())
            {
                CCModelAngelScale = 0.3f;
            }

            // Reverses the +5000 lift applied when the CC scene became active, returning the UI
            // root to its place before the design scene is reactivated.
            UIManager<BaseView>.Root.transform.position -= Vector3.up * 5000;
            var scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(AppConstant.Scene.DesignScene);
            scene.SetActivity(true);

            UnityEngine.SceneManagement.SceneManager.SetActiveScene(scene);
            DesignScene.instance.Activity2DCamera(false);
            DesignScene.instance.ReportCamera.gameObject.SetActive(false);
            DesignScene.instance.ActivitySunLight(false);

            //销毁cc场景
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(AppConstant.Scene.SunRoomDesignScene);
            // The waiting indicator shown at the start of OpenCC is hidden here, not when loading
            // ends.
            App.HideWating();

        };
        Action action;
        action = () =>
        {
            // Runs when LoadSceneAsync finishes: the current scene is deactivated, the UI root is
            // moved 5000 units up, and the CC scene becomes active.
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().SetActivity(false);

            UIManager<BaseView>.Root.transform.position += Vector3.up * 5000;

            var scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(AppConstant.Scene.SunRoomDesignScene);

            UnityEngine.SceneManagement.SceneManager.SetActiveScene(scene);
        };

        // The CC scene is loaded additively, so the design scene stays loaded and the save
        // callback can reactivate it.
        App.ShowWating(AppTips.OpeningCC);

        //异步加载CC窗体场景
        LoadingPage.instance.LoadSceneAsync(AppConstant.Scene.SunRoomDesignScene, UnityEngine.SceneManagement.LoadSceneMode.Additive, action); 
    }

    /// <summary>
    /// 设置设计数据
    /// </summary>
    public void SetDesignCCData(bool quick=false)
    {
        // Sorting orients each liang head to tail, so ps[i] is liang i's Start and heights[i]
        // belongs to the edge from ps[i] to ps[i + 1].
        SortLiangStartEnd();

        List<Vector3> ps = new List<Vector3>();
        List<double> heights = new List<double>();

        SunHouseLiangBeans.ForEach(liang =>
        {
            ps.Add(liang.Start.Point);
        });


        Matrix4x4 mat = new Matrix4x4();
        // mat is passed by ref to GetPolygon2 and then used to map each arc top into the same
        // space as polygon2.
        var polygon2 = ps.GetPolygon2(ref mat);
        SunHouseLiangBeans.ForEach(liang =>
        {
            var huTop = liang.HuTop;
            // A liang whose mapped HuTop ContainsSimple places inside the outline gets a negated
            // height. One outside keeps GetHuGao's value.
            if (polygon2.ContainsSimple(mat.MultiplyPoint(huTop)))
            {
                heights.Add(-liang.GetHuGao());
            }
            else
            {
                heights.Add(liang.GetHuGao());
            }
        });


        Vector3 normal = Normal();
        // Winding is checked against -normal. If the points run counterclockwise, they are
        // reversed, and heights are reversed and then rotated left by one so each height stays
        // with its edge. Example: heights [h0, h1, h2, h3] become [h3, h2, h1, h0] and then [h2,
        // h1, h0, h3]. The reversed points [p3, p2, p1, p0] start with edge p3→p2, which was edge
        // 2.
        ClockDirection direction = PolygonClockWise.CalPoly3dDirection(ps, -normal);
        if (direction == ClockDirection.Counterclockwise)
        {
            ps.Reverse();
            //height 替换
            heights.Reverse();
            double last = heights[0];
            heights.RemoveAt(0);

            heights.Add(last);

        }
        // Returns two corners of the face's bounding rectangle; the first is the origin and the
        // second fixes the x axis.
        List<Vector3> leftDownNearEnd = GetLeftDownPoint(ps, normal);

        var origin = leftDownNearEnd[0];
        var adaNormal = normal;
        var x = leftDownNearEnd[1] - origin;
        // y comes from V3RotateAround(adaNormal, 90). The three normalized axes plus the origin
        // give the matrix into the face's local frame.
        var y = x.V3RotateAround(adaNormal, 90);
        Matrix4x4 matrix = TransferMatrixUtils.GetTransferMatrixToDefault(new List<Vector3>() { x.normalized, y.normalized, adaNormal.normalized }, origin);


        List<Vector3d> vs = new List<Vector3d>();
        ps.ForEach(v =>
        {
            var ev = matrix.MultiplyPoint(v);
            vs.Add((Vector3d)ev);
        });

        // Computes the bounding box of the local points, then scales each point into 0..1 on both
        // axes; for example, x values spanning 2 to 6 map x = 3 to 0.25. A zero width or height
        // makes the division produce infinity or NaN.
        var mix = vs.Min(item => item.x);
        var miy = vs.Min(item => item.y);
        var max = vs.Max(item => item.x);
        var may = vs.Max(item => item.y);

        var width = max - mix;
        var height = may - miy;


        for (int i = 0; i < vs.Count; i++)
        {
            var itr = vs[i];
            vs[i] = new Vector3d((itr.x - mix)/width,(itr.y-miy)/height,0);
            Debug.Log("点集合 = " + vs[i]);
        }
        string adaGuid = CCModelGUID;
        // A face without a GUID gets a fresh one, and no files are touched.
        if (adaGuid.Equals(string.Empty))
        {
            adaGuid = Guid.NewGuid().ToString();
        }
        else
        {
            //生成新的guid
            var preName = adaGuid;

            // The model, animation, picture, command and quaternion files of an existing GUID are
            // renamed to a new GUID below, so each edit writes under new names.
            string previousSunFilePath =    SunHouseHelper.CCFileExportPath + preName + "." + SunHouseHelper.CCModelFileSuffix;
            string prefilePath =            SunHouseHelper.CCFileExportPath + preName + "." + SunHouseHelper.CCAnimFileSuffix;
            string preimagePath =           SunHouseHelper.CCFileExportPath + preName + "."  +SunHouseHelper.CCPictureSuffix;
            string previousExCmdFilePath =  SunHouseHelper.CCCmdExportPath + preName;

            //cc本地的累加问题
            string hexGuid = Guid.NewGuid().ToString();
            
            string sunFilePath =    SunHouseHelper.CCFileExportPath + hexGuid + "." + SunHouseHelper.CCModelFileSuffix;
            string filePath =       SunHouseHelper.CCFileExportPath + hexGuid + "." + SunHouseHelper.CCAnimFileSuffix;
            string imagePath =      SunHouseHelper.CCFileExportPath + hexGuid + "." +SunHouseHelper.CCPictureSuffix;
            string exCmdFilePath =  SunHouseHelper.CCCmdExportPath + hexGuid;

            //文件的拷贝问题和文件名字的问题
            try
            {
                // The moves run in sequence. If one fails, the earlier ones are moved back, the
                // GUID is not updated, and the old GUID is passed on.
                System.IO.File.Move(previousSunFilePath,sunFilePath);
                System.IO.File.Move(prefilePath,filePath);
                System.IO.File.Move(preimagePath,imagePath);
                System.IO.File.Move(previousExCmdFilePath,exCmdFilePath);
                System.IO.File.Move(SunHouseHelper.CCFileExportPath + preName + "." + SunHouseHelper.CCQuaternionSuffix, SunHouseHelper.CCFileExportPath + hexGuid + "." + SunHouseHelper.CCQuaternionSuffix);

                // CCModelGUID and CCModelPath change only after all five moves succeed.
                CCModelGUID = hexGuid;
                CCModelPath = sunFilePath;

                adaGuid = hexGuid;
            }
            catch(Exception e)
            {
                Debug.LogError(e.ToString());
                RestoreMovedFile(sunFilePath, previousSunFilePath);
                RestoreMovedFile(filePath, prefilePath);
                RestoreMovedFile(imagePath, preimagePath);
                RestoreMovedFile(exCmdFilePath, previousExCmdFilePath);
            }
        }

        //检测是否是独立的
        if (SunHouseHelper.IsCreateFrameWindowsDB)
        {
            // When the flag is set, window data is copied from SoucePlaneGUID to the GUID this
            // design will use.
            SunHouseHelper.CopyWindowData(SoucePlaneGUID,adaGuid);
        }


        //设置设计数据主数据
        AnyFrameParameter_Custom anyFrameData = new AnyFrameParameter_Custom("AnyFrame", AnyFrameType.Custom,new Vector2(0,0),width, height, vs.ToArray(), heights.ToArray());
        // The frame data carries the normalized points, the width and height in local units, and
        // one arc height per edge. It is wrapped with the GUID in JsonSunRoomData and stored in
        // SunHouseHelper.DesignCCData before either branch below runs.
        string json = CCJsonHelper.ToJson(anyFrameData);

        JsonSunRoomData previewData = new JsonSunRoomData("JSRFrameNormal", adaGuid, json);
        string previewJson = UnityEngine.JsonUtility.ToJson(previewData);
        SunHouseHelper.DesignCCData = previewJson;



        // In quick mode nothing further happens when QuickCreateCCModel is unset; otherwise the CC
        // scene is opened.
        if(quick)
        {
            if(QuickCreateCCModel!=null)
            {
                QuickCreateCCModel(matrix,origin,adaGuid);
            }
        }
        else
        {
             OpenCC(matrix, origin, adaGuid);
        }

       
    }
 
    /// <summary>
    /// 获取左下角的位置
    /// </summary>
    /// <param name="polygon"></param>
    /// <param name="normal"></param>
    /// <returns></returns>
    public List<Vector3> GetLeftDownPoint(List<Vector3> polygon, Vector3 normal)
    {
        //第一步对多边形进行缩放到平行水平面
        float angleOld;
        // Step one rotates around Y by the signed angle between the normal's horizontal part and
        // +Z, with the sign taken from the Y of the cross product. Example: normal (1,0,0) gives
        // cross y = -1 and an angle of -90, and the rotated normal becomes (0,0,1). For a
        // horizontal face the horizontal part is zero and Vector3.Angle returns 0, so no turn
        // happens.
        Vector3 dire1 = new Vector3(normal.x, 0, normal.z);
        if (Vector3.Cross(dire1, Vector3.forward).y < 0)
        {
            angleOld = -Vector3.Angle(dire1, Vector3.forward);
        }
        else
        {
            angleOld = Vector3.Angle(dire1, Vector3.forward);
        }
        var quaternion = Quaternion.AngleAxis(angleOld, Vector3.up);
        Vector3 initNormalTemp = quaternion * normal;

        //第二步经过缩放之后对立面进行缩放到水平面
        float angleNew;
        // Step two rotates around X so the normal itself points along +Z. After both turns the
        // face lies at almost constant z, and x and y are in-plane coordinates. Example: normal
        // (0,1,0) gives cross x = 1 and a +90 degree turn to (0,0,1).
        Vector3 dire2 = new Vector3(0, initNormalTemp.y, initNormalTemp.z);
        if (Vector3.Cross(dire2, Vector3.forward).x < 0)
        {
            angleNew = -Vector3.Angle(dire2, Vector3.forward);
        }
        else
        {
            angleNew = Vector3.Angle(dire2, Vector3.forward);
        }
        var unitQuaternion = Quaternion.AngleAxis(angleNew, Vector3.right);
        List<Vector3> afterPolygon = new List<Vector3>();
        for (int i = 0; i < polygon.Count; i++)
        {
            afterPolygon.Add(unitQuaternion * quaternion * polygon[i]);
        }
        //第三部获取左下角的点 获取左下角的条件：最大y中最小的x和最小x中最小的y
        List<float> xs = new List<float>();
        List<float> ys = new List<float>();

        afterPolygon.ForEach((p) =>
        {
            xs.Add(p.x);
            ys.Add(p.y);
        });

        // These are corners of the bounding box of the rotated points, not polygon vertices, and
        // all use the z of the first point.
        Vector3 leftMidpoint1 = new Vector3(Mathf.Min(xs.ToArray()), Mathf.Max(ys.ToArray()), afterPolygon[0].z);
        Vector3 leftDownPoint = new Vector3(Mathf.Min(xs.ToArray()), Mathf.Min(ys.ToArray()), afterPolygon[0].z);

        Vector3 rightMidpoint1 = new Vector3(Mathf.Max(xs.ToArray()), Mathf.Max(ys.ToArray()), afterPolygon[0].z);
        Vector3 rightDownPoint = new Vector3(rightMidpoint1.x, leftDownPoint.y, afterPolygon[0].z);

        // The inverse of the combined rotation maps the box corners back to world space.
        Quaternion beforeQuaternion = Quaternion.Inverse(unitQuaternion * quaternion);
        Vector3 leftPoint = beforeQuaternion * leftDownPoint;
        Vector3 rightPoint = beforeQuaternion * rightDownPoint;
        Vector3 trueLeftMidpoint1 = beforeQuaternion * leftMidpoint1;
        Vector3 trueRightMidpoint1 = beforeQuaternion * rightMidpoint1;


        // For faces within 0.1 of straight up or down, the longer box side becomes the x axis. A
        // box 5 wide and 2 tall returns the bottom edge from left to right; one 2 wide and 5 tall
        // returns the right edge from bottom to top. All other faces use the bottom edge.
        if (Vector3.Distance(Vector3.up, normal.normalized) < 0.1f || Vector3.Distance(Vector3.down, normal.normalized) < 0.1f)
        {
            if (Vector3.Distance(leftDownPoint, rightDownPoint) > Vector3.Distance(leftDownPoint, leftMidpoint1))
            {
                return new List<Vector3>() { leftPoint, rightPoint };
            }
            else
            {
                return new List<Vector3>() { rightPoint, trueRightMidpoint1 };
            }
        }

        else
        {
            return new List<Vector3>() { leftPoint, rightPoint };
        }
    }

    public bool IsDingMian()
    {
        // Any valid face whose unit normal has |y| above 0.01 counts, so sloped faces pass as well
        // as flat ones.
        PlaneType planeType;
        bool isPlane = CanCreatePlane(out planeType);
        if (isPlane)
        {
            return Math.Abs(Normal().y) > 0.01;
        }
        return false;
    }


    public bool ContainsLiang(SunHouseLiangBean liang)
    {
        return SunHouseLiangBeans.Contains(liang);
    }

    public void AddLiang(SunHouseLiangBean liang)
    {
        // The undo entry removes the liang again, and DelLiang pushes the mirror entry, so undoing
        // one records the other.
        UndoMethods.UndoRedoManager.Instance().Push(delLiang =>
        {
            DelLiang(delLiang);
        }, liang,
        "从plane中删除liang"
        );

        SunHouseLiangBeans.Add(liang);
        App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.UpdatePlane, this));
    }

    public void DelLiang(SunHouseLiangBean liang)
    {
        // The undo entry is pushed even when the liang is not in the list, in which case Remove
        // changes nothing.
        UndoMethods.UndoRedoManager.Instance().Push(addLiang =>
        {
            AddLiang(addLiang);
        }, liang,
      "往plane中加入liang"
      );

        SunHouseLiangBeans.Remove(liang);
        App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.UpdatePlane, this));
    }

    public Vector3 Center()
    {
        // Returns the centre of the axis-aligned bounds of the points, which differs from
        // GetCenterPoint's average. For example, points with x = 0, 0 and 3 give 1.5 here and 1
        // there.
        var points = GetPoints();
        var bounds = BoundsExtension.GetBounds(points);
        return bounds.center;
    }

    public bool IsFloor()
    {
        // Coplanarity includes arc tops. The y test below covers only liang end points, each of
        // which must be within 0.01 of zero.
        if (!IsCoplanar())
        {
            return false;
        }
        var ps = GetPoints();
        for (int i = 0; i < ps.Count; i++)
        {
            var itr = ps[i];
            if (Math.Abs(itr.y) > 0.01)
            {
                return false;
            }
        }
        return true;
    }

    public List<SunHousePlaneBean> Split(SunHouseVertexBean start, SunHouseVertexBean end)
    {
        List<SunHousePlaneBean> ret = new List<SunHousePlaneBean>();
        // Returns an empty list for identical vertices, fewer than two liangs, a branched or
        // multi-chain loop, points not on this face, or two points already joined by one liang.
        if(start == end)
        {
            return ret;
        }

        if (SunHouseLiangBeans.Count <= 1)
        {
            return ret;
        }
        if (!IsSinglePath())
        {
            return ret;
        }

        var ps = GetPoints();
        if (ps.Contains(start.Point) && ps.Contains(end.Point))
        {
            for (int i = 0; i < SunHouseLiangBeans.Count; i++)
            {
                var liang = SunHouseLiangBeans[i];
                if (liang.ContainsVertex(start) && liang.ContainsVertex(end))
                {
                    return ret;
                }
            }
            // IsClosed sorts and orients the chain, so the GetPoints call after it returns points
            // in loop order. The earlier GetPoints list was used only for membership.
            var closed = IsClosed();
            var points = GetPoints();

            // The indices are swapped if needed so that start comes first in loop order.
            int startIndex = points.FindIndex(point => point == start.Point);
            int endIndex = points.FindIndex(point => point == end.Point);
            if (endIndex < startIndex)
            {
                int temp = endIndex;
                endIndex = startIndex;
                startIndex = temp;
            }

            // middle runs from start to end. left runs from point 0 to start and continues from
            // end to the last point, closing back to point 0 when the loop was closed. Example:
            // square a, b, c, d split at b and d gives middle [b, c, d] and left [a, b, d, a].
            var left = points.GetRange(0, startIndex + 1);
            var middle = points.GetRange(startIndex, endIndex - startIndex + 1);
            var right = points.GetRange(endIndex, points.Count - endIndex);

            var newPlanePath = middle;

            left.AddRange(right);
            if (closed)
            {
                left.Add(left[0]);
            }
            var oldPlanePath = left;

            // Only existing liangs are collected, so no liang is created for the cut. In the
            // example, the new plane gets b-c and c-d, the old one gets a-b and d-a, and the pair
            // b-d has no liang. Either plane is left out when no liang matches.
            var newPlane = CreatePlaneByPath(newPlanePath);
            if (newPlane != null)
            {
                ret.Add(newPlane);
            }
            
            var oldPlane = CreatePlaneByPath(oldPlanePath);
            if (oldPlane != null)
            {
                ret.Add(oldPlane);
            }
            return ret;
        }
        return ret;
    }

    private SunHousePlaneBean CreatePlaneByPath(List<Vector3> path)
    {
        // Returns null when no consecutive point pair has a liang; otherwise a new plane holding
        // the found liangs in path order.
        var pick = GetLiangByPath(path);
        if (pick.Count > 0)
        {
            var plane = new SunHousePlaneBean();
            plane.SunHouseLiangBeans = pick;
            return plane;
        }
        return null;
    }


    private List<SunHouseLiangBean> GetLiangByPath(List<Vector3> path)
    {
        List<SunHouseLiangBean> ret = new List<SunHouseLiangBean>();
        // Only consecutive pairs are checked. A pair without a liang is skipped, so the result can
        // have gaps.
        for (int i = 0; i < path.Count - 1; i++)
        {
            Vector3 start = path[i];
            Vector3 end = path[i + 1];

            var liang = FindLiangByStartEnd(start, end);

            if (liang != null)
            {
                ret.Add(liang);
            }
        }
        return ret;
    }
    public bool ContainsPoints(List<Vector3> points)
    {
        // Uses exact Vector3 equality through List.Contains; an empty input returns true.
        var ps = GetPoints();
        for (int i = 0; i < points.Count; i++)
        {
            var itr = points[i];
            if (!ps.Contains(itr))
            {
                return false;
            }
        }
        return true;
    }

    public bool SamePlane(SunHousePlaneBean other)
    {
        // Requires the same count, with each of other's liangs present here by List.Contains;
        // order does not matter.
        if (other.SunHouseLiangBeans.Count != SunHouseLiangBeans.Count)
        {
            return false;
        }
        for (int i = 0; i < other.SunHouseLiangBeans.Count; i++)
        {
            var itr = other.SunHouseLiangBeans[i];
            if (!SunHouseLiangBeans.Contains(itr))
            {
                return false;
            }
        }
        return true;
    }

  
    /// <summary>
    /// A value type, so the copies captured in undo entries and callbacks do not change when the
    /// plane's fields do.
    /// </summary>
    public struct CCModelInfo
    {
        public string Path;
        public Vector3 Position;
        public Vector3 Rotation;
        public Vector3 Scale;
        public string GUID;


        public void Clear()
        {
            // Scale is cleared to zero, not one.
            Path = string.Empty;
            Position = new Vector3();
            Rotation = new Vector3();
            Scale = new Vector3();
            GUID = string.Empty;
        }

        public string Info()
        {
            return "Path:" + Path +
            "\nPosition:" + Position +
            "\nRotation:" + Rotation +
            "\nScale:" + Scale +
            "\nGUID:" + GUID + "\n";
        }
    }

    //各类操作 
    private void QuickFillCCModel(string modelType,Action onFillComplete=null)
    {
        // The waiting indicator stays up until the save callback hides it.
        App.ShowWating("正在生成...");


        // Both the CC model data (through the undoable SetCCModelInfo) and the wall, LiQingWa and
        // floor texture URLs are cleared before the new model is generated.
        ClearCCModelInfo();
        ClearIndependentInfo();

        // The delegate is stored first because SetDesignCCData(true) calls it once the design data
        // and GUID are ready.
        QuickCreateCCModel = (matrix, origin, adaGuid) =>
        {
            // OnCCSave is set before DoCreateQuickObject runs. When it fires, the model data is
            // applied two frames later, the waiting indicator is hidden, and onFillComplete is
            // called if given.
            SunHouseHelper.OnCCSave = () =>
            {
                CCModelInfo info = new CCModelInfo
                {
                    Path = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCModelFileSuffix,
                    Position = origin,
                    Rotation = matrix.inverse.rotation.eulerAngles,
                    Scale = new Vector3(1, 1, 1),
                    GUID = adaGuid
                };
                //这里有一个单例的addevent没有注销的地方 可能会报错 根本原因是异步生成模型导致生成之前进行了回掉
                App.Schedule.ScheduleByFrameOnce(2, () =>
                {
                    SetCCModelInfo(info);

                    App.HideWating();
                    if (onFillComplete != null)
                    {
                        onFillComplete();
                    }
                });
            };
            DesignScene.instance.QuickCreateMgr.DoCreateQuickObject(modelType);
        };


       
        SetDesignCCData(true);

    }

    /// <summary>
    /// 填充玻璃
    /// </summary>
    /// <param name="onFillComplete"></param>
    public void FillBoliModel(Action onFillComplete=null)
    {
        // Clears FillWall; only FillWallModel sets it to true.
        FillWall = false;
        QuickFillCCModel("glass",onFillComplete);
    }

    /// <summary>
    /// 填充墙体
    /// </summary>
    /// <param name="onFillComplete"></param>
    /// <param name="type"></param>
    public void FillWallModel(Action onFillComplete = null,WallType type=WallType.ZhuanQiang)
    {
        // WallTp is recorded and FillWall is set before generation starts.
        WallTp = type;
        FillWall = true;
        QuickFillCCModel("wall",onFillComplete);
    }

    /// <summary>
    /// 填充地板
    /// </summary>
    /// <param name="onFillComplete"></param>
    public void FillFloorModel(Action onFillComplete = null)
    {
        FillWall = false;
        QuickFillCCModel("floor",onFillComplete);
    }

    public void FillSlantModel(Action onFillComplete)
    {
        // Unlike the other fill methods, onFillComplete here has no default value.
        FillWall = false;
        QuickFillCCModel("xgs", onFillComplete);
    }

    public bool IsLiMian()
    {
        // Uses the same normal test as Verticality, but arched faces that CanCreatePlane accepts
        // also qualify here.
        PlaneType planeType;
        bool isPlane = CanCreatePlane(out planeType);
        if (isPlane)
        {
            return Math.Abs(Normal().y) < 0.01;
        }
        return false;
    }
    /// <summary>
    /// 获取面积
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public float GetArea(out PlaneType info)
    {

        // Only faces that pass CanCreatePlane have an area; anything else returns 0.
        bool success = CanCreatePlane(out info);
        if (success && info == PlaneType.PingMian)
        {
            var ps = GetPath();
            List<Vector3> points = PolygonPlane.GetLinearlyIndependentPoint(ps);   //对于梁的排序要求 点存在于梁的起始
            if (points.Count == 0)
            {
                return 0;
            }
            // GetPath includes every point each liang supplies, so the polygon follows the path
            // rather than only the corners. The plane normal is rotated onto +Z and z is dropped
            // before Polygon2.CalcArea.
            var linePlane = new Plane(points[0], points[1], points[2]);

            //获取变换方向
            var mat = Quaternion.FromToRotation(linePlane.normal, Vector3.forward);
            //对平面做矩阵变换
            List<Vector2> p2d = new List<Vector2>();
            for (int i = 0; i < ps.Count; i++)
            {
                var np = mat * (ps[i]);
                p2d.Add(new Vector2(np.x, np.y));
            }
            var poly2 = new Polygon2(p2d.ToArray());
            return poly2.CalcArea();
        }
        else if (success && info == PlaneType.HuMian)   //弧面有多种 包含两个非弧面梁的即非平面梁也非非平面梁
        {
            //弧面面积=弧长*两弧圆心间距
            var huliangs = new List<SunHouseLiangBean>();

            for (int i = 0; i < SunHouseLiangBeans.Count; i++)
            {
                SunHouseLiangBean itr = SunHouseLiangBeans[i];
                if (itr.IsHuLiang())
                {
                    huliangs.Add(itr);
                }
            }
            // The arched formula needs exactly two arc liangs. Arched faces accepted through the
            // four-corner test without two arcs return 0.
            if (huliangs.Count == 2)
            {

                SunHouseLiangBean oneLiang = huliangs[0];
                SunHouseLiangBean twoLiang = huliangs[1];
                Vector3 center = Vector3.zero;
                float angle = oneLiang.GetAngleOfHu(out center);

                var circle = oneLiang.GetCircle3();
                float r = circle.Radius;
                float dis = Vector3.Distance(circle.Center, twoLiang.GetCircle3().Center);
                // Computes arc length times the distance between the two circle centres. Example:
                // radius 1, angle 90 degrees and centres 4 apart give 4 × 2π × 1 × 90/360 = 2π ≈
                // 6.28.
                var area = dis * 2 * System.Math.PI * r * angle / 360;
                return (float)area;
            }
            return 0;
        }
        return 0;
    }



    public bool IsIndependentWall()
    {
        // A null or empty WallTextureUrl both count as not set; the same rule applies to the
        // LiQingWa, floor and slant checks below.
        if (WallTextureUrl != null && WallTextureUrl.Length > 0)
        {
            return true;
        }
        return false;
    }


    public bool IsIndependentLqw()
    {
        if (LiQingWaTextureUrl != null && LiQingWaTextureUrl.Length > 0)
        {
            return true;
        }
        return false;
    }
    public bool IsIndependentFloor()
    {
        if (FloorTextureUrl != null && FloorTextureUrl.Length > 0)
        {
            return true;
        }
        return false;
    }

    public bool IsIndependentSlant()
    {
        if (SlantTextureUrl != null && SlantTextureUrl.Length > 0)
        {
            return true;
        }
        return false;
    }

    public void ClearIndependentInfo()
    {
        // SlantTextureUrl is left unchanged.
        LiQingWaTextureUrl = string.Empty;
        WallTextureUrl = string.Empty;
        FloorTextureUrl = string.Empty;
    }


    public void ChangeCCModelAngelScale(float scale)
    {
        // Values outside 0.1 to 1 are clamped before the event is dispatched; for example, 1.5
        // becomes 1.
        scale = Mathf.Clamp(scale, 0.1f, 1);
        CCModelAngelScale = scale;
        App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeCCModelAngelScale, this));
    }

    public List<SunHouseVertexBean> GetCornelVertex()
    {
        //需要组成面的四个点
        var pickVer = GetSortedVertices();
        //形成面的point列表
        var sortedPositions = new List<Vector3>();
        // Vertices come in loop order from GetSortedVertices, which also reorders the liang list.
        pickVer.ForEach(s =>
        {
            sortedPositions.Add(s.Point);
        });
        //面的四个点的列表
        var corVer = new List<SunHouseVertexBean>();
        for (int i = 0; i < sortedPositions.Count; i++)
        {
            Vector3 p0 = sortedPositions[(i - 1 + sortedPositions.Count) % sortedPositions.Count] - sortedPositions[i];
            Vector3 p2 = sortedPositions[(i + 1 + sortedPositions.Count) % sortedPositions.Count] - sortedPositions[i];
            float angle = Vector3.Angle(p0, p2);
            // Vertices whose neighbours are collinear within 0.1 degrees are dropped. For example,
            // a square with an extra point in the middle of one side yields its four real corners.
            if (Mathf.Abs(angle) < 0.1f || Mathf.Abs(angle - 180) < 0.1f)
                continue;
            corVer.Add(pickVer[i]);
        }
        return corVer;
    }
    /// <summary>
    /// 获取绘制的路线 仅适用于平面
    /// </summary>
    public List<Vector3> Get2DPolygon(out Matrix4x4 mat)
    {
        // Invalid or arched faces return an empty list and a zero matrix.
        List<Vector3> list = new List<Vector3>();
        mat = new Matrix4x4();
        PlaneType type;
        if (CanCreatePlane(out type) && type == PlaneType.PingMian)
        {
            var points = GetPoints();
            //原始变换向量
            var origin = points[0];
            var x = points[1] - points[0];
            var normal = Normal();
            // Uses points[0] as the origin and the first edge as x. y comes from
            // V3RotateAround(normal, -90), whereas SetDesignCCData uses 90.
            var y = x.V3RotateAround(normal, -90);
            var listaa = new List<Vector3>() { x.normalized, y.normalized, normal.normalized };
            mat = TransferMatrixUtils.GetTransferMatrixToDefault(listaa, origin);

            for (int i = 0; i < points.Count; i++)
            {
                var itr = points[i];

                Vector3 newPoint = mat.MultiplyPoint(itr);
                list.Add(newPoint);
            }
        }
        return list;
    }

    /// <summary>
    /// 缩放 的前提是已经成面
    /// </summary>
    /// <param name="distance"></param>
    public void ScaleByDistance(float distance)
    {
        //进行面缩放
        PlaneType type;
        // Does nothing unless the face is valid and flat.
        if (CanCreatePlane(out type) && type == PlaneType.PingMian)
        {
            //形成面的排序好的点 按顺序
            List<SunHouseVertexBean> positions = GetCornelVertex();
            // The first corner is appended so that consecutive pairs also produce the closing
            // edge.
            SunHouseVertexBean first = positions[0];
            positions.Add(first);

            //生成原来的线段
            Vector3 normal = Normal();
            Vector3 center = GetCenterPoint();

            //旧的线段 顺序的 按照正对的旧的line的指针
            List<ScaleLine> olds = new List<ScaleLine>();

            for (int i = 0; i < positions.Count - 1; i++)
            {
                SunHouseVertexBean start = positions[i];
                SunHouseVertexBean end = positions[i + 1];
                ScaleLine line = new ScaleLine(start, end, null, null, normal, center, distance);
                olds.Add(line);
            }

            // The last line is put in front and the first at the back so neighbours can be linked
            // across the wrap. Example: L0..L3 become [L3, L0, L1, L2, L3, L0]. After linking,
            // L0.PreviousLine is L3 and L3.NextLine is L0, and the padding entries are then
            // removed.
            ScaleLine firstLine = olds[0];
            ScaleLine last = olds[olds.Count - 1];
            olds.Add(firstLine);
            olds.Insert(0, last);

            for (int i = 1; i < olds.Count - 1; i++)
            {
                ScaleLine lastLin = olds[i - 1];
                ScaleLine itr = olds[i];
                ScaleLine nextLine = olds[i + 1];
                itr.NextLine = nextLine;
                itr.PreviousLine = lastLin;
            }
            olds.RemoveAt(0);
            olds.RemoveAt(olds.Count - 1);

            //创建新的线段
            using (new UndoMethods.UndoTransaction("缩放面"))
            {
                var newPlane = new SunHousePlaneBean();

                for (int i = 0; i < olds.Count; i++)
                {
                    ScaleLine itr = olds[i];
                    // Each call adds its own strip plane to the house and returns the inner edge,
                    // which becomes one liang of the new face.
                    SunHouseLiangBean newLine = itr.CreateSunHousePlane();
                    newPlane.SunHouseLiangBeans.Add(newLine);
                }

                // Only a positive (inward) distance replaces this plane with newPlane. For zero or
                // negative values the strips and liangs are still added, but this plane stays and
                // newPlane is not added.
                if (distance > 0)//向内的时候
                {
                    SunHouseBean.Cur().DelPlane(this);
                    SunHouseBean.Cur().AddPlane(newPlane);
                }
               
            }
        }
    }
}
