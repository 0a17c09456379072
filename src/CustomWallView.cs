/*
 * Rebuilds the wall mesh from the bean's CSG polygons on each UpdateModel call, destroying the
 * previous model first.
 */
using FairyGUI;
using Sabresaurus.SabreCSG;
using UnityEngine;

public class CustomWallView : BaseView
{
    public CustomWallBean CustomWallBean;
    GameObject _model;
    public CustomWallView()
    {

    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }

    public void UpdateModel()
    {
        GameObject.Destroy(_model);
        // Unlike the vertex view, the new model is not parented to this view's transform.
        _model = new GameObject("墙体模型");

        CSGModelBase csgModel = _model.AddComponent<CSGModelBase>();
        //计算得到CustomWallBean中的产生模型的polygons。

        csgModel.CreateCustomBrush(CustomWallBean.GetCsgPolygons().ToArray());

        csgModel.Build();
    }

}
