/*
 * Builds a square column of side _width between two points as SabreCSG polygons: four side faces,
 * each carved with a lower and an upper recessed panel, plus top and bottom faces. CreateYsbtX3
 * collects these into a custom brush on a CSGModelBase it adds to the given object and builds it.
 * While carving, CreateHole also creates decorative GameObjects under the zhuangshi object, using
 * DXF sections swept by CsgModelUtil.CreateModel: cap pieces at both ends and, when asked, frame
 * strips round each panel. _createdZhuangshi limits those decorations to the first side carved,
 * although CreateHole runs once per side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sabresaurus.SabreCSG;
using UnityEngine;
using Vectrosity;
using Assets.Comm.Scripts;
using Assets.Scripts.Extensions;

public class RomanColumnUtil
{
    Vector3 _btm;
    Vector3 _top;
    Material _material;

    /// <summary>
    /// x轴为模型前组装的方向，y为高度，z为模型宽度行进的方向
    /// </summary>
    private Vector3 _x;
    private Vector3 _y;
    private Vector3 _z;
    private float _width;//罗马柱的宽度

    private bool _createdZhuangshi;

    public RomanColumnUtil(Vector3 start, Vector3 end, float width, Material material = null)
    {
        // With no material given, Material/Liang is loaded from Resources, and this overload uses
        // world right, up and forward as the axes.
        SetBtmAndTop(start, end);

        _width = width;
        if (material == null)
        {
            material = Resources.Load<Material>("Material/Liang");
        }
        _material = material;
        _x = Vector3.right;
        _y = Vector3.up;
        _z = Vector3.forward;
    }

    public RomanColumnUtil(Vector3 start, Vector3 end, float width, Vector3 x, Vector3 y, Vector3 z, Material material = null)
    {
        SetBtmAndTop(start, end);

        _width = width;
        if (material == null)
        {
            material = Resources.Load<Material>("Material/Liang");
        }
        _material = material;

        _x = x;
        _y = y;
        _z = z;
    }

    /// <summary>
    /// The point with the lower y becomes the bottom; when both heights are equal, start is kept as
    /// the bottom.
    /// </summary>
    private void SetBtmAndTop(Vector3 start, Vector3 end)
    {
        if (start.y > end.y)
        {
            _btm = end;
            _top = start;
        }
        else
        {
            _btm = start;
            _top = end;
        }
    }

    float Height
    {
        get
        {
            return Vector3.Distance(_btm, _top);
        }
    }

    #region 创建四个侧板

    /// <summary>
    /// The face sits half a width out from the axis along dirFromCenter, and its corners spread
    /// half a width either side along tan, so each side face is _width wide and spans from _btm to
    /// _top.
    /// </summary>
    Polygon CreateCeMian(Vector3 dirFromCenter)
    {
        var btm = _btm + dirFromCenter.normalized * _width * 0.5f;
        var top = _top + dirFromCenter.normalized * _width * 0.5f;
        var tan = Assets.Scripts.Extensions.Vector3Extension.V3RotateAround(dirFromCenter, Vector3.up, 90);
        var v1 = btm + tan.normalized * _width * 0.5f;
        var v2 = btm - tan.normalized * _width * 0.5f;

        var v3 = top + tan.normalized * _width * 0.5f;
        var v4 = top - tan.normalized * _width * 0.5f;

        var vertex = new List<Vertex>();
        vertex.Add(new Vertex(v1, dirFromCenter, Vector2.zero));
        vertex.Add(new Vertex(v3, dirFromCenter, Vector2.zero));
        vertex.Add(new Vertex(v4, dirFromCenter, Vector2.zero));
        vertex.Add(new Vertex(v2, dirFromCenter, Vector2.zero));

        return new Polygon(vertex.ToArray(), _material);
    }

    /// <summary>
    /// 生成立柱的四个侧面
    /// </summary>
    /// <returns></returns>
    List<Polygon> CreateCemianPolygons()
    {
        // The faces are placed by _x and _z, while tan inside CreateCeMian is always found about
        // world up.
        var p0 = CreateCeMian(-_x);
        var p1 = CreateCeMian(_x);
        var p2 = CreateCeMian(-_z);
        var p3 = CreateCeMian(_z);

        return new List<Polygon>() { p0, p1, p2, p3 };
    }
    #endregion

    #region 创建顶面和底面
    /// <summary>
    /// 生成顶面和底面的面片
    /// </summary>
    /// <param name="center"></param>
    /// <param name="up">是否是顶面</param>
    /// <returns></returns>
    Polygon CreateDuanMian(Vector3 center, bool up)
    {
        // The corners span _x and _z by half a width each way around center, giving a _width by
        // _width square.
        var v1 = center - _x * _width * 0.5f - _z * _width * 0.5f;
        var v2 = center - _x * _width * 0.5f + _z * _width * 0.5f;
        var v3 = center + _x * _width * 0.5f + _z * _width * 0.5f;
        var v4 = center + _x * _width * 0.5f - _z * _width * 0.5f;

        var normal = Vector3.up;
        if (!up)
        {
            normal *= -1;
        }

        var vertex = new List<Vertex>();
        vertex.Add(new Vertex(v1, normal, Vector2.zero));
        vertex.Add(new Vertex(v2, normal, Vector2.zero));
        vertex.Add(new Vertex(v3, normal, Vector2.zero));
        vertex.Add(new Vertex(v4, normal, Vector2.zero));

        // The bottom face's normal is set to world down, and its vertex order is reversed to give
        // it the opposite winding from the top face.
        if (!up)
        {
            vertex.Reverse();
        }

        return new Polygon(vertex.ToArray(), _material);
    }

    /// <summary>
    /// 创建罗马柱的顶面
    /// </summary>
    /// <returns></returns>
    Polygon CreateTopPolygon()
    {
        return CreateDuanMian(_top, true);
    }

    /// <summary>
    /// 创建罗马柱的底面
    /// </summary>
    /// <returns></returns>
    Polygon CreateBtmPolygon()
    {
        return CreateDuanMian(_btm, false);
    }
    #endregion

    #region 生成雕刻
    /// <summary>
    /// 创建每个罗马柱四个侧面的雕花
    /// </summary>
    /// <param name="polygon">侧面的面</param>
    /// <param name="_zhuangshiModel"></param>
    /// <returns></returns>
    List<Polygon> CreateHole(Polygon polygon, GameObject _zhuangshiModel, bool createBiankuang = true)
    {
        //颜色双挖
        float scale = 0.7f;
        // A width of 0.4 gives panels 0.28 wide and recessed 0.15 times the width, i.e. 0.06.
        float width = _width * scale;
        float deepth = (1 - scale) * (_width / 2);

        float scale_cao = 0.8f;
        float scale2 = 0.4f;
        float heigth = Height * scale_cao * scale2;
        // The lower panel is 0.32 of the height tall and centred 0.235 of the height above the
        // bottom, so it spans 0.075 to 0.395 of the height; offsets use world up rather than _y.
        Vector3 pos = _btm + Vector3.up * Height * (scale_cao * scale2 / 2 + 0.075f);

        float scale3 = 0.6f;
        float heigth2 = Height * scale_cao * scale3;
        // The upper panel is 0.48 of the height tall and centred 0.315 of the height below the
        // top, so it spans 0.445 to 0.925 of the height, leaving a gap of 0.05 of the height above
        // the lower panel.
        Vector3 pos2 = _top + Vector3.down * Height * (scale_cao * scale3 / 2 + 0.075f);

        PolygonHole node1 = new PolygonHole();
        node1.PathPos = pos;
        node1.Size = new Vector2(width, heigth);
        node1.Deepth = deepth;

        PolygonHole node2 = new PolygonHole();
        node2.PathPos = pos2;
        node2.Size = new Vector2(width, heigth2);
        node2.Deepth = deepth;

        // Decorations are made once for the whole column: the first call sets the flag and every
        // later side only gets its panels carved.
        if (_createdZhuangshi == false)
        {
            if (createBiankuang)
            {
                CreateBiankuangs(_zhuangshiModel, pos, _width, width, heigth);
                CreateBiankuangs(_zhuangshiModel, pos2, _width, width, heigth2);
            }

            var bottomCap = CreateGaimao(_btm, _width);
            bottomCap.name = "下盖帽";
            bottomCap.transform.parent = _zhuangshiModel.transform;

            var topCap = GameObject.Instantiate(bottomCap);
            topCap.name = "上盖帽";
            topCap.transform.parent = _zhuangshiModel.transform;
            topCap.transform.localRotation = Quaternion.Euler(180, 0, 0);//注意不要用转动了
            topCap.transform.position = _top; //通过localRotation生成的才是整ecef整体的上下移动，直接通过rotation的会有上下偏移

            _createdZhuangshi = true;
        }

        // Both panels are carved out of the given face, and the face's replacement polygons are
        // returned.
        return CreatePolygonHole.CreateHole(polygon, new List<PolygonHole>() { node2, node1 });
    }

    void CreateBiankuangs(GameObject _zhuangshiModel, Vector3 ps, float width, float holeWidth, float holeHeight)
    {
        // The first strip sits on the back face, 0.027 inside the column surface, and is 0.048
        // smaller than the panel in each direction.
        var ck1 = CreateBiankuang(ps + Vector3.back * (width / 2 - 0.027f), holeWidth - 0.048f, holeHeight - 0.048f, ps);
        ck1.name = "后装饰条";
        ck1.transform.parent = _zhuangshiModel.transform;

        var ck2 = GameObject.Instantiate(ck1);
        // Each copy's pivot is ps, on the column axis, so turning it 90, 180 or 270 degrees about
        // its up axis carries the strip round to another side.
        ck2.transform.Rotate(Vector3.up, 90);
        ck2.name = "左装饰条";
        ck2.transform.parent = _zhuangshiModel.transform;

        var ck3 = GameObject.Instantiate(ck1);
        ck3.transform.Rotate(Vector3.up, 180);
        ck3.name = "前装饰条";
        ck3.transform.parent = _zhuangshiModel.transform;

        var ck4 = GameObject.Instantiate(ck1);
        ck4.transform.Rotate(Vector3.up, 270);
        ck4.name = "右装饰条";
        ck4.transform.parent = _zhuangshiModel.transform;
    }
    #endregion

    #region 罗马柱最基础的一层，正常正方形。

    public void CreateYsbtX1(GameObject zhuangshi)
    {
        // Only the panels without frames are made here, so the zhuangshi object receives just the
        // two caps.
        var list = CreateCemianPolygons();
        List<Polygon> polygons = new List<Polygon>();
        list.ForEach((polygon) =>
       {
           polygons.AddRange(CreateHole(polygon, zhuangshi, false));
       });
    }

    #endregion

    #region 最上面一层


    /// <summary>
    /// 创建完整的罗马柱。
    /// </summary>
    /// <param name="liang"></param>
    /// <param name="zhuangshi"></param>
    public void CreateYsbtX3(GameObject liang, GameObject zhuangshi)
    {
        var csgModel = liang.AddComponent<CSGModelBase>();

        var list = CreateCemianPolygons();

        List<Polygon> polygons = new List<Polygon>();
        list.ForEach((polygon) =>
        {
            polygons.AddRange(CreateHole(polygon, zhuangshi, true));
        });

        var top = CreateTopPolygon();
        var btm = CreateBtmPolygon();
        polygons.Add(top);
        polygons.Add(btm);

        // Each polygon's material is assigned after CreateCustomBrush and before Build runs.
        csgModel.CreateCustomBrush(polygons.ToArray());
        polygons.ForEach((polygonItr) =>
        {
            polygonItr.Material = _material;//新建的polygon材料丢失，在此重新添加
        });
        csgModel.Build(true, false);
    }
    #endregion

    /// <summary>
    /// 装饰条模型
    /// </summary>
    /// <param name="center"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    GameObject CreateBiankuang(Vector3 center, float width, float height, Vector3 ps)
    {
        Vector3 v1 = new Vector3(center.x - width / 2, center.y - height / 2, center.z);
        Vector3 v2 = new Vector3(center.x + width / 2, center.y - height / 2, center.z);
        Vector3 v3 = new Vector3(center.x + width / 2, center.y + height / 2, center.z);
        Vector3 v4 = new Vector3(center.x - width / 2, center.y + height / 2, center.z);
        // Repeating v1 at the end closes the rectangle path, which lies in a plane of constant z.
        var list = new List<Vector3> { v1, v2, v3, v4 ,v1};

        // The section comes from the DXF file luamazhu_bujian1.dxf in the folder named by
        // SunHouseDXFManager.flodName.
        var path1 = Assets.Comm.Scripts.SunHouseHelper.DXFPath + SunHouseDXFManager.flodName +"luamazhu_bujian1.dxf";
        var pointsPath = DxfExtension.GetPoints(path1);
        var polyMaterial = this._material;
        var ps1 = new List<Vector3>() { v1, Vector3.down, Vector3.back, Vector3.right };
        GameObject cube = new GameObject("罗马柱装饰条");
        cube.transform.position = ps;
        CsgModelUtil.CreateModel(list, pointsPath, ps1, polyMaterial, cube, false, 0);

        return cube;
    }

    /// <summary>
    /// 盖帽
    /// </summary>
    /// <param name="center"></param>
    /// <param name="width"></param>
    /// <returns></returns>
    GameObject CreateGaimao(Vector3 center, float width)
    {
        // The cap square is 0.17 wider than the column.
        width += 0.02f*8.5f;
        var path = Assets.Comm.Scripts.SunHouseHelper.DXFPath + SunHouseDXFManager.flodName + "gaimao.dxf";
        var pointsPath = DxfExtension.GetPoints(path);

        Vector3 v1 = new Vector3(center.x - width / 2, center.y, center.z-width/2);
        Vector3 v2 = new Vector3(center.x + width / 2, center.y, center.z - width / 2);
        Vector3 v3 = new Vector3(center.x + width / 2, center.y, center.z + width / 2);
        Vector3 v4 = new Vector3(center.x - width / 2, center.y, center.z + width / 2);
        // The square lies flat at center.y, traced v1, v4, v3, v2 and closed by repeating v1.
        var list = new List<Vector3> { v1, v4, v3, v2, v1};

        var polyMaterial = this._material;
        var x= v1;
        var y=Vector3.right;
        var z=Vector3.up;
        var center1 = Vector3.forward;
        var ps1 = new List<Vector3>() { x, y, z, center1 };
        GameObject cube = new GameObject();
        cube.transform.position = center;
        // The returned object is what CreateModel hands back, while cube is only the object passed
        // to it, placed at center.
        GameObject liangZhuangshi = CsgModelUtil.CreateModel(list, pointsPath, ps1, polyMaterial, cube, false, 0);

        return liangZhuangshi;
    }
}
