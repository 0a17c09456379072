/*
 * Builds and rebuilds a beam's 3D model as children of this object, from the data in
 * SunHouseLiangBean. UpdateModel destroys and recreates the two child containers, then picks a
 * builder by XingCaiId: RomanColumnUtil for X3, RomanColumnUtil plus a DXF profile swept along the
 * bean's path for X1, a prefab for Calsarel, and UpdateXC for anything else. GetMat supplies the
 * material each builder uses. Select swaps the materials on the inner container's renderers.
 * SunHouseLiangBean must be assigned before any build, and Select needs UpdateModel to have
 * created _innerModel first.
 */
using FairyGUI;
using System.Collections.Generic;
using System.Linq;
using Sabresaurus.SabreCSG;
using System;
using Assets.Scripts.App.Core;
using Assets.Comm.Scripts;

using UnityEngine;

public class SunHouseLiangView : BaseView, IDisposable
{
    public SunHouseLiangBean SunHouseLiangBean;
    GameObject _innerModel;
    GameObject _zhuangshiModel;

    public SunHouseLiangView()
    {
    }

    Material GetMat()
    {
        // The shared asset is cloned only when a texture URL is set, so assigning mainTexture
        // never changes other users of the asset. The clone is returned at once, and its texture
        // is applied whenever the loader invokes the callback. The Guid suffix gives each clone a
        // distinct name. Every call makes a new clone.
        Material mat_org = Resources.Load<Material>("Material/Liang");
        if (SunHouseLiangBean.TextureUrl != string.Empty)
        {
            var _mat = Material.Instantiate(mat_org);
            _mat.name = mat_org.name + Guid.NewGuid().ToString();
            ResouceUtil.Instance().LoadTextureByUrl(SunHouseLiangBean.TextureUrl, PathManager.MatPath(), (texture) =>
            {
                _mat.mainTexture = texture;
            });
            return _mat;
        }
        return mat_org;
    }


    public void Dispose()
    {
        GameObject.DestroyObject(this.gameObject);
    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }
    static Action<MeshRenderer> bdy;

    /// <summary>
    /// True puts the shared PointSelect material on each renderer. False calls GetMat once per
    /// renderer, so each renderer may get its own clone. An empty renderer set does nothing.
    /// </summary>
    public void Select(bool b)
    {
        var mrs = _innerModel.GetComponentsInSelfOrChildren<MeshRenderer>();

        if (mrs == null || mrs.Length == 0) return;

        if (b)
        {
            mrs.ToList().ForEach(m =>
            {
                m.material = Resources.Load<Material>("Material/PointSelect");
            });
        }
        else
        {
            mrs.ToList().ForEach(m =>
            {
                m.material = this.GetMat();
            });
        }
    }

    public void UpdateModel()
    {
        // The old containers are destroyed before new ones are made, so a rebuild never stacks
        // meshes.
        GameObject.Destroy(_innerModel);
        GameObject.Destroy(_zhuangshiModel);
        _innerModel = new GameObject("主梁");
        _innerModel.transform.parent = this.transform;
        _zhuangshiModel = new GameObject("包边装饰");
        _zhuangshiModel.transform.parent = this.transform;

        SunHouseLiangBean bean = this.SunHouseLiangBean;
        var mat = GetMat();
        if (bean.XingCaiId == AppConstant.Luomazhu.X3)
        {
            RomanColumnUtil ysbt = new RomanColumnUtil(bean.Start.Point, bean.End.Point, .15f, mat);
            ysbt.CreateYsbtX3(_innerModel, _zhuangshiModel);
        }
        else if (bean.XingCaiId == AppConstant.Luomazhu.X1)
        {
            Debug.Log("创建x1罗马柱");
            RomanColumnUtil ysbt = new RomanColumnUtil(bean.Start.Point, bean.End.Point, .2f, mat);
            ysbt.CreateYsbtX1(_zhuangshiModel);
            string dxfpath = SunHouseHelper.DXFPath + SunHouseDXFManager.flodName + "x1luomazhu.dxf";
            List<Vector3> localPoints = DxfExtension.GetPoints(dxfpath);
            Debug.Log("型材点的个数" + localPoints.Count);
            // The profile is offset by half of the 0.2 width on x and y. For example, a profile
            // spanning 0 to 0.2 becomes -0.1 to 0.1, which centres it on the path.
            var agw = .2f;
            var dx = agw / 2;
            var xs = new Vector3(-dx, -dx);
            for (int i = 0; i < localPoints.Count; i++)
            {
                var p = localPoints[i];
                localPoints[i] = p + xs;
            }
            List<Vector3> path = bean.GetLiangPath(true, true);
            // The profile must be stored on the bean before CreateModel reads bean.XingCai.
            bean.SetXingCai(localPoints);
            CsgModelUtil.CreateModel(path, bean.XingCai, bean.GetDefaultSys(path), mat, _innerModel);
        }
        else if (bean.XingCaiId == AppConstant.Luomazhu.Calsarel)
        {
            var aizomRes = Resources.Load<GameObject>("Prefab/Calsarel/CalsarelRomanColumn");
            var aizom = GameObject.Instantiate(aizomRes);
            aizom.transform.parent = _innerModel.transform;
            var script = aizom.GetComponent<CalsarelRomanColumn>();
            script.Create(bean.Start.Point, bean.End.Point);
            script.SetMaterial(mat);
        }
        else
        {
            UpdateXC();
        }
    }

    /// <summary>
    /// Adds the swept mesh under the current _innerModel without clearing it.
    /// </summary>
    public void UpdateXC()
    {
        SunHouseLiangBean bean = this.SunHouseLiangBean;
        var mat = GetMat();
        List<Vector3> path = bean.GetLiangPath(true, true);
        if (!bean.IsHuLiang())
        {
            // Vertical or horizontal beams that are not HuLiang are swept along a straight path,
            // pulled in by half of LiangWidth at each end. For example, with a start of (0,0,0),
            // an end of (2,0,0) and a width of 0.1, the path runs from (0.05,0,0) to (1.95,0,0).
            if (bean.Verticality() || bean.Horizontal())
            {
                path.Clear();
                path.Add(bean.Start.Point + bean.Dir().normalized * AppConstant.LiangWidth / 2);
                path.Add(bean.End.Point - bean.Dir().normalized * AppConstant.LiangWidth / 2);
            }
        }

        CsgModelUtil.CreateModel(path, bean.XingCai, bean.GetDefaultSys(path), mat, _innerModel);
    }
    GameObject CreateBiankuang(Vector3 center, float width, float height, Vector3 ps)
    {
        var temp1 = new Vector3(center.x - width / 2, center.y - height / 2, center.z);
        var temp2 = new Vector3(center.x + width / 2, center.y - height / 2, center.z);
        var temp3 = new Vector3(center.x + width / 2, center.y + height / 2, center.z);
        var temp4 = new Vector3(center.x - width / 2, center.y + height / 2, center.z);
        // The first corner is repeated to close the rectangle, which lies in the plane z =
        // center.z.
        var path = new List<Vector3>() { temp1, temp2, temp3, temp4, temp1 };
        string dxfpath = SunHouseHelper.DXFPath + SunHouseDXFManager.flodName + "luamazhu_bujian1.dxf";
        List<Vector3> localPoints = DxfExtension.GetPoints(dxfpath);
        var mat = GetMat();
        //系统丝线的方向
        var sys = new List<Vector3>() { temp1, Vector3.down, Vector3.back, Vector3.right };
        
        GameObject root = new GameObject("罗马柱装饰条");
        root.transform.position = ps;
        CsgModelUtil.CreateModel(path, localPoints, (sys), mat, root);
        return root;
    }
}
