/*
 * Rebuilds a CSG model from the bean's path and polygon each time UpdateModel is called, replacing
 * the previous inner model. Dispose destroys the view's own game object, and with it that child
 * model. CustomFlowPathBean must be set before UpdateModel runs, because both the material path
 * and the shape data are read from it.
 */
using FairyGUI;
using Sabresaurus.SabreCSG;
using System;
using UnityEngine;

public class CustomFlowPathView : BaseView,IDisposable
{
    public CustomFlowPathBean CustomFlowPathBean;
    GameObject _innerModel;
    public CustomFlowPathView()
    {

    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }

    public void UpdateModel()
    {
        //先删除中间的实体，重新根据路径和凸多边形的挤出参数去生成。
        GameObject.DestroyObject(_innerModel);
        //向前挤出,导入一个材质球

        Material material = Resources.Load<Material>(CustomFlowPathBean.GetMatPath());

        // The argument order differs by type: ZhuangJiaoYuanHu passes the material third and null
        // fourth, while YaoXian and DangShuiBan pass GetOutCoordinate() third and the material
        // fourth.
        switch (CustomFlowPathBean.CustomType)
        {
            case CustomFlowPathBean.Type.ZhuangJiaoYuanHu:
                _innerModel = CsgModelUtil.CreateModel(CustomFlowPathBean.Path, CustomFlowPathBean.Polygon, material, null);
                break;
            case CustomFlowPathBean.Type.YaoXian:
                _innerModel = CsgModelUtil.CreateModel(CustomFlowPathBean.Path, CustomFlowPathBean.Polygon, CustomFlowPathBean.GetOutCoordinate(), material);
                break;
            case CustomFlowPathBean.Type.DangShuiBan:
                _innerModel = CsgModelUtil.CreateModel(CustomFlowPathBean.Path, CustomFlowPathBean.Polygon, CustomFlowPathBean.GetOutCoordinate(), material);
                break;
            default:
                break;
        }

        {
            // Parenting under this view keeps the model in its hierarchy, so destroying this game
            // object in Dispose also destroys the model.
            _innerModel.transform.parent = transform;
        }



    }

    public void Dispose()
    {
        GameObject.DestroyObject(gameObject);
    }
}
