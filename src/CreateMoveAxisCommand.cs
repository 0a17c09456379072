/*
 * Handles CreateMoveAxisEvent by building an arrow from two CSG brushes, a cylinder shaft and a
 * cone head, sized from the event's MoveAxisBean. It then attaches a MoveAxisView bound to that
 * bean and hides it.
 */
using Assets.Scripts.App.Core;
using Sabresaurus.SabreCSG;
using SunHouse.Event;
using UnityEngine;

public class CreateMoveAxisCommand :BaseCommand {
    [Inject]
    public CreateMoveAxisEvent CreateMoveAxisEvent;

    public override void Execute() {
        base.Execute();

        MoveAxisBean bean = CreateMoveAxisEvent.MoveAxisBean;

        GameObject axis = new GameObject("moveAxis");
        var model = axis.AddComponent<CSGModelBase>();

        Material mat = Resources.Load<Material>("Material/MoveAxis");
        // The shaft is centred at half its height, so its base sits on the origin. The cone is
        // centred at shaft height plus TopScale.y / 1.9; the default scales give 1 + 0.5 / 1.9 ≈
        // 1.263.
        model.CreateBrush(PrimitiveBrushType.Cylinder, new Vector3(0, bean.BtmScale.y / 2, 0), bean.BtmScale, default(Quaternion), mat, CSGMode.Add);
        model.CreateBrush(PrimitiveBrushType.Cone, new Vector3(0, bean.BtmScale.y + bean.TopScale.y / 1.9f, 0), bean.TopScale, default(Quaternion), mat, CSGMode.Add);

        model.Build(true, false);

        var view = axis.AddComponent<MoveAxisView>();
        // The view holds the same bean instance, so later writes through MoveAxisMediator change
        // what UpdateModel uses.
        view.MoveAxisBean = bean;
        view.UpdateModel();
        view.Visible(false);

    }
}
