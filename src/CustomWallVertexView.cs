/*
 * Replaces its child model with a CSG sphere each time UpdateModel runs. The sphere is named after
 * the vertex point and uses the Material/Point resource, so CustomWallVertex must be set first.
 */
using FairyGUI;
using Sabresaurus.SabreCSG;
using UnityEngine;

public class CustomWallVertexView : BaseView
{
    public CustomWallVertex CustomWallVertex;
    GameObject _model;
    public CustomWallVertexView()
    {

    }

    protected override GComponent GetUIInstance()
    {
        return null;
    }

    public void UpdateModel()
    {
        GameObject.Destroy(_model);
        //用CustomWallPoint的属性去更新自己的模型
        _model = new GameObject("vertex" + CustomWallVertex.Point);
        _model.transform.parent = transform;

        CSGModelBase csgModel = _model.AddComponent<CSGModelBase>();

        //实例化的时候直接挂载材质
        Material brickMat = Resources.Load<Material>("Material/Point");
     
        // Half a unit on each axis is passed as the brush size, so every vertex sphere is the same
        // size wherever the point is.
        Vector3 size = Vector3.one * 0.5f;
        csgModel.CreateBrush(Sabresaurus.SabreCSG.PrimitiveBrushType.Sphere, new Vector3(), size, new Quaternion(),
             brickMat, Sabresaurus.SabreCSG.CSGMode.Add, null);

        csgModel.Build();
    }
}
