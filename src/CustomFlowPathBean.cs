/*
 * Describes shapes swept along a path: corner arcs, waist lines and water-stop boards. Each one
 * pairs a path with a 2D cross-section. GetOutCoordinate builds the local frame that the
 * cross-section is placed in at the path's first point. It reads the current house's bounds
 * through SunHouseBean.Cur(), so a house must exist before it is called. The static Get*Polygon
 * helpers build the cross-sections. The board's section is read from a DXF file. The waist-line
 * sections are built from dimensions and start half a beam width out along +x.
 */
using System.Collections.Generic;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.UI.Dimension;
using SunHouse.Bean;
using UnityEngine;

/// <summary>
/// 自定义路径 记录起始点(Vector3) 法线方向的横截面
/// </summary>
public class CustomFlowPathBean
{
    public List<Vector3> Path;
    public List<Vector3> Polygon;
    /// <summary>
    /// Only the parity of this counter matters: GetOutCoordinate flips the frame's z axis when it
    /// is odd, so each Flip call toggles the side.
    /// </summary>
    public int isNeedFlip ;
    public Type CustomType;

    public enum Type
    {
        ZhuangJiaoYuanHu,//转角圆弧
        YaoXian,//腰线
        DangShuiBan,//挡水板
    }

    /// <summary>
    /// Any value outside the three listed types falls back to a generic path-following label.
    /// </summary>
    public string GetName()
    {
        switch (CustomType)
        {
            case Type.ZhuangJiaoYuanHu:
                return "转角圆弧";
            case Type.YaoXian:
                return "腰线";
            case Type.DangShuiBan:
                return "挡水板";
            default:
                return "路径跟随";
        }
    }

    public void Flip()
    {
        isNeedFlip++;
    }

    public string GetMatPath()
    {
        switch (CustomType)
        {
            case Type.ZhuangJiaoYuanHu:
                return "Materials/SunHouse/Mat_Glass";
            case Type.YaoXian:
                return "Material/Yaoxian";
            case Type.DangShuiBan:
                return "Material/Liang";
            default:
                return "Material/Liang";
        }
    }

    /// <summary>
    /// Needs at least two Path points, or the index list[1] throws. Returns four vectors in this
    /// order: the origin (the first path point), z, y, and the unit direction of the first segment.
    /// </summary>
    public List<Vector3> GetOutCoordinate()
    {
        List<Vector3> list = Path;
        Vector3 normalized = (list[1]- list[0]).normalized;
        
        Vector3 y = Vector3.zero;
        Vector3 z = Vector3.zero;

        Vector3 center = SunHouseBean.Cur().GetBounds().center;
        //垂直于
        Vector3 verticalPoint = DimensionLineUtil.GetVerticallineOnLine(new Vector3(list[0].x, 0, list[0].z), new Vector3(list[1].x, 0, list[1].z), new Vector3(center.x, 0, center.z));
        // The first segment and the house centre are flattened to the ground plane (y = 0) before
        // the perpendicular is taken, so z is always horizontal.
        z = new Vector3(verticalPoint.x, 0, verticalPoint.z).normalized;
        // If z ended up nearly parallel to the segment, no usable side direction exists. It is
        // replaced by a horizontal vector perpendicular to the segment.
        if (Vector3.Angle(normalized, z) < 0.01)
        {
            z = Vector3.Cross(Vector3.up, normalized).normalized;
        }

        if (isNeedFlip % 2 !=0)
        {
            z = -z;
        }

        // y is the cross product of the segment direction and z, flipped when needed so that it
        // never points downward.
        y = Vector3.Cross(normalized, z).normalized.y > 0 ? Vector3.Cross(normalized, z).normalized : Vector3.Cross(normalized, z).normalized * -1;


        List<Vector3> ret = new List<Vector3>()
        {
            list[0],z,y,normalized
        };
        Debug.Log("水槽坐标转换" + ret[0] + " " + ret[1] + " " + ret[2] + " " +ret[3]);
        return ret;
    }

    /// <summary>
    /// 获取挡水板路径
    /// </summary>
    /// <returns></returns>
    public static List<Vector3> GetDangShuiBanPolygon()
    {
        // Each DXF point is mirrored across x and moved by half the beam width. The 0.08 setback
        // is added to x and the 0.02 gap is taken off both axes. For example, with half beam width
        // h, the point (0.03, 0.01) becomes (h + 0.03, h - 0.01), and z is dropped to 0.
        string path = SunHouseHelper.DXFPath + SunHouseDXFManager.flodName + "dangshuiban.dxf";
        List<Vector3> points = path.GetPoints();
        float tiqiankuandu = 0.08f;
        float biaopikongqi = 0.02f;
        for (int i = 0; i < points.Count; i++)
        {
            Vector3 point = points[i];

            points[i] = new Vector3(
                -point.x + AppConstant.LiangWidth / 2 + tiqiankuandu - biaopikongqi,
                point.y + AppConstant.LiangWidth / 2 - biaopikongqi
            );
        }

        return points;
    }
    /// <summary>
    /// 获取腰线0号的路径
    /// </summary>
    /// <returns></returns>
    public static List<Vector3> GetYaoXian1Polygon(float width,float height)
    {
        // Every waist-line section starts half a beam width along +x so that it sits outside the
        // beam.
        Vector3 moveVec =  Vector3.right * AppConstant.LiangWidth * 0.5f;
        Vector3 startP = Vector3.zero + moveVec;
        Vector3 rightP = startP + Vector3.right * width;
        Vector3 rightDownP = rightP + Vector3.down * height;
        Vector3 leftDownP = startP + Vector3.down * height;
        // The corners run clockwise from the top-left: top-left, top-right, bottom-right,
        // bottom-left. The rectangle hangs downward from y = 0.
        return new List<Vector3>()
        {
            startP,rightP,rightDownP,leftDownP
        };
    }

    /// <summary>
    /// This section is a stepped profile. With half beam width h, x1=0.1, x2=0.03, x3=0.02,
    /// y1=0.08, y2=0.02 and y3=0.01, the points are: (h,0), (h+0.1,0), (h+0.1,-0.02),
    /// (h+0.05,-0.02), (h+0.05,-0.03), (h+0.03,-0.03), (h+0.03,-0.08), (h,-0.08). The dimensions
    /// need x1 ≥ x2+x3 and y1 ≥ y2+y3 for the steps to go inward and downward.
    /// </summary>
    public static List<Vector3> GetYaoXian2Polygon(float x1,float x2,float x3,float y1,float y2,float y3)
    {
        Vector3 moveVec =  Vector3.right * AppConstant.LiangWidth * 0.5f;
        Vector3 startP = Vector3.zero + moveVec;
        Vector3 rightP = startP + Vector3.right * x1;
        Vector3 rightDownP1 = rightP + Vector3.down * y2;
        Vector3 rightDownP2 = rightDownP1 - Vector3.right * (x1 - x2 - x3);
        Vector3 rightDownP3 = rightDownP2 + Vector3.down * y3;
        Vector3 rightDownP4 = rightDownP3 - Vector3.right * (x3);
        Vector3 rightDownP5 = rightDownP4 + Vector3.down * (y1 - y2 - y3);
        Vector3 leftDownP = startP + Vector3.down * y1;
        return new List<Vector3>()
        {
            startP,rightP,rightDownP1,rightDownP2,rightDownP3,rightDownP4,rightDownP5,leftDownP
        };
    }

    /// <summary>
    /// A lip of width x2 sticks out past x1. It runs between the depths y1-y2-y3 and y1-y3, and the
    /// profile then returns to x1 and drops to depth y1.
    /// </summary>
    public static List<Vector3> GetYaoXian3Polygon(float x1,float x2,float y1,float y2,float y3)
    {
        Vector3 moveVec =  Vector3.right * AppConstant.LiangWidth * 0.5f;
        Vector3 startP = Vector3.zero + moveVec;
        Vector3 rightP = startP + Vector3.right * x1;
        Vector3 rightDownP1 = rightP + Vector3.down * (y1 - y2 - y3);
        Vector3 rightDownP2 = rightDownP1 + Vector3.right * x2;
        Vector3 rightDownP3 = rightDownP2 + Vector3.down * y2;
        // This point is built from rightDownP1, not rightDownP3. That brings the outline back to
        // x1 after the lip.
        Vector3 rightDownP4 = rightDownP1 + Vector3.down * y2;
        Vector3 rightDownP5 = rightDownP4 + Vector3.down * y3;
        Vector3 leftDownP = startP + Vector3.down * y1;
        return new List<Vector3>()
        {
            startP,rightP,rightDownP1,rightDownP2,rightDownP3,rightDownP4,rightDownP5,leftDownP
        };
    }
}
