/*
 * Builds the 3D geometry of a stair placed on a four-cornered plane, and the world-space arrow
 * buttons used to pick the edge the stair starts from. UpdateModel refreshes the materials and
 * then, by the bean's StairType, either sweeps one stepped cross-section along an edge of the
 * plane for a straight stair or builds a spiral of four handrails, treads and posts. The builders
 * share state through fields: the helpers append to lists such as normalPolygon or fill
 * innerDownPoint and its siblings, and later steps read those lists, so the call order inside each
 * builder matters. Every mesh here comes from CsgModelUtil.CreateModel, given a path, a
 * cross-section and a fixed frame. Clicking an arrow removes every arrow and passes that arrow's
 * edge index to CreateStairsParView.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Extensions;
using FairyGUI;
using SunHouse.Bean;
using System.Collections.Generic;
using UnityEngine;

public class StairsView : BaseView, System.IDisposable
{

    /// <summary>
    /// Arrow objects made by ShowStairDirectionView, kept so that the next call or a click can
    /// destroy them all before new ones appear.
    /// </summary>
    private List<GameObject> arrowBtns = new List<GameObject>();
    public GameObject model;

    public StairsBean stairsBean;
    /// <summary>
    /// Step count copied from stairsBean at the start of each builder; the profile and rail helpers
    /// divide by it, so it must be set before they run.
    /// </summary>
    private int stairCount;


    public void Dispose()
    {
        // Destroying this GameObject also removes the treads, rails and posts that the spiral
        // builders parent under its transform.
        Object.DestroyObject(gameObject);
    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }
    public void UpdateModel()
    {
        if (model != null)
        {
            Object.Destroy(model);
        }
        // ChangeMat runs before the builders because they pass stairMat and rollMat into
        // CsgModelUtil.CreateModel. A StairType other than 1 or 2 builds nothing.
        ChangeMat();

        switch (stairsBean.StairType)
        {
            case 1:
                CreateNormalStairs();
                break;
            case 2:
                CreateScrewStairs();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 生成直线楼梯
    /// </summary> 
    private void CreateNormalStairs()
    {
        // isFlip is read by every profile helper below, so it is copied from the bean before any
        // of them runs.
        isFlip = stairsBean.IsFlip;

        // The helpers append to these lists, so they are recreated here; otherwise a rebuild would
        // add its points after the previous build's points.
        normalPath = new List<Vector3>();
        normalPolygon = new List<Vector3>();
        normalCoordinate = new List<Vector3>();

        SunHousePlaneBean plane = stairsBean.PlaneBean;
        float length = stairsBean.ExtentLength;
        stairCount = stairsBean.StairCount;
        int stairDir = stairsBean.StairDir;
        List<SunHouseVertexBean> cors = plane.GetCornelVertex();
        // Horizontal plane: corners 0, 1 and 3 all lie within 0.1 of the same height. The steps
        // then rise by ExtentLength from one edge toward the opposite one. A non-positive length
        // shows a message and builds nothing.
        if (Mathf.Abs(cors[0].Point.y - cors[1].Point.y) < 0.1f && Mathf.Abs(cors[3].Point.y - cors[0].Point.y) < 0.1f)//两个水平，两个垂直
        {
            if (length <= 0)
            {
                App.ShowMsg("请填写需要抬起的高度");
                return;
            }
            // stairDir picks the starting edge. The path runs along edge stairDir, from corner
            // stairDir to the next corner with 3 wrapping to 0, and the profile climbs from that
            // edge's first corner toward the corner before it. For stairDir 0 the path is corner 0
            // to corner 1 and the steps climb toward corner 3. This is the same edge numbering
            // that the arrows in ShowStairDirectionView pass on.
            switch (stairDir)
            {
                case 0:
                    normalPath.Add(cors[0].Point);
                    normalPath.Add(cors[1].Point);
                    CreateStairsUp(cors[3].Point, cors[0].Point, length);
                    break;
                case 1:
                    normalPath.Add(cors[1].Point);
                    normalPath.Add(cors[2].Point);
                    CreateStairsUp(cors[0].Point, cors[1].Point, length);
                    break;
                case 2:
                    normalPath.Add(cors[2].Point);
                    normalPath.Add(cors[3].Point);
                    CreateStairsUp(cors[1].Point, cors[2].Point, length);
                    break;
                case 3:
                    normalPath.Add(cors[3].Point);
                    normalPath.Add(cors[0].Point);
                    CreateStairsUp(cors[2].Point, cors[3].Point, length);
                    break;
                default:
                    break;
            }
        }
        else if ((Mathf.Abs(cors[0].Point.x - cors[1].Point.x) < 0.1f && Mathf.Abs(cors[0].Point.z - cors[1].Point.z) < 0.1f) || (Mathf.Abs(cors[0].Point.x - cors[3].Point.x) < 0.1f && Mathf.Abs(cors[0].Point.z - cors[3].Point.z) < 0.1f))//最左侧或者最右侧,高度为0
        {
            if (length <= 0)
            {
                App.ShowMsg("请填写需要挤出的长度");
                return;
            }
            // Vertical plane: corner 0 shares x and z, within 0.1, with corner 1 or corner 3.
            // CalculateUpOrDown reorders the corners so the list starts with the upper edge. The
            // steps then stick out of the wall along its normal by ExtentLength, descending from
            // cors[1] to cors[2].
            cors = CalculateUpOrDown(cors);
            normalPath.Add(cors[1].Point);
            normalPath.Add(cors[0].Point);
            CreateStairsSide(cors[2].Point, cors[1].Point, length, plane);
        }
        else
        {
            // Sloped plane: each test looks for an edge whose two corners have exactly equal
            // height and sit above the next corner, which marks the raised edge. In the first test
            // corners 3 and 0 form the top, the path runs along the opposite edge from corner 1 to
            // corner 2, and the profile climbs from corner 1 to corner 0. These tests use exact
            // float equality instead of the 0.1 tolerance used above.
            if (cors[0].Point.y == cors[3].Point.y && cors[0].Point.y > cors[1].Point.y)
            {
                normalPath.Add(cors[1].Point);
                normalPath.Add(cors[2].Point);
                CreateStairSlope(cors[1].Point, cors[0].Point);
            }
            if (cors[1].Point.y == cors[0].Point.y && cors[1].Point.y > cors[2].Point.y)
            {
                normalPath.Add(cors[2].Point);
                normalPath.Add(cors[3].Point);
                CreateStairSlope(cors[2].Point, cors[1].Point);
            }
            if (cors[2].Point.y == cors[1].Point.y && cors[2].Point.y > cors[3].Point.y)
            {
                normalPath.Add(cors[3].Point);
                normalPath.Add(cors[0].Point);
                CreateStairSlope(cors[3].Point, cors[2].Point);
            }
            if (cors[3].Point.y == cors[2].Point.y && cors[3].Point.y > cors[0].Point.y)
            {
                normalPath.Add(cors[0].Point);
                normalPath.Add(cors[1].Point);
                CreateStairSlope(cors[0].Point, cors[3].Point);
            }

        }
        // A fixed origin plus unit axes, the same frame passed with every CsgModelUtil.CreateModel
        // call in this class.
        normalCoordinate.Add(Vector3.zero); //起点(x-y平面)
        normalCoordinate.Add(Vector3.right);
        normalCoordinate.Add(Vector3.up);
        normalCoordinate.Add(Vector3.forward);
        GameObject result = CsgModelUtil.CreateModel(normalPath, normalPolygon, normalCoordinate, stairMat, gameObject, false);
    }

    /// <summary>
    /// Returns the four corners rotated so that entries 0 and 1 are the higher edge and entry 2 is
    /// the lower end of the side that starts at entry 1. A corner counts as higher only when it is
    /// more than 0.1 above its neighbour. Example: corners 0 and 3 raised above corners 1 and 2
    /// give {3, 0, 1, 2}. If none of the first three tests match, {2, 3, 0, 1} is returned, which
    /// treats corners 2 and 3 as the high edge.
    /// </summary>
    private List<SunHouseVertexBean> CalculateUpOrDown(List<SunHouseVertexBean> corVertexBean)
    {
        if (corVertexBean[0].Point.y - corVertexBean[1].Point.y > 0.1f && corVertexBean[3].Point.y - corVertexBean[2].Point.y > 0.1f)
        {
            return new List<SunHouseVertexBean>() { corVertexBean[3], corVertexBean[0], corVertexBean[1], corVertexBean[2] };
        }
        else if (corVertexBean[0].Point.y - corVertexBean[3].Point.y > 0.1f && corVertexBean[1].Point.y - corVertexBean[2].Point.y > 0.1f)
        {
            return new List<SunHouseVertexBean>() { corVertexBean[0], corVertexBean[1], corVertexBean[2], corVertexBean[3] };
        }
        else if (corVertexBean[1].Point.y - corVertexBean[0].Point.y > 0.1f && corVertexBean[2].Point.y - corVertexBean[3].Point.y > 0.1f)
        {
            return new List<SunHouseVertexBean>() { corVertexBean[1], corVertexBean[2], corVertexBean[3], corVertexBean[0] };
        }
        else
        {
            return new List<SunHouseVertexBean>() { corVertexBean[2], corVertexBean[3], corVertexBean[0], corVertexBean[1] };
        }

    }

    /// <summary>
    ///生成斜坡 
    /// </summary>
    private void CreateStairSlope(Vector3 downPoint, Vector3 upPoint)
    {
        // Builds a closed step profile that rides 0.05 above the slope line: normal is one step
        // along the slope and stairHeight is one riser. Example with stairCount 2, down (0,0,0)
        // and up (2,1,0): the step is (1,0.5,0) and the riser (0,0.5,0), giving (0,0,0),
        // (0,0.05,0), (0,0.55,0), (1,0.55,0), (1,1.05,0), (2,1.05,0), (2,1,0).
        Vector3 normal = (upPoint - downPoint) / stairCount;
        Vector3 stairHeight = new Vector3(0, upPoint.y - downPoint.y, 0) / stairCount;
        normalPolygon.Add(downPoint);
        for (int i = 0; i < stairCount; i++)
        {
            normalPolygon.Add(downPoint + normal * i + Vector3.up * 0.05f);
            normalPolygon.Add(downPoint + normal * i + stairHeight + Vector3.up * 0.05f);
        }
        normalPolygon.Add(upPoint + Vector3.up * 0.05f);
        normalPolygon.Add(upPoint);
        // Reversing the list flips the profile's winding. The same flag is applied to every
        // profile and rail cross-section in this class.
        if (isFlip)
        {
            normalPolygon.Reverse();
        }
    }

    /// <summary>
    /// 生成侧面楼梯
    /// </summary> 
    private void CreateStairsSide(Vector3 downPoint, Vector3 upPoint, float length, SunHousePlaneBean plane)
    {

        // height is one riser down the wall and normal is one tread out along the plane's unit
        // normal. Example with stairCount 2, length 1, up (0,2,0), down (0,0,0) and normal
        // (0,0,1): the points are (0,2,0), (0,2,0.5), (0,1,0.5), (0,1,1), then (0,0,1) and
        // (0,0,0). That is a staircase stepping down and outward, closed back along the wall.
        Vector3 height = (upPoint - downPoint) / stairCount;
        Vector3 normal = plane.Normal().normalized * length / stairCount;
        for (int i = 0; i < stairCount; i++)
        {
            normalPolygon.Add(upPoint - height * i + normal * i);
            normalPolygon.Add(upPoint - height * i + normal * (i + 1));
        }

        normalPolygon.Add(downPoint + plane.Normal().normalized * length);
        normalPolygon.Add(downPoint);
        if (isFlip)
        {
            normalPolygon.Reverse();
        }
    }

    /// <summary>
    /// 上升的楼梯
    /// </summary> 
    private void CreateStairsUp(Vector3 upPoint, Vector3 downPoint, float length)
    {
        // height is one riser of length/stairCount and normal is one tread toward upPoint. Example
        // with stairCount 3, length 0.6, down (0,0,0) and up (3,0,0): the points are (0,0,0),
        // (0,0.2,0), (1,0.2,0), (1,0.4,0), (2,0.4,0), (2,0.6,0), then (3,0.6,0) and (3,0,0), which
        // closes the block along its base.
        Vector3 height = length * Vector3.up / stairCount;
        Vector3 normal = (upPoint - downPoint) / stairCount;
        for (int i = 0; i < stairCount; i++)
        {
            normalPolygon.Add(downPoint + height * i + normal * i);
            normalPolygon.Add(downPoint + height * (i + 1) + normal * i);
        }
        normalPolygon.Add(upPoint + length * Vector3.up);
        normalPolygon.Add(upPoint);
        if (isFlip)
        {
            normalPolygon.Reverse();
        }
    }

    private bool isFlip;
    /// <summary>
    /// Straight-stair working lists, recreated by CreateNormalStairs: the two-point sweep path, the
    /// step cross-section and the frame.
    /// </summary>
    private List<Vector3> normalPath;
    private List<Vector3> normalPolygon;
    private List<Vector3> normalCoordinate;
    /// <summary>
    /// Spiral axis point, set by CreateScrewStairs; it keeps the last build's value.
    /// </summary>
    public Vector3 centerPoint;
    /// <summary>
    /// rollMat textures the handrails and posts; stairMat textures the spiral treads and the
    /// straight stair.
    /// </summary>
    private Material rollMat;
    private Material stairMat;

    /// <summary>
    /// 切换材质
    /// </summary> 
    public void ChangeMat()
    {
        var stair = stairsBean;
        // With an empty URL, a new instance of the base material is made on every call, with a
        // GUID appended to its name so the instances are distinct. With a URL, the existing
        // instance is kept (or created once) and its mainTexture is replaced only when the
        // LoadTextureByUrl callback supplies the texture. The stair material below follows the
        // same rules.
        if (stair.RollTextureUrl == string.Empty)
        {
            rollMat = Object.Instantiate(Resources.Load<Material>("Material/Liang"));
            rollMat.name = rollMat.name + System.Guid.NewGuid().ToString();
        }
        else
        {
            if (rollMat == null)
            {
                rollMat = Object.Instantiate(Resources.Load<Material>("Material/Liang"));
                rollMat.name = rollMat.name + System.Guid.NewGuid().ToString();
            }
            ResouceUtil.Instance().LoadTextureByUrl(stair.RollTextureUrl, PathManager.MatPath(), (texture) =>
            {
                rollMat.mainTexture = texture;
            });
        }

        if (stair.StairTextureUrl == string.Empty)
        {
            stairMat = Object.Instantiate(Resources.Load<Material>("Material/Liang"));
            stairMat.name = stairMat.name + System.Guid.NewGuid().ToString();
        }
        else
        {
            if (stairMat == null)
            {
                stairMat = Object.Instantiate(Resources.Load<Material>("Material/Liang"));
                stairMat.name = stairMat.name + System.Guid.NewGuid().ToString();
            }
            ResouceUtil.Instance().LoadTextureByUrl(stair.StairTextureUrl, PathManager.MatPath(), (texture) =>
            {
                stairMat.mainTexture = texture;
            });
        }
    }

    /// <summary>
    ///生成螺旋楼梯 
    /// </summary>
    private void CreateScrewStairs()
    {
        // The spiral starts on edge stairDir, from corner stairDir to the next corner with 3
        // wrapping to 0. startPoint and endPoint are the two ends of that edge, and their rotated
        // copies bound the treads.
        isFlip = stairsBean.IsFlip;
        SunHousePlaneBean plane = stairsBean.PlaneBean;
        stairCount = stairsBean.StairCount;
        float stairHeight = stairsBean.StairHeight;
        float center = stairsBean.Center;
        float roolNum = stairsBean.RollNum;
        int stairDir = stairsBean.StairDir;
        int upOrDown = stairsBean.UpOrDown;
        int leftOrRight = stairsBean.LeftOrRight;
        innerDownPoint = new List<Vector3>();
        innerUpPoint = new List<Vector3>();
        outDownPoint = new List<Vector3>();
        outUpPoint = new List<Vector3>();

        List<SunHouseVertexBean> cornelVertex = plane.GetCornelVertex();
        Vector3 startPoint, endPoint;
        if (stairDir == 0 || stairDir == 1 || stairDir == 2)
        {
            startPoint = cornelVertex[stairDir].Point;
            endPoint = cornelVertex[stairDir + 1].Point;
        }
        else
        {
            startPoint = cornelVertex[3].Point;
            endPoint = cornelVertex[0].Point;
        }

        float direction;
        // The axis lies on the edge's line, a distance of center beyond startPoint when
        // leftOrRight is 1 and beyond endPoint otherwise. direction, either -1 or 1, is the
        // rotation sign passed down to CalculateCircle.
        if (leftOrRight == 1)
        {
            direction = -1;
            centerPoint = startPoint - (endPoint - startPoint).normalized * center;
        }
        else
        {
            direction = 1;
            centerPoint = endPoint + (endPoint - startPoint).normalized * center;
        }

        if (upOrDown == 0)
        {
            // With upOrDown 0 the height is negated, so each step descends.
            stairHeight = -stairHeight;
        }
        // The upper rails are the lower curves lifted by 0.9, and CreateLink joins matching points
        // on the two with posts.
        rollHeight = new Vector3(0, 0.9f, 0);
        // Each step turns 360*RollNum/stairCount degrees and rises stairHeight/stairCount.
        // Example: RollNum 1, stairCount 12 and StairHeight 3 give 30 degrees and 0.25 per step.
        // The four rail builders must run first, because they fill the point lists that
        // CreateStair and CreateLink read.
        CreateRollInnerDown(centerPoint, startPoint, 360 * roolNum / stairCount, stairHeight / stairCount, stairCount, direction);
        CreateRollOutDown(centerPoint, endPoint, 360 * roolNum / stairCount, stairHeight / stairCount, stairCount, direction);
        CreateRollInnerUp(centerPoint + rollHeight, startPoint + rollHeight, 360 * roolNum / stairCount, stairHeight / stairCount, stairCount, direction);
        CreateRollOutUp(centerPoint + rollHeight, endPoint + rollHeight, 360 * roolNum / stairCount, stairHeight / stairCount, stairCount, direction);
        CreateStair(innerDownPoint, outDownPoint, innerUpPoint, outUpPoint);
        CreateLink(innerDownPoint, outDownPoint, innerUpPoint, outUpPoint);
    }

    private Vector3 rollHeight;
    /// <summary>
    /// Scratch values overwritten by every rail, tread and post build: the path, cross-section and
    /// frame for the next CsgModelUtil.CreateModel call.
    /// </summary>
    private List<Vector3> rollPath;
    private List<Vector3> rollPolygon;
    private List<Vector3> coordinate;
    //内边起点
    private List<Vector3> innerDownPoint;
    //内边终点
    private List<Vector3> innerUpPoint;
    //外边起点
    private List<Vector3> outDownPoint;
    //外边终点
    private List<Vector3> outUpPoint;
    /// <summary>
    /// Per-post and per-tread path and cross-section lists, replaced on each loop pass.
    /// </summary>
    private List<Vector3> outLinkPath;
    private List<Vector3> innerLinkPath;
    private List<Vector3> innerLinkPolygon;
    private List<Vector3> outLinkPolygon;
    private List<Vector3> stairPath;
    private List<Vector3> stairPolygon;
    /// <summary>
    /// 生成楼梯踏步
    /// </summary> 
    private void CreateStair(List<Vector3> innerDownPoint, List<Vector3> outDownPoint, List<Vector3> innerUpPoint, List<Vector3> outUpPoint)
    {
        //找出栏杆宽度，获取跟楼梯踏步等宽的宽度
        float height = 0;
        // The tread half-width comes from the horizontal gap between the first two samples on each
        // curve: the outer gap or 95% of the inner gap, whichever is larger, times 0.48. Example:
        // an outer gap of 0.5 and an inner gap of 0.2 (0.19 after scaling) give 0.24, so a tread
        // spans 0.48, which is 96% of the outer gap. The rail builders always supply stairCount+1
        // samples, so indexes 0 and 1 exist whenever stairCount is at least 1.
        float outHeight = Vector3.Distance(new Vector3(outDownPoint[0].x, 0, outDownPoint[0].z), new Vector3(outDownPoint[1].x, 0, outDownPoint[1].z));
        float innerHeight = Vector3.Distance(new Vector3(innerDownPoint[0].x, 0, innerDownPoint[0].z), new Vector3(innerDownPoint[1].x, 0, innerDownPoint[1].z)) * 0.95f;
        height = outHeight > innerHeight ? outHeight : innerHeight;
        height = height * 0.48f;
        // One tread per sample point, stairCount+1 in all. Each is swept from inner point i to
        // outer point i and parented under this view.
        for (int i = 0; i < innerDownPoint.Count; i++)
        {
            stairPath = new List<Vector3>() { innerDownPoint[i], outDownPoint[i] };

            // flatNormal comes from the V3RotateAround extension applied to Vector3.up with the
            // vector from the outer point to the inner point, and serves as the axis across the
            // tread. The cross-section is 0.04 thick and 2×height wide, centred on the inner
            // point.
            Vector3 flatNormal = Vector3.up.V3RotateAround(stairPath[0] - stairPath[1], -90).normalized * 1;
            stairPolygon = new List<Vector3>() { stairPath[0] - Vector3.up * 0.02f - flatNormal * height, stairPath[0] - Vector3.up * 0.02f + flatNormal * height, stairPath[0] + Vector3.up * 0.02f + flatNormal * height, stairPath[0] + Vector3.up * 0.02f - flatNormal * height };

            coordinate = new List<Vector3>();
            coordinate.Add(Vector3.zero); //起点(x-y平面)
            coordinate.Add(Vector3.right);
            coordinate.Add(Vector3.up);
            coordinate.Add(Vector3.forward);
            GameObject stairObj = CsgModelUtil.CreateModel(stairPath, stairPolygon, coordinate, stairMat, new GameObject("螺旋楼梯板"));

            stairObj.transform.parent = transform;
        }
    }

    /// <summary>
    /// 生成螺旋楼梯栏杆-连接扶手与楼梯
    /// </summary>  
    private void CreateLink(List<Vector3> innerDownPoint, List<Vector3> outDownPoint, List<Vector3> innerUpPoint, List<Vector3> outUpPoint)
    {
        // Posts are squares 0.06 on a side in x and z, centred on each upper rail point and swept
        // straight down to the matching lower point. Each rail gets one post per sample.
        Vector3 offSetX = new Vector3(0.03f, 0, 0);
        Vector3 offSetY = new Vector3(0, 0, 0.03f);
        for (int i = 0; i < innerDownPoint.Count; i++)
        {
            innerLinkPath = new List<Vector3>() { innerUpPoint[i], innerDownPoint[i] };
            outLinkPath = new List<Vector3>() { outUpPoint[i], outDownPoint[i] };
            innerLinkPolygon = new List<Vector3>() { innerUpPoint[i] - offSetX - offSetY, innerUpPoint[i] - offSetX + offSetY, innerUpPoint[i] + offSetX + offSetY, innerUpPoint[i] + offSetX - offSetY };
            outLinkPolygon = new List<Vector3>() { outUpPoint[i] - offSetX - offSetY, outUpPoint[i] - offSetX + offSetY, outUpPoint[i] + offSetX + offSetY, outUpPoint[i] + offSetX - offSetY };
            coordinate = new List<Vector3>() { Vector3.zero, Vector3.right, Vector3.up, Vector3.forward };

            GameObject innerLink = CsgModelUtil.CreateModel(innerLinkPath, innerLinkPolygon, coordinate, rollMat, new GameObject("栏杆"));
            innerLink.transform.parent = transform;

            coordinate = new List<Vector3>() { Vector3.zero, Vector3.right, Vector3.up, Vector3.forward };
            GameObject outLink = CsgModelUtil.CreateModel(outLinkPath, outLinkPolygon, coordinate, rollMat, new GameObject("栏杆"));
            outLink.transform.parent = transform;
        }
    }

    /// <summary>
    /// 生成内扶手向下
    /// </summary>
    /// <param name="angle">每个间隔角度</param>
    private void CreateRollInnerDown(Vector3 centerPoint, Vector3 endPoint, float angle, float perHeight, int stairCount, float leftOrRight)
    {
        // Samples stairCount+1 points by rotating endPoint about centerPoint. Point i is turned
        // angle*i+1 degrees and raised perHeight*i, so the first sample lies one degree past
        // endPoint. The same points go to rollPath for the rail sweep and to innerDownPoint for
        // the treads and posts.
        innerDownPoint = new List<Vector3>();
        rollPath = new List<Vector3>();
        for (int i = 0; i < stairCount + 1; i++)
        {
            rollPath.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
            innerDownPoint.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
        }

        Vector3 direction = (endPoint - centerPoint).normalized;

        //起点
        rollPolygon = new List<Vector3>();
        // The rail cross-section is a 0.1 by 0.1 square at endPoint, spanning ±0.05 along the
        // radial direction and ±0.05 vertically.
        rollPolygon.Add(endPoint - direction * 0.05f - new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint - direction * 0.05f + new Vector3(0, 0.05f, 0));

        rollPolygon.Add(endPoint + direction * 0.05f + new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint + direction * 0.05f - new Vector3(0, 0.05f, 0));
        if (isFlip)
        {
            rollPolygon.Reverse();
        }
        coordinate = new List<Vector3>();
        coordinate.Add(Vector3.zero); //起点(x-y平面)
        coordinate.Add(Vector3.right);
        coordinate.Add(Vector3.up);
        coordinate.Add(Vector3.forward);
        GameObject result = CsgModelUtil.CreateModel(rollPath, rollPolygon, coordinate, rollMat, new GameObject("扶手"));

        result.transform.parent = transform;
    }
    /// <summary>
    /// 生成外扶手向下
    /// </summary>
    /// <param name="angle">每个间隔角度</param>
    private void CreateRollOutDown(Vector3 centerPoint, Vector3 endPoint, float angle, float perHeight, int stairCount, float leftOrRight)
    {
        // Same sampling and cross-section as CreateRollInnerDown, but the points go to
        // outDownPoint. It is called with the edge's endPoint, so this curve passes the far end of
        // the starting edge.
        outDownPoint = new List<Vector3>();
        rollPath = new List<Vector3>();
        for (int i = 0; i < stairCount + 1; i++)
        {
            rollPath.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
            outDownPoint.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
        }
        //起点
        Vector3 direction = (endPoint - centerPoint).normalized;
        rollPolygon = new List<Vector3>();
        rollPolygon.Add(endPoint - direction * 0.05f - new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint - direction * 0.05f + new Vector3(0, 0.05f, 0));

        rollPolygon.Add(endPoint + direction * 0.05f + new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint + direction * 0.05f - new Vector3(0, 0.05f, 0));
        if (isFlip)
        {
            rollPolygon.Reverse();
        }
        coordinate = new List<Vector3>();
        coordinate.Add(Vector3.zero); //起点(x-y平面)
        coordinate.Add(Vector3.right);
        coordinate.Add(Vector3.up);
        coordinate.Add(Vector3.forward);
        GameObject result = CsgModelUtil.CreateModel(rollPath, rollPolygon, coordinate, rollMat, new GameObject("扶手"));
        result.transform.parent = transform;
    }

    /// <summary>
    /// 生成内扶手向上
    /// </summary>
    private void CreateRollInnerUp(Vector3 centerPoint, Vector3 endPoint, float angle, float perHeight, int stairCount, float leftOrRight)
    {
        // Same as CreateRollInnerDown, but the points go to innerUpPoint. It is called with the
        // centre and start point lifted by rollHeight.
        innerUpPoint = new List<Vector3>();
        rollPath = new List<Vector3>();
        for (int i = 0; i < stairCount + 1; i++)
        {
            rollPath.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
            innerUpPoint.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
        }
        //起点
        Vector3 direction = (endPoint - centerPoint).normalized;
        rollPolygon = new List<Vector3>();
        rollPolygon.Add(endPoint - direction * 0.05f - new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint - direction * 0.05f + new Vector3(0, 0.05f, 0));

        rollPolygon.Add(endPoint + direction * 0.05f + new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint + direction * 0.05f - new Vector3(0, 0.05f, 0));
        if (isFlip)
        {
            rollPolygon.Reverse();
        }
        coordinate = new List<Vector3>();
        coordinate.Add(Vector3.zero); //起点(x-y平面)
        coordinate.Add(Vector3.right);
        coordinate.Add(Vector3.up);
        coordinate.Add(Vector3.forward);
        GameObject result = CsgModelUtil.CreateModel(rollPath, rollPolygon, coordinate, rollMat, new GameObject("扶手"));

        result.transform.parent = transform;
    }

    /// <summary>
    /// 生成外扶手向上
    /// </summary>
    /// <param name="angle">每个间隔角度</param>
    private void CreateRollOutUp(Vector3 centerPoint, Vector3 endPoint, float angle, float perHeight, int stairCount, float leftOrRight)
    {
        // Same as CreateRollOutDown, but the points go to outUpPoint. It is called with the centre
        // and end point lifted by rollHeight.
        outUpPoint = new List<Vector3>();
        rollPath = new List<Vector3>();
        for (int i = 0; i < stairCount + 1; i++)
        {
            rollPath.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
            outUpPoint.Add(CalculateCircle(centerPoint, endPoint, angle * i + 1, perHeight * i, leftOrRight));
        }

        Vector3 direction = (endPoint - centerPoint).normalized;

        //起点
        rollPolygon = new List<Vector3>();
        rollPolygon.Add(endPoint - direction * 0.05f - new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint - direction * 0.05f + new Vector3(0, 0.05f, 0));

        rollPolygon.Add(endPoint + direction * 0.05f + new Vector3(0, 0.05f, 0));
        rollPolygon.Add(endPoint + direction * 0.05f - new Vector3(0, 0.05f, 0));
        if (isFlip)
        {
            rollPolygon.Reverse();
        }
        coordinate = new List<Vector3>();
        coordinate.Add(Vector3.zero); //起点(x-y平面)
        coordinate.Add(Vector3.right);
        coordinate.Add(Vector3.up);
        coordinate.Add(Vector3.forward);
        GameObject result = CsgModelUtil.CreateModel(rollPath, rollPolygon, coordinate, rollMat, new GameObject("扶手"));

        result.transform.parent = transform;
    }

    private Vector3 CalculateCircle(Vector3 center, Vector3 startPoint, float inputAngle, float height, float leftOrRight)
    {
        // Rotates startPoint about center in the x-z plane by inputAngle*leftOrRight degrees using
        // the 2D rotation formula, then sets y to center.y + height; startPoint.y is ignored.
        // Example: center (0,0,0), start (1,0,0), 90 degrees and height 0.5 give (0,0.5,1).
        float angle = (float)(Mathf.Deg2Rad * (inputAngle * leftOrRight)); //角度制转换为弧度制
        Vector3 normalPoint = new Vector3();
        normalPoint.x = (startPoint.x - center.x) * Mathf.Cos(angle) - (startPoint.z - center.z) * Mathf.Sin(angle) + center.x; //平面中某点围绕某点旋转之后的坐标
        normalPoint.z = (startPoint.x - center.x) * Mathf.Sin(angle) + (startPoint.z - center.z) * Mathf.Cos(angle) + center.z;
        return new Vector3(normalPoint.x, center.y + height, normalPoint.z);
    }

    /// <summary>
    /// 改变箭头按钮的位置
    /// </summary>
    public Matrix4x4 SetArrowBtnTransformByPlane(Vector3[] edge, SunHousePlaneBean plane)
    {
        // Builds a frame at the edge midpoint from three axes: the outward direction from the
        // plane centre to the midpoint, the plane normal turned to point upward (a normal with y
        // of 0 or less is negated), and their cross product. The origin is moved 0.005 along the
        // unflipped normal. Example: edge (0,0,0)-(2,0,0) on a plane centred at (1,0,1) gives
        // midpoint (1,0,0) and outward axis (0,0,-1).
        Vector3 piPoint = (edge[0] + edge[1]) / 2;
        Vector3 center = plane.GetCenterPoint();
        Vector3 normalOut = (piPoint - center).normalized;
        Vector3 normal = plane.Normal();
        Vector3 normalP = normal.y > 0 ? normal : -normal;
        Vector3 windows = Vector3.Cross(normalP, normalOut);
        return TransferMatrixUtils.GetTransferMatrixFromDefault(new List<Vector3>() { normalOut, windows, normalP }, piPoint + normal * 0.005f);
    }


    /// <summary>
    /// 创建箭头
    /// </summary>
    public void ShowStairDirectionView(int paramIndex)
    {
        // Old arrows are destroyed first, so repeated calls do not stack buttons.
        for (int i = 0; i < arrowBtns.Count; i++)
        {
            Object.Destroy(arrowBtns[i]);
        }
        arrowBtns.Clear();

        //楼梯生成时要验证参数合法性
        //判断是否是矩形面 验证通过，创建箭头
        if (!stairsBean.PlaneBean.IsRect())
        {
            App.ShowMsg("这个面不是矩形，不支持生成弧顶，请选择其他样式的顶！");
            return;
        }

        // One arrow per edge, where edge i runs from corner i to corner (i+1) mod count. The index
        // handed on therefore matches the stairDir edge numbering that the builders use.
        var vertex = stairsBean.PlaneBean.GetCornelVertex();

        // 创建箭头
        for (int i = 0; i != vertex.Count; i++)
        {
            Vector3 endPointTmp = vertex[(i + 1 + vertex.Count) % vertex.Count].Point;
            Vector3[] edge = { vertex[i].Point, endPointTmp };
            var transferMatrix = SetArrowBtnTransformByPlane(edge, stairsBean.PlaneBean);
            GameObject arrowBtn = new GameObject("ArrowButton");
            arrowBtn.layer = 12;
            arrowBtn.transform.position = Vector3.zero;
            arrowBtn.transform.rotation = Quaternion.identity;
            arrowBtns.Add(arrowBtn);
            UIPanel panel = arrowBtn.AddComponent<UIPanel>();
            panel.packageName = "Design";
            panel.componentName = "ArrowButton";
            panel.container.renderMode = RenderMode.WorldSpace;
            // The panel renders in world space through the camera on the object named 3DCamera,
            // and its UI is created before the transform is applied.
            panel.container.renderCamera = GameObject.Find("3DCamera").GetComponent("Camera") as Camera;
            panel.container.fairyBatching = true;
            panel.CreateUI();

            // The button sits at the origin at this point, so MultiplyPoint gives the matrix's
            // translation, which is the offset edge midpoint. The button is then scaled to 0.01
            // and turned to the frame's rotation.
            arrowBtn.transform.position = transferMatrix.MultiplyPoint(arrowBtn.transform.position);
            arrowBtn.transform.localScale = Vector3.one * 0.01f;
            arrowBtn.transform.rotation = transferMatrix.rotation;
            // A per-iteration copy of i, so each click handler keeps its own edge index instead of
            // the loop variable's final value.
            int directionIndex = i;
            // A click removes all arrows, opens CreateStairsParView and gives it this edge index
            // and the plane.
            panel.ui.onClick.Add(() =>
            {
                for (int j = 0; j < arrowBtns.Count; j++)
                {
                    Object.Destroy(arrowBtns[j]);
                }
                arrowBtns.Clear();
                CreateStairsParView view = UIManager<CreateStairsParView>.ShowView();
                view.UpdateStairDir(directionIndex);
                view.UpdateView(stairsBean.PlaneBean);
            });
        }
    }
}
