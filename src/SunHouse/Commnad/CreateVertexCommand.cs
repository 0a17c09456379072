/*
 * Creates the scene object for one sun house vertex. A SabreCSG model with a single sphere brush
 * of size 0.5 and the Point material from Resources is built. A SunHouseVertexView bound to the
 * event's bean then updates it, and the object goes to the root through an AddVertex2RootEvent.
 */
using Assets.Scripts.App.Core;
using Sabresaurus.SabreCSG;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Commnad
{
    public class CreateVertexCommand : BaseCommand
    {
        [Inject]
        public CreateVertexEvent CreateVertexEvent;

        public override void Execute()
        {
            base.Execute();
            SunHouseVertexBean bean = CreateVertexEvent.SunHouseVertexBean;
            GameObject obj = new GameObject("vertex" + bean.Point);
            CSGModelBase csgModel = obj.AddComponent<CSGModelBase>();
            Material material = Resources.Load<Material>("Material/Point");
            csgModel.CreateBrush(PrimitiveBrushType.Sphere, Vector3.zero, Vector3.one * 0.5f,
                default(Quaternion), material, CSGMode.Add, null);
            csgModel.Build(true, false);
            SunHouseVertexView view = obj.AddComponent<SunHouseVertexView>();
            view.SunHouseVertexBean = bean;
            view.UpdateModel();
            // Expects Build to have produced a MeshCollider in the hierarchy; that collider's
            // object is put on the Vertex layer.
            view.GetComponentInChildren<MeshCollider>().gameObject.layer = AppConstant.Layer.Vertex;
            // 添加vertex到根节点
            dispatcher.Dispatch(new AddVertex2RootEvent(AddVertex2RootEvent.Type.AddVertex2Root, obj));
        }
    }
}
