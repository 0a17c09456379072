/*
 * Acts as a single static hub for the app. It holds shared mutable state such as folder paths,
 * loaded data objects, the current selection, UI references and drawing constants, and it builds
 * service URLs from host fields on every read. It also provides 2D geometry helpers, rounding and
 * angle normalisation, code mapping and Wavefront OBJ text export. Scene objects are tracked by
 * two dictionaries that share CCBase values: ObjectScript maps a GameObject to its CCBase and
 * ReleationMap maps an integer ID to one, so an ID and a GameObject are translated by finding the
 * same CCBase in the other map. DrawTree holds BoTree<int> nodes keyed by those IDs, and its
 * traversal helpers filter or search against ReleationMap and DrawTree.Nodes.
 */
using Assets.Scripts;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Dest.Math;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Comm
{
/// <summary>
/// The class is static and non-generic because C# only allows extension methods such as
/// GetDescriptionByName in such a class.
/// </summary>
public static class VirtualCCHelper
{   
	
    /// <summary>
    /// GetCurrentTouch reads this selection, and a null value makes that method return null.
    /// </summary>
    public static GameObject CurrentGameObject;
    public static string RootFolderPath;
    public static string JsonFolderPath;
    public static string JsonFileName;
    public static string OrderFolderPath;
    public static string ConfigFolderPath;
    /// <summary>
    /// Null until it is assigned elsewhere; GetProductInfo dereferences it without a check.
    /// </summary>
    public static ProductInfoData ProductInfoData = null;
    public static GALSARENProductCategoryInfoData ProductCategoryInfoData = null;
    public static GALSARENProjectCategoryInfoData ProjectCategoryInfoData = null;
    public static UserDB UserDB = null;
    public static GALSARENOrderDB OrderDB = null;
    public static GALSARENMainOrderDB MainOrderDB = null;
    public static GALSARENMapDB MapDB = null;
    public static GALSARENSettingDB SettingDB = null;

    /// <summary>
    /// Lookups by GameObject start here. GetIDByCCGameObject and GetCCGameObjectByID match CCBase
    /// values between this map and ReleationMap by reference with a linear scan, so if one CCBase
    /// is stored under several keys, whichever entry enumerates first wins.
    /// </summary>
    public static Dictionary<GameObject, CCBase> ObjectScript = new Dictionary<GameObject, CCBase>();
    /// <summary>
    /// TraverseID keeps only tree IDs that are keys here, so an ID missing from this map is dropped
    /// from GetAllReleationID results.
    /// </summary>
    public static Dictionary<int, CCBase> ReleationMap = new Dictionary<int, CCBase>();
    /// <summary>
    /// Its Nodes list is the flat set searched by GetBoTree and TraverseContionID; each node
    /// carries its ID in Data and its children in ReleationData.
    /// </summary>
    public static BoTree<int> DrawTree = new BoTree<int>();
    public static string HouseTmpPath { get; set; }
    public static string HouseStreamAssetPath { get; set; }
    public static string HouseTmpDownloadPath { get; set; }
    public static string HouseAddressDir { get; set; }
    public static string HouseReportPicPath { get; set; }
    public static string HouseCachePath { get; set; }
    public static string HouseMatMinPath { get; set; }
    public static string HouseRealPhotoPath { get; set; }
    public static string HouseAddressFilePath { get; set; }
    public static string HouseLogoPath { get; set; }
    public static string HouseCustomTexturePath { get; set; }
    public static string HouseCustomTextureMinPath { get; set; }
    public static string HouseExportObjPath { get; set; }
    public static string HouseVtextPath { get; set; }
    public static string HouseMatPath { get; set; }
    public static string HouseAdPicPath { get; set; }
    public static string deviceName;
    public static bool isIphoneX = false;
    public static GALSARENProjectCategoryInfo currentProjectCategory;
    public static GALSARENProductCategoryInfo currentProductCategory;
    public static JsonERPColor CurrentERPColorData = null;
    public static string LoadMapName;
    public static string UserName;
    public static string Handler;
    /// <summary>
    /// DateTime.Now is evaluated once, when the class is first initialised, so this value is not a
    /// live clock.
    /// </summary>
    public static DateTime currentTime = DateTime.Now;
    public static List<AppInfoKeyValue> appInfo;
    public static CustomerOrderData CustomerOrderData = null;
    public static GameObject MainGUI;
    public static GameObject ConfirmGUI;
    public static GameObject SignatureGUI;
    public static Material ProfileMat;
    public static Material TwoDMat;
    public static Material ThreeDMat;
    public static GameObject CurrentJoinBarCorner;
    public static EventSystem eventSystem;
    public static GraphicRaycaster graphicRaycaster;
    public static GameObject RootGroup;
    public static bool IsSunHouse = false;
    public static string ExportName;
    public static string ExportPath;
    public static string ExportCCCmdPath;
    
    /// <summary>
    /// The URL is rebuilt on every read, so a change to UCenterApiWeb affects later reads
    /// immediately.
    /// </summary>
    public static string GetAccessToken {
        get {
            return VirtualCCHelper.UCenterApiWeb + "/api/oauth/accessToken";
        }
    }
    public static string GetDomainID {
        get {
            // The {0} placeholder is left for the caller's string.Format.
            return VirtualCCHelper.UCenterApiWeb + "/api/user/domain?access_token={0}";
        }
    }
    public static string GetColor {
        get {
            // The three placeholders are filled positionally by string.Format, in the order the
            // query names them.
            return VirtualCCHelper.ErpApiWeb + "/api/sunroom/colorcard?access_token={0}&app_id={1}&domain_id={2}";
        }
    }
    public static string LoginToCC
    {
        get
        {
            // Uses plain http, ServerIP, the fixed port 8089 and ServerName as the first path
            // segment. Both fields default to empty, so they must be set before any of these
            // properties are read. The other server URLs below use the same pattern.
            string url = "http://" + VirtualCCHelper.ServerIP + ":8089/" + VirtualCCHelper.ServerName + "/api/Users/AuthenticateUserForMobileCC?name={0}&password={1}&cmcode={2}";
            return url;
        }
    }
    public static string GetProductURL {
        get {
            string url = "http://" + VirtualCCHelper.ServerIP + ":8089/" + VirtualCCHelper.ServerName + "/api/product/byagent/{0}";
            return url;
        }
    }
    public static string JsonServerURL
    {
        get
        {
            string url = "http://" + VirtualCCHelper.ServerIP + ":8089/" + VirtualCCHelper.ServerName + "/api/OrderFromForKS/PostPendingOrderbyKS";           
            return url;
        }
    }
    public static string GetOrderGroupImageURL
    {
        get
        {
            string url = "http://" + VirtualCCHelper.ServerIP + ":8089/" + VirtualCCHelper.ServerName + "/api/OrderFromForKS/GetOrderGroupImage?ids={0}";
            return url;
        }
    }
    public static string GetAgentPriceURL
    {
        get
        {
            // Takes two positional placeholders, {0} and {1}, inside the path rather than in the
            // query.
            string url = "http://" + VirtualCCHelper.ServerIP + ":8089/" + VirtualCCHelper.ServerName + "/api/consumer/script/{0}/money/by/{1}";
            return url;
        }
    }
    public static string GetOrderStatusURL
    {
        get
        {
            string url = "http://" + VirtualCCHelper.ServerIP + ":8089/" + VirtualCCHelper.ServerName + "/api/OrderFromForKS/GetOrderStatus?ids={0}";
            return url;
        }
    }
    /// <summary>
    /// Tests only x and y, with strict inequalities. p1 must be the minimum corner and p2 the
    /// maximum; a point on an edge returns false and z is ignored. Example: p1 (0,0), p2 (2,2)
    /// gives true for (1,1) and false for (2,1).
    /// </summary>
    public static bool CheckPtIn(Vector3 p1, Vector3 p2, Vector3 touchpt)
    {
        if (touchpt.x > p1.x && touchpt.x < p2.x
            && touchpt.y > p1.y && touchpt.y < p2.y)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 角度转弧度
    /// </summary>
    /// <returns></returns>
    public static float ConvertDegreesToRadians(double degrees)
    {
        // Example: 180 degrees times π/180 gives about 3.14159, which is then narrowed to float.
        float radians = (float)(degrees * (Math.PI / 180));
        return radians;
    }
    /// <summary>
    /// 弧度转角度
    /// </summary>
    /// <returns></returns>
    public static float ConvertRadiansToDegrees(double Radians)
    {
        // Example: π/2 radians divided by π/180 gives 90.
        float AngleReturn = (float)((Radians) / (Math.PI / 180));
        return AngleReturn;
    }
    public static void UpdateTextSize(TextMesh _textMesh, InfoLabelType _infoLabelType)
    {
        // Any label type not listed below keeps this default of 1, the same as Level3.
        float characterSize = 1f;
        switch (_infoLabelType)
        {
            case InfoLabelType.Level1:
                characterSize = 0.5f;
                break;
            case InfoLabelType.Level2:
                characterSize = 0.75f;
                break;
            case InfoLabelType.Level3:
                characterSize = 1f;
                break;
            case InfoLabelType.Level4:
                characterSize = 1.25f;
                break;
            case InfoLabelType.Level5:
                characterSize = 1.5f;
                break;
        }
        _textMesh.characterSize = characterSize;
    }
    public static void SetLeafRotation(GameObject target, LeafOpenWay leafOpenWay, int angle)
    {
        // Replaces localRotation instead of adding to it, so calling again with angle 0 closes the
        // leaf. Open ways not listed below reset it to identity.
        Quaternion rotation = Quaternion.identity;
        switch (leafOpenWay)
        {
            case LeafOpenWay.InwardLeft:
            case LeafOpenWay.InwardLeftDown:
            case LeafOpenWay.OutwardRight:
            case LeafOpenWay.OutwardRightUp:
                // Inward-left and outward-right leaves turn by +angle degrees about Y; the
                // mirrored group below turns by -angle.
                rotation = Quaternion.Euler(0f, angle, 0f);
                break;
            case LeafOpenWay.OutwardLeft:
            case LeafOpenWay.OutwardLeftUp:
            case LeafOpenWay.InwardRight:
            case LeafOpenWay.InwardRightDown:
                rotation = Quaternion.Euler(0f, -angle, 0f);
                break;
            case LeafOpenWay.InwardDown:
            case LeafOpenWay.OutwardUp:
                // Top- or bottom-hinged cases tilt about X instead of Y.
                rotation = Quaternion.Euler(-angle, 0f, 0f);
                break;
        }
        target.transform.localRotation = rotation;
    }
    public static double CulAngle(Vector2 o, Vector2 s, Vector2 e)
    {
        // Returns the angle at vertex o between rays o→s and o→e, in degrees. It takes the dot
        // product and divides by the product of the two lengths. Example: o (0,0), s (1,0), e
        // (0,1) give a dot product of 0, so the cosine is 0 and Acos gives π/2, which becomes 90.
        double cosfi = 0, fi = 0, norm = 0;
        double dsx = s.x - o.x;
        double dsy = s.y - o.y;
        double dex = e.x - o.x;
        double dey = e.y - o.y;

        cosfi = dsx * dex + dsy * dey;
        norm = (dsx * dsx + dsy * dsy) * (dex * dex + dey * dey);
        // If s or e equals o the norm is 0, cosfi becomes NaN, every comparison below fails, and
        // the result is NaN.
        cosfi /= Math.Sqrt(norm);

        // Clamps rounding drift just past ±1, which would otherwise make Math.Acos return NaN.
        if (cosfi >= 1.0) return 0;
        if (cosfi <= -1.0) return 180;
        fi = Math.Acos(cosfi);
        if (180 * fi / Math.PI < 180)
            return 180 * fi / Math.PI;
        else
            return 360 - 180 * fi / Math.PI;
    }
    public static float AngleBetween(Vector2 vector1, Vector2 vector2)
    {
        // sin is the 2D cross product and cos the dot product, so Atan2 gives the signed angle
        // from vector1 to vector2 in (-180, 180], positive counter-clockwise. Example: (1,0) to
        // (0,1) gives 90 and the reverse gives -90. A zero vector gives 0.
        double sin = vector1.x * vector2.y - vector2.x * vector1.y;
        double cos = vector1.x * vector2.x + vector1.y * vector2.y;

        return (float)(Math.Atan2(sin, cos) * (180 / Math.PI));
    }

    /// <summary>
    ///计算交点 
    /// </summary>
    /// <param name="lineFirstStar">线段1起点</param>
    /// <param name="lineFirstEnd">线段1终点</param>
    /// <param name="lineSecondStar">线段2起点</param>
    /// <param name="lineSecondEnd">线段2终点</param>
    /// <returns></returns>
    public static Vector2 GetIntersection(Vector2 lineFirstStar, Vector2 lineFirstEnd, Vector2 lineSecondStar, Vector2 lineSecondEnd)
    {
        float lineFirstKRate = 0;
        float lineSecondKRate = 0;
        // Bit 1 marks the first line as non-vertical and bit 2 the second. Both inputs are treated
        // as infinite lines, not segments, and every no-answer case returns (0,0), which callers
        // cannot tell apart from a real crossing at the origin.
        int lineSlopeRateStatus = 0;


        //如果第一条线段的X座标不相等，计算第一条线的斜率
        if (lineFirstStar.x != lineFirstEnd.x)
        {
            lineFirstKRate = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);
            lineSlopeRateStatus = lineSlopeRateStatus | 1;
        }
        //如果第二条线段的X座标不相等，计算第二条线的斜率
        if (lineSecondStar.x != lineSecondEnd.x)
        {

            lineSecondKRate = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);
            lineSlopeRateStatus = lineSlopeRateStatus | 2;
        }


        switch (lineSlopeRateStatus)
        {
            case 0:
                if (lineFirstStar.x == lineSecondStar.x)//如果两线的起点X座标相等则说明两线在同一条垂直线上
                    return new Vector2(0, 0);//暂且返回一个0.0座标，使用时需要注意，需要先判断两线在不在同一水平线上
                return new Vector2(0, 0);//通常不会发生这种情况。
            case 1:
                // Only the first line has a slope here, so the crossing lies on the vertical
                // second line at its x. Example: first line (0,0)-(2,2) with k=1 and second at x=1
                // gives y=(0-1)·(-1)+0=1, so the result is (1,1).
                float ChaRow_One = lineSecondStar.x;//取第二条线的起点的X座标做为出发点
                float StarCol_One = (lineFirstStar.x - ChaRow_One) * (-lineFirstKRate) + lineFirstStar.y;//计算一下这一点属于第一条线的那一个Col Y座标
                return new Vector2(ChaRow_One, StarCol_One);
            case 2:
                float ChaRow_two = lineFirstStar.x;//取第一条线的起点的X座标做为出发点
                float StarCol_two = (lineSecondStar.x - ChaRow_two) * (-lineSecondKRate) + lineSecondStar.y;//计算一下这一点属于第二条线的那一个Col Y座标
                return new Vector2(ChaRow_two, StarCol_two);
            case 3:
                // Equal slopes mean parallel or coincident lines.
                if (lineFirstKRate == lineSecondKRate)
                    return new Vector2(0, 0);
                // Solves k1(x−x1)+y1 = k2(x−x2)+y2 for x. Example: k1=1 through (0,0) and k2=-1
                // through (0,2) give x=(0−0−0+2)/2=1 and y=1.
                float resultEndRow = (lineFirstKRate * lineFirstStar.x - lineSecondKRate * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y) / (lineFirstKRate - lineSecondKRate);
                float resultEndCol = lineFirstKRate * resultEndRow - lineFirstKRate * lineFirstStar.x + lineFirstStar.y;
                return new Vector2(resultEndRow, resultEndCol);
            default:
                return new Vector2(0, 0);
        }
    }
    public static Vector2 GetArcCenterPt(Vector2 leftPt, Vector2 topPt, Vector2 rightPt)
    {
        //线段1
        Vector2 lineStartPt = (leftPt + topPt) * 0.5f;
        // Each chord's midpoint is moved one unit against its line's Normal to get a second point,
        // and the two lines built this way are intersected by GetIntersection. The method
        // therefore inherits its (0,0) result when those lines are parallel or both vertical.
        Line line1 = new Line(leftPt, topPt);
        UnitPoint norPt1 = new UnitPoint(lineStartPt);
        UnitPoint tmpUp1 = norPt1.Move(-line1.Normal * (1d));
        Vector2 lineEndPt = tmpUp1.ToVector2();
        //线段2
        Vector2 lineStartPt2 = (rightPt + topPt) * 0.5f;
        Line line2 = new Line(rightPt, topPt);
        UnitPoint norPt2 = new UnitPoint(lineStartPt2);
        UnitPoint tmpUp2 = norPt2.Move(-line2.Normal * (1d));
        Vector2 lineEndPt2 = tmpUp2.ToVector2();

        //求线段1、2交点pt
        Vector2 pt = GetIntersection(lineStartPt, lineEndPt, lineStartPt2, lineEndPt2);
        return pt;
    }
    /// <summary>
    /// Intersects the segment ptStart→ptEnd with a circle whose squared radius is Radius2.
    /// </summary>
    public static bool LineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, double Radius2, ref Vector2 ptInter1, ref Vector2 ptInter2)
    {
        ptInter1.x = ptInter2.x = 65536;
        ptInter2.x = ptInter2.x = 65536;

        // dir is the unit direction of the segment. A zero-length segment makes dist 0, and the
        // division then yields non-finite components.
        float dist = (float)Math.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));
        Vector2 dir = Vector2.zero;
        dir.x = (ptEnd.x - ptStart.x) / dist;
        dir.y = (ptEnd.y - ptStart.y) / dist;
        Vector2 cSP = Vector2.zero;
        cSP.x = ptCenter.x - ptStart.x;
        cSP.y = ptCenter.y - ptStart.y;
        // compoDist is the distance along dir to the point of the line closest to the centre. The
        // value Radius2 − |cSP|² + compoDist² equals r² − d², where d is the distance from the
        // centre to the line; a negative value means the line misses the circle.
        float compoDist = cSP.x * dir.x + cSP.y * dir.y;

        float tmp = compoDist * compoDist;
        float vSP = cSP.x * cSP.x + cSP.y * cSP.y;
        if (Radius2 - vSP + tmp < 0) return false;

        float realTmp = (float)Math.Sqrt(Radius2 - vSP + tmp);
        // t1 and t2 are the entry and exit distances along dir. Example: start (0,0), end (4,0),
        // centre (2,0) and Radius2 1 give compoDist 2 and root 1, so t1=1 gives (1,0) and t2=3
        // gives (3,0).
        float t1 = compoDist - realTmp;   //请注意：求根公式里是减号

        // A point is written only when its distance falls within [0, dist], allowing a tolerance
        // of float.Epsilon. The method still returns true when the infinite line meets the circle
        // but neither point lies on the segment.
        if (t1 > 0d - float.Epsilon && t1 - dist < float.Epsilon)  //修改有线段连接处有很多点认为共线
        {
            ptInter1.x = ptStart.x + t1 * dir.x;
            ptInter1.y = ptStart.y + t1 * dir.y;
        }

        float t2 = compoDist + realTmp;   //请注意：求根公式里是加号
        if (t2 > 0d - float.Epsilon && t2 - dist < float.Epsilon)  //修改有线段连接处有很多点认为共线
        {
            ptInter2.x = ptStart.x + t2 * dir.x;
            ptInter2.y = ptStart.y + t2 * dir.y;
        }
        return true;
    }
    public static bool StraightLineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, double Radius2, ref Vector2 ptInter1, ref Vector2 ptInter2)
    {
        // Unlike LineInterCircle, this version works on the infinite line through both points and
        // takes the square root of Radius2. The output points are left untouched when it returns
        // false.
        var line = Dest.Math.Line2.CreateFromTwoPoints(ptStart, ptEnd);
        Circle2 circle = new Circle2(ptCenter, (float)Math.Sqrt(Radius2));
        bool intersects = Intersection.TestLine2Circle2(ref line, ref circle);
        if (intersects)
        {
            Line2Circle2Intr result;
            var status = Intersection.FindLine2Circle2(ref line, ref circle, out result);
            ptInter1 = result.Point0;
            ptInter2 = result.Point1;
            return true;
        }
        return false;
    }
    public static bool MathStraightLineInterCircle(Vector2 center, Vector2 direction, Vector2 ptCenter, float radius, ref Vector2 ptInter1, ref Vector2 ptInter2)
    {
        // The line is built from a point and a direction instead of two points, and radius is the
        // plain radius, not its square.
        var line = new Dest.Math.Line2(center, direction);
        Circle2 circle = new Circle2(ptCenter, radius);
        bool intersects = Intersection.TestLine2Circle2(ref line, ref circle);
        if (intersects)
        {
            Line2Circle2Intr result;
            var status = Intersection.FindLine2Circle2(ref line, ref circle, out result);
            ptInter1 = result.Point0;
            ptInter2 = result.Point1;
            return true;
        }
        return false;
    }
    //求两直线交线交点
    public static bool segmentsIntr(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 intersectionPt)
    {
        intersectionPt = Vector2.zero;
        // These signed areas are twice the triangle areas. c and d must lie strictly on opposite
        // sides of ab, so touching, collinear and endpoint contacts are rejected by the >= 0 test.
        float area_abc = (a.x - c.x) * (b.y - c.y) - (a.y - c.y) * (b.x - c.x);
        float area_abd = (a.x - d.x) * (b.y - d.y) - (a.y - d.y) * (b.x - d.x);
        if (area_abc * area_abd >= 0)
            return false;
        float area_cda = (c.x - a.x) * (d.y - a.y) - (c.y - a.y) * (d.x - a.x);
        // Derived from the identity cda + abc = abd + cdb, so the fourth area needs no further
        // products.
        float area_cdb = area_cda + area_abc - area_abd;
        if (area_cda * area_cdb >= 0)
        {
            return false;
        }
        //计算交点坐标
        float t = area_cda / (area_abd - area_abc);
        float dx = t * (b.x - a.x);
        float dy = t * (b.y - a.y);
        intersectionPt.x = a.x + dx;
        intersectionPt.y = a.y + dy;
        return true;
    }
    //判断点是否在多边形内
    public static bool IsInPolygon(Vector2 checkPoint, List<Vector2 > polygonPoints)
    {
        // Uses even-odd ray casting toward +x. Each edge runs from the previous vertex p2
        // (starting with the last) to p1 and toggles inside when it crosses the point's height to
        // the right of the point. The half-open y tests count a shared vertex once. An empty list
        // gives false, and points exactly on an edge can go either way.
        bool inside = false;
        int pointCount = polygonPoints.Count;
        Vector2 p1, p2;
        int i = 0;
        int p3 = pointCount - 1;
        for (; i < pointCount; p3 = i++)
        {
            p1 = polygonPoints[i];
            p2 = polygonPoints[p3];
            if (checkPoint.y < p2.y)
            {
                if (p1.y <= checkPoint.y)
                {
                    if ((checkPoint.y - p1.y) * (p2.x - p1.x)
                         > (checkPoint.x - p1.x) * (p2.y - p1.y))
                    {
                        inside = !inside;
                    }
                }
            }
            else if (checkPoint.y < p1.y)
            {
                if ((checkPoint.y - p1.y) * (p2.x - p1.x)
                     < (checkPoint.x - p1.x) * (p2.y - p1.y))
                {
                    inside = !inside;
                }
            }
        }
        return inside;
    }
    public static Vector2 GetLineUpPt(Vector2 _lineStart, Vector2 _lineEnd, Vector2 _oriPt, float _width)
    {
        // Shifts _oriPt by _width along line1.Normal; GetLineDownPt below is the same with the
        // direction negated. Coordinates pass through UnitPoint and are narrowed back to float.
        Line line1 = new Line(_lineStart, _lineEnd);
        UnitPoint pt = new UnitPoint(_oriPt.x, _oriPt.y);
        UnitPoint tmpUp = pt.Move(line1.Normal * (_width));
        Vector2 tmpPt = new Vector2((float)tmpUp.X, (float)tmpUp.Y);
        return tmpPt;
    }
    public static Vector2 GetLineDownPt(Vector2 _lineStart, Vector2 _lineEnd, Vector2 _oriPt, float _width)
    {
        Line line1 = new Line(_lineStart, _lineEnd);
        UnitPoint pt = new UnitPoint(_oriPt.x, _oriPt.y);
        UnitPoint tmpUp = pt.Move(-line1.Normal * (_width));
        Vector2 tmpPt = new Vector2((float)tmpUp.X, (float)tmpUp.Y);
        return tmpPt;
    }
    /// <summary>
    /// 根据选中的物体取得左部会上部外框
    /// </summary>
    /// <returns></returns>
    public static GameObject GetCurrentTouch()
    {
        GameObject currentTouch = CurrentGameObject;
        if (currentTouch == null)
        {
            return null;
        }

        SelfManager selfManager = currentTouch.GetComponent<SelfManager>();
        if (selfManager != null)
        {
            // If the selection is one of the four bar parts, its parent is returned instead. Such
            // an object must have a parent, because a root object's null parent makes the access
            // throw.
            if (selfManager.typeName == BarPosition.Left.ToString() ||
                selfManager.typeName == BarPosition.Right.ToString() ||
                selfManager.typeName == BarPosition.Top.ToString() ||
                selfManager.typeName == BarPosition.Bottom.ToString())
            {
                currentTouch = currentTouch.transform.parent.gameObject;
            }
        }
        return currentTouch;
    }
    public static int GetIDByCCGameObject(GameObject gameObject)
    {
        CCBase CCBase = null;
        // A null gameObject makes Dictionary.TryGetValue throw ArgumentNullException. Otherwise
        // the method returns -1 when the object is unknown or its CCBase is not a value in
        // ReleationMap.
        ObjectScript.TryGetValue(gameObject, out CCBase);
        if (CCBase == null)
        {
            return -1;
        }
        foreach (KeyValuePair<int, CCBase> kvp in ReleationMap)
        {
            if (kvp.Value == CCBase)
            {
                return kvp.Key;
            }
        }
        return -1;
    }
    public static GameObject GetCCGameObjectByID(int _id)
    {
        CCBase CCBase = null;
        // Returns null when the ID is unknown or its CCBase has no entry in ObjectScript.
        ReleationMap.TryGetValue(_id, out CCBase);
        if (CCBase == null)
        {
            return null;
        }
        foreach (KeyValuePair<GameObject, CCBase> kvp in ObjectScript)
        {
            if (kvp.Value == CCBase)
            {
                return kvp.Key;
            }
        }
        return null;
    }
    public static CCBase GetCCBaseByGameObject(GameObject gameObject)
    {
        // This guard is needed because a null key would make TryGetValue throw.
        if (gameObject == null)
        {
            return null;
        }

        CCBase CCBase = null;
        ObjectScript.TryGetValue(gameObject, out CCBase);
        return CCBase;
    }
    public static CCBase GetCCBaseByID(int _id)
    {
        CCBase CCBase = null;
        ReleationMap.TryGetValue(_id, out CCBase);
        return CCBase;
    }

    public static void DoCreatPloygonMesh(Vector3[] s_Vertives)
    {
        // Creates a standalone object named tPolygon at the scene root. It is not returned to the
        // caller and no material is assigned here.
        GameObject go = new GameObject("tPolygon");
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        Mesh mesh = new Mesh();
        Vector3[] vertices = s_Vertives;
        List<int> triangles = new List<int>();
        // For n vertices this emits n−1 triangles, each joining vertices i and i+1 with the
        // mirrored vertex n−1−i.
        for (int i = 0; i < vertices.Length - 1; i++)
        {
            triangles.Add(i);
            triangles.Add(i + 1);
            triangles.Add(vertices.Length - i - 1);
        }
        mesh.vertices = vertices;
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        go.GetComponent<MeshFilter>().mesh = mesh;
    }
    public static List<int> GetAllReleationID(BoTree<int> boTree, bool descending = true)
    {

        List<int> boTreeList = new List<int>();
        // Only the DrawTree node with the same ID is walked, not the passed instance. If DrawTree
        // has no such node the result is empty, and a null boTree throws.
        BoTree<int> realTree = GetBoTree(boTree.Data);
        TraverseID(realTree, boTreeList);
        if (descending)
        {
            boTreeList = boTreeList.OrderByDescending(x => x).ToList();
        }
        else
        {
            boTreeList = boTreeList.OrderBy(x => x).ToList();
        }
        return boTreeList;
    }
    static void TraverseID(BoTree<int> _boTree, List<int> _boTreeList)
    {
        // Children are visited before their parent. An ID is added only if it has not been
        // collected yet and is a key of ReleationMap, so shared subtrees contribute once.
        if (_boTree == null)
        {
            return;
        }
        _boTree.ReleationData.ForEach(x =>
        {
            TraverseID(x, _boTreeList);
        });

        if (!_boTreeList.Contains(_boTree.Data))
        {
            List<int> idList = ReleationMap.Select(item => item.Key).ToList();
            if (idList.Contains(_boTree.Data))
            {
                _boTreeList.Add(_boTree.Data);
            }
        }

    }
    public static List<int> GetContionReleationID(BoTree<int> boTree, bool descending = true)
    {
        // Returns null rather than an empty list when no tree is given.
        if (boTree == null)
        {
            return null;
        }

        List<int> boTreeList = new List<int>();
        BoTree<int> realTree = GetBoTree(boTree.Data);
        // Collects every DrawTree node that has boTree's ID somewhere below it. Unlike
        // GetAllReleationID, these IDs are not filtered by ReleationMap.
        TraverseContionID(boTree, boTreeList);
        if (descending)
        {
            boTreeList = boTreeList.OrderByDescending(x => x).ToList();
        }
        else
        {
            boTreeList = boTreeList.OrderBy(x => x).ToList();
        }
        return boTreeList;
    }
    static void TraverseContionID(BoTree<int> _boTree, List<int> _boTreeList)
    {
        if (_boTree == null)
        {
            return;
        }
        // Example: with Nodes 1→2→3 listed flat and a query for 3, nodes 1 and 2 match and 3 does
        // not, because only descendants are checked. The result after sorting is [2,1].
        List<BoTree<int>> boTreeList = DrawTree.Nodes.OrderByDescending(x => x.Data).ToList();
        boTreeList.ForEach(x =>
        {
            bool contion = false;
            IsContionsKey(_boTree, x, ref contion);
            if (contion && !_boTreeList.Contains(x.Data))
            {
                _boTreeList.Add(x.Data);
            }
        });
    }
    static void IsContionsKey(BoTree<int> _boTree, BoTree<int> _currentBoTree, ref bool _bContions)
    {
        // Searches every descendant depth-first and only ever sets the flag to true, so callers
        // must pass false. The child links must form no cycle, or the recursion never ends.
        if (_currentBoTree == null)
        {
            return;
        }
        for (int i = 0; i < _currentBoTree.ReleationData.Count; i++)
        {
            IsContionsKey(_boTree, _currentBoTree.ReleationData[i], ref _bContions);
            if (_currentBoTree.ReleationData[i].Data == _boTree.Data)
            {
                _bContions = true;
            }
        }
    }
    public static BoTree<int> GetBoTree(int _id)
    {
        BoTree<int> boTree = null;
        // ForEach does not stop at a match, so if IDs repeat the last matching node is returned;
        // the result is null when none matches.
        DrawTree.Nodes.ForEach(x =>
        {
            if (x.Data == _id)
            {
                boTree = x;
            }
        });
        return boTree;
    }
    public static ProductInfoKS GetProductInfo(int _productID)
    {
        // The first product with a matching Id is copied by a JsonUtility round trip, so callers
        // can edit the copy without touching ProductInfoData. Only fields JsonUtility serialises
        // are carried over.
        ProductInfoKS productInfoKS = ProductInfoData.ProductInfoList.Where(item => item.Id == _productID).ToList().FirstOrDefault();
        string groupInfo = JsonUtility.ToJson(productInfoKS);
        ProductInfoKS productInfoKSNew = JsonUtility.FromJson<ProductInfoKS>(groupInfo);

        return productInfoKSNew;
    }
    public static Texture2D CopyTexture2d(Texture2D source, int targetWidth, int targetHeight)
    {
        // Resamples with bilinear filtering into a new texture with the same format and no
        // mipmaps. The source must be CPU-readable for GetPixelBilinear.
        Texture2D target = new Texture2D(targetWidth, targetHeight, source.format, false);
        float incX = (1.0f / targetWidth);
        float incY = (1.0f / targetHeight);
        for (int i = 0; i < target.height; i++)
        {
            for (int j = 0; j < target.width; j++)
            {
                // Samples sit at j/width and i/height, the lower-left corner of each target pixel.
                // Example: a 2×2 target samples u and v at 0 and 0.5.
                Color newColor = source.GetPixelBilinear((float)j / (float)target.width, (float)i / (float)target.height);
                target.SetPixel(j, i, newColor);
            }
        }
        target.Apply();
        return target;
    }
    public static string MeshToString(MeshFilter mf, Vector3 scale)
    {
        Mesh m = mf.mesh;
        Material[] mats = mf.GetComponent<Renderer>().sharedMaterials;
        Vector2 _offsetVec = mf.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        Vector2 _scaleTest = mf.GetComponent<Renderer>().material.GetTextureScale("_MainTex");
        StringBuilder sb = new StringBuilder();
        // Builds Wavefront OBJ text: a material library line, a group named after the object,
        // vertices scaled per axis, one vt per UV, then faces per submesh.
        sb.Append("mtllib design.mtl").Append("\n");
        sb.Append("g ").Append(mf.name).Append("\n");
        foreach (Vector3 v in m.vertices)
        {
            sb.Append(string.Format("v {0} {1} {2}\n", v.x * scale.x, v.y * scale.y, v.z * scale.z));
        }
        sb.Append("\n");
        // Collects every vertex index used by submesh 1. Those vertices later keep their raw UVs,
        // while all other vertices get the main texture's scale and offset applied.
        Dictionary<int, int> materialTriangleCheckDic = new Dictionary<int, int>();
        if (m.subMeshCount > 1)
        {
            int[] triangles = m.GetTriangles(1);
            for (int i = 0; i < triangles.Length; i = i + 3)
            {
                if (!materialTriangleCheckDic.ContainsKey(triangles[i]))
                {
                    materialTriangleCheckDic.Add(triangles[i], 1);
                }
                if (!materialTriangleCheckDic.ContainsKey(triangles[i + 1]))
                {
                    materialTriangleCheckDic.Add(triangles[i + 1], 1);
                }
                if (!materialTriangleCheckDic.ContainsKey(triangles[i + 2]))
                {
                    materialTriangleCheckDic.Add(triangles[i + 2], 1);
                }
            }
        }
        for (int i = 0; i < m.uv.Length; i++)
        {
            // Example: uv (0.5,0.5) with scale (2,2) and offset (0.1,0) becomes (1.1,1.0).
            Vector2 uv = Vector2.Scale(m.uv[i], _scaleTest) + _offsetVec;
            if (materialTriangleCheckDic.ContainsKey(i))
            {
                // One vt is written per vertex in order, so the vt index equals the vertex index,
                // which the i/i pairs in the f lines rely on.
                sb.Append(string.Format("vt {0} {1}\n", m.uv[i].x, m.uv[i].y));
            }
            else
            {
                sb.Append(string.Format("vt {0} {1}\n", uv.x, uv.y));
            }
        }
        for (int material = 0; material < m.subMeshCount; material++)
        {
            sb.Append("\n");

            // Only submeshes 0 and 1 get material names. Any later submesh stays under the last
            // usemtl, since OBJ keeps that setting for following faces.
            if (material == 0)
            {
                sb.Append("usemtl ").Append("Material_design").Append("\n");
            }
            if (material == 1)
            {
                sb.Append("usemtl ").Append("Material_logo").Append("\n");
            }


            int[] triangles = m.GetTriangles(material);
            for (int i = 0; i < triangles.Length; i += 3)
            {
                // Indices are shifted by 1 because OBJ is 1-based, and the last two are swapped,
                // which reverses winding. Example: triangle (0,1,2) is written as f 1/1 3/3 2/2.
                sb.Append(string.Format("f {0}/{0} {1}/{1} {2}/{2}\n",
                    triangles[i] + 1, triangles[i + 2] + 1, triangles[i + 1] + 1));
            }
        }
        return sb.ToString();
    }
    #region PARAS

    public static ShowMode GALSARENShowMode = ShowMode.None;
    /// <summary>
    /// Empty until configured; every server URL property above reads these on each access.
    /// </summary>
    public static string ServerIP = string.Empty;
    public static string ServerName = string.Empty;
    public static bool SendEnable = true;
    public static string WebFX = "http://www.vendor.example/mobilecc.html";
    public static string WebZC = "http://vip.account.example/web/sp/register-cc/dist/#/register?type=2";
    public static string UCenterApiWeb = "https://ucenter.account.example";//正式-sun单点登录地址
    public static string ErpApiWeb = "http://sunr.vendor.example";//正式-sun服务器地址
    public static string AccessToken_ID = "YOUR_ACCESS_TOKEN_ID";
    public static string AccessToken_Secret = "YOUR_ACCESS_TOKEN_SECRET";
    public static string Access_token = string.Empty;
    public static string AppID = "YOUR_APP_ID";
    public static string DomainID = string.Empty;
    public static bool LoadProductFlag = false;
    public static bool AutoAdsorptive = true; //吸附
    //BLE -> CC
    public static ParaConfigStruct ParaConfig = new ParaConfigStruct();
    public static List<int> filterIds = new List<int>();
    public static string filterStr = string.Empty;
    public static string TargetScheme = "cc://";
    #endregion
    #region ConstValue
    public static int type = 1;//场景设置(1:表示默认套餐价格模式，2表自定义套餐，3合并单)
    public static bool MainItemSelectMode = false;

    // CC <- GALSAREN
    public static string LocalProduceFileName = "ProduceJson";
    public static string LocalUserFileName = "UserJson";
    public static string LocalOrderInfoFileName = "OrderInfoJson";
    public static string LocalMainOrderInfoFileName = "MainOrderInfoJson";
    public static string LocalMapFileName = "MapJson";
    public static string LocalProductCategoryFileName = "CategoryJson";
    public static string LocalProjectCategoryFileName = "ProjectCategoryJson";
    public static string LocalSettingFileName = "SettingJson";
    public static string LocalERPColorFileName = "ColorJson";

    public static int AgencyId = -1;
    public static bool SaveToLocalDB = true;

    #endregion
    public static int orderID = 1;
        
    public static float LinerWidth = 0.01f;//线的宽度
    /// <summary>
    /// Computed once when the class is initialised, so a later change to LinerWidth does not update
    /// it.
    /// </summary>
    public static float HalfLinerWidth = 0.5f * LinerWidth;
    // 框宽度
    public static float _frameWidthM = 0.041f;
    public static float _mullionWidthM = 0.054f;
    //窗扇宽度
    public static float _leafWidthM = 0.054f;
    //压条宽度
    public static float LinePressingWidthM = 0.02f;
    /// <summary>
    /// Each M field equals its MM partner divided by 1000, as with 20 and 0.02. They are separate
    /// fields, so changing one does not change the other.
    /// </summary>
    public static float LinePressingWidthMM = 20f;
    //锁点宽度
    public static float LockHalfWidthM = 0.018f;
    public static float LockHalfWidthMM = 18f;
    public static float LockHalfLengthM = 0.08f;
    public static float LockhalfLengthMM = 80f;
    public static int ChoiceProduceID = 0;
    //合合页宽度
    public static float HingeHalfWidthM = 0.01f;
    public static float HingeHalfWidthMM = 10f;
    public static float HingeHalfLengthM = 0.04f;
    public static float HingehalfLengthMM = 40f;
    //合拼条宽度
    public static float JoinBarWidthM = 0.055f;
    public static float JoinBarWidthMM = 55f;
    //墙角宽度
    public static float AroundCornerHeadWidthM = 0.1f;
    public static float AroundCornerHeadWidthMM = 100f;
    //墙角边宽度
    public static float AroundCornerSideWidthM = 0.1f;
    public static float AroundCornerSideWidthMM = 100f;

    //InfoLabel值
    public static float InfoLabelBase = 0.1f;
    public static float InfoLabelWidth = 0.05f;
    public static float InfoLabelTextWidth = 0.3f;
    public static float InfoLabelLineWidth = 0.01f;



    public static int PixelThreshold = 2;
    public static CommandType CmdType = CommandType.None;
    public static float ULength = 0.6f;
    public static float VLength = 0.6f;
    //数字精度
    public static string MMAccuracy = "0.##";
    public static string MAccuracy = "#0.00000";

    public static Dictionary<int, UnityEngine.Texture> TextureDicDB = new Dictionary<int, Texture>();
    #region viewEOS
    public static string ExportPort = "9527";
    #endregion
    #region viewSunHouse
    public static float SunHouseSquareTubeWidthM = 0.12f;
    public static float SunHouseSquareTubeWidthMM = 120f;


    
    #endregion
    
    public static string ExportMode = "fbx";

    #region ancillaryStraight value
    public static float AncillaryThreshold = 30f;//可吸附空间大小30cm
    #endregion ancillaryStraight value end
    public static bool DragMode = true;//拖动模式
    #region PreviewGUI
    public static GameObject VAncillaryLine;
    public static GameObject HAncillaryLine;
    #endregion PreviewGUI


    #region Undo&Redo
    
    /// <summary>
    /// Untyped lists; nothing here adds to or reads from them.
    /// </summary>
    public static ArrayList undoList = new ArrayList();
    public static ArrayList redoList = new ArrayList();

    public static Dictionary<string, ArrayList> MobileCCData = new Dictionary<string, ArrayList>();

    public static bool IsOffLineUser = false;

    public static bool TBOribitEnable = true;
    public static bool LoadCorner = false;

    //转化为m(精度保留5位)
    public static Vector2 RoundM(Vector2 _value)
    {
        // Rounds through decimal to five places, with halves going away from zero, then narrows
        // back to float, so the result is the nearest float rather than an exact decimal. Example:
        // 1.234565f gives 1.23457.
        decimal xround = System.Math.Round((decimal)_value.x, 5, MidpointRounding.AwayFromZero);
        decimal zround = System.Math.Round((decimal)_value.y, 5, MidpointRounding.AwayFromZero);
        return new Vector2((float)xround, (float)zround);
    }

    //转化为mm(精度保留2位)
    public static Vector2 RoundMM(Vector2 _value)
    {
        // Example: 2.345f becomes decimal 2.345 and rounds to 2.35, where the default banker's
        // rounding would give 2.34.
        decimal xround = System.Math.Round((decimal)_value.x, 2, MidpointRounding.AwayFromZero);
        decimal zround = System.Math.Round((decimal)_value.y, 2, MidpointRounding.AwayFromZero);
        return new Vector2((float)xround, (float)zround);
    }

    /// <summary>
    /// 转化为m(精度保留5位)
    /// </summary>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static Vector3 RoundM(Vector3 _value)
    {
        // Applies the same rule to each of x, y and z.
        decimal xround = System.Math.Round((decimal)_value.x, 5, MidpointRounding.AwayFromZero);
        decimal inheight = System.Math.Round((decimal)_value.y, 5, MidpointRounding.AwayFromZero);
        decimal zround = System.Math.Round((decimal)_value.z, 5, MidpointRounding.AwayFromZero);
        return new Vector3((float)xround, (float)inheight, (float)zround);
    }

    /// <summary>
    /// 转化为mm(精度保留2位)
    /// </summary>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static Vector3 RoundMM(Vector3 _value)
    {
        decimal xround = System.Math.Round((decimal)_value.x, 2, MidpointRounding.AwayFromZero);
        decimal inheight = System.Math.Round((decimal)_value.y, 2, MidpointRounding.AwayFromZero);
        decimal zround = System.Math.Round((decimal)_value.z, 2, MidpointRounding.AwayFromZero);
        return new Vector3((float)xround, (float)inheight, (float)zround);
    }

    /// <summary>
    /// 转化为m(精度保留5位)
    /// </summary>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static float RoundM(float _value)
    {
        decimal xround = System.Math.Round((decimal)_value, 5, MidpointRounding.AwayFromZero);
        return (float)xround;
    }

    /// <summary>
    /// 转化为mm(精度保留2位)
    /// </summary>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static float RoundMM(float _value)
    {
        decimal xround = System.Math.Round((decimal)_value, 2, MidpointRounding.AwayFromZero);
        return (float)xround;
    }

    /// <summary>
    /// 角度修正-刨床
    /// </summary>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static float KshowRoundM(float _value)
    {
        // Performs the same computation as RoundM(float): five decimals, with halves rounded away
        // from zero.
        decimal xround = System.Math.Round((decimal)_value, 5, MidpointRounding.AwayFromZero);
        return (float)xround;
    }
    #endregion

    #region 计算角度
    public static float CalAngle(float _value)
    {
        // Normalises into [0, 360) by repeated steps of 360. Examples: −30 becomes 330, 725
        // becomes 5 and 360 becomes 0. NaN fails both tests and is returned unchanged.
        if (_value < 0)
        {
            do
            {
                _value = _value + 360.0f;
            } while (_value < 0);
        }
        else if (_value >= 360)
        {
            while (_value >= 360)
            {
                _value = _value - 360.0f;
            }
        }

        return _value;
    }
    #endregion

    #region 转换方式
    public static int TransBoolToInt(bool _value)
    {
        return _value ? 1 : 0;
    }
    public static bool TransIntToBool(int _value)
    {
        // Any non-zero value, negative ones included, maps to true. So bool→int→bool returns the
        // original value, but int→bool→int turns 5 into 1.
        if (_value == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    #endregion

    #region GALSAREN -> CC 一次 case
    //(move)->1
    //(hingel)->2
    //(hinger)->3
    //(hingeur)->4
    //(hingedr)->5
    //(hingeul)->6
    //(hingedl)->7
    //(rotatel)->8
    //(rotater)->9
    //(rotatedown)->10
    //(rotateup)->11
    //(rotatecenter)->12
    //(rotatecenterl)->13
    //(rotatecenterr)->14
    public static int GALSARENToCCLeafOpenWay(int value)
    {
        // Inputs 0 to 2 pass through unchanged, and 3 to 13 are remapped as the branches show, for
        // example 6 becomes 3 and 9 becomes 15. Any other value, including 14 and negatives, gives
        // 0, the same as input 0.
        int result = 0;

        // value == 0
        if (value == 0)
        { result = 0; }
        // value == 1
        else if (value == 1)
        { result = 1; }
        // value == 2
        else if (value == 2)
        { result = 2; }
        // value == 3
        else if (value == 3)
        { result = 6; } // 内开 向下
        // value == 4
        else if (value == 4)
        { result = 9; } // 外开 向上
        // value == 5
        else if (value == 5)
        { result = 10; } // 外开 向下
        // value == 6
        else if (value == 6)
        { result = 3; } // 内开 向右
        // value == 7
        else if (value == 7)
        { result = 4; } // 内开 向左
        // value == 8, 平开 向右 GALSAREN Opening way GALSAREN_LEFT_DOWN -> CC OUTWARDRIGHT
        else if (value == 8)
        { result = 7; }
        // value == 9, 平开 向左 GALSAREN Opening way GALSAREN_ROTATE_CENTER_RIGHT -> CC OUTWARDLEFT
        else if (value == 9)
        {
            result = 15; // OUTWARD LEFT
        }
        // value == 10, 平开 向右 GALSAREN Opening way GALSAREN_ROTATE_CENTER_LEFT -> CC OUTWARDLEFT
        else if (value == 10)
        {
            result = 16; // OUTWARD RIGHT
        }
        // value == 11, 平开 向右 GALSAREN Opening way GALSAREN_ROTATE_RIGHT_UP -> CC OUTWARD DOWN
        else if (value == 11)
        {
            result = 17; // OUTWARD RIGHT DOWN
        }
        // value == 12, 平开 向左 GALSAREN Opening way GALSAREN_ROTATE_LEFT_UP -> CC OUTWARD DOWN
        else if (value == 12)
        {
            result = 18; // OUTWARD LEFT DOWN
        }
        // value == 13, 平开 向右 GALSAREN Opening way GALSAREN_ROTATE_RIGHT_DOWN -> CC INWARD DOWN
        else if (value == 13)
        {
            result = 19; // INWARD RIGHT DOWN
        }

        return result;
    }
    #endregion

    #region GALSAREN -> CC 二次 case
    public static string GALSARENToCCSashPathWay(string value)
    {
        // Replaces every hyphen with an underscore, so "a-b-c" becomes "a_b_c". A null value
        // throws.
        return value.Replace('-', '_');
    }
    #endregion

    #region 判断点是不是在线上

    public static bool IsOnUGUI() //点击到界面上的Button!
    {
        // On Android and iPhone only the first touch is tested, and no touch means false. On
        // Windows it checks the EventSystem pointer instead. Every other platform, including
        // macOS, always reports false.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                {
                    if (UnityEngine.Input.touchCount > 0)
                    {

                        if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                        {
                            return true;
                        }
                    }
                    break;
                }
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                {
                    return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
                }
            default:
                {
                    break;
                }
        }

        return false;
    }
    #endregion

    #region LineIntersection

    /// <summary>
    /// 判定一断距离
    /// </summary>
    public static float FloatEpsilon = 0.00001f;

    /// <summary>
    /// 两数之差小于 FloatEpsilon 即视为相等
    /// </summary>
    public static bool FloatEqual(float a, float b)
    {
        // Uses a fixed absolute tolerance with a strict comparison. 1.0 and 1.000009 compare
        // equal, while 1.0 and 1.00002 do not. Near 10000 the gap between adjacent floats is about
        // 0.001, larger than the tolerance, so there the test behaves like exact equality.
        return Math.Abs(a - b) < FloatEpsilon;
    }


    #endregion

    /// <summary>
    /// 获取层值
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    public static float GetZValue(string layerName)
    {
        // The match is exact and case-sensitive; every other name, null included, gives 0.
        if (layerName == "OpenWay")
        {
            return -0.001f;
        }
        else
        {
            return 0.0f;
        }
    }


    #region Mesh
    public static bool FindIndex(int[] index, int findIndex)
    {
        // Linear scan that stops at the first match. An empty array gives false and a null array
        // throws.
        bool Result = false;
        int count = index.Length;
        for (int i = 0; i < count; i++)
        {
            if (index[i] == findIndex)
            {
                Result = true;
                break;
            }
        }
        return Result;
    }
    #endregion

    #region 内联删除/插入代码

    public static string GetDescriptionByName<T>(this T enumItemName)
    {
        // Looks up the enum member as a field by its name. A combined flags value or an undefined
        // number has no single field of that name, so fieldInfo is null and the next line throws.
        // A value without a Description attribute falls back to its name.
        FieldInfo fieldInfo = enumItemName.GetType().GetField(enumItemName.ToString());
        DescriptionAttribute[] EnumAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (EnumAttributes != null && EnumAttributes.Length > 0)
        {
            return EnumAttributes[0].Description;
        }
        return enumItemName.ToString();
    }
    #endregion

}
}
