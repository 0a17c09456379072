/*
 * Drives a MoveAxisView from context events. UpdateMoveAxis copies the start, end and move flag
 * into the view's bean, shows the axis and rebuilds it, while Visible events set visibility
 * directly. Undo, redo, unselect-all and leaving the select operation all hide the axis, and a sun
 * house Remove event disposes the view.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using UnityEngine;

public class MoveAxisMediator : BaseMediator {
    [Inject]
    public MoveAxisView MoveAxisView;

    public override void Initialize() {
        base.Initialize();

        AddContextListener<UpdateMoveAxisEvent>(UpdateMoveAxisEvent.Type.UpdateMoveAxis, OnUpdate);
        AddContextListener<UpdateMoveAxisEvent>(UpdateMoveAxisEvent.Type.Visible, OnVisible);

        AddContextListener<SunHouseOpEvent>(SunHouseOpEvent.Type.ExitOp, OnExitOp);

        AddContextListener<SunHouseEvent>(SunHouseEvent.Type.Remove, OnRemove);


        AddContextListener(ShortcutsEvent.Type.Redo, () => {
            MoveAxisView.Visible(false);
        });

        AddContextListener(ShortcutsEvent.Type.Undo, () => {
            MoveAxisView.Visible(false);
        });


        AddContextListener<SunHouse.Event.SelectEvent>(SunHouse.Event.SelectEvent.Type.UnSelectAll, (obj) => {
            MoveAxisView.Visible(false);
        });
        
    }

    private void OnRemove(SunHouseEvent obj) {
        MoveAxisView.Dispose();
    }

    void OnVisible(UpdateMoveAxisEvent obj) {
        MoveAxisView.Visible(obj.Visible);
    }

    /// <summary>
    /// Leaving any other operation keeps the axis as it is.
    /// </summary>
    void OnExitOp(SunHouseOpEvent obj) {
        //判断是不是选择操作时 隐藏移动轴
        if(obj.SunHouseOp == SunHouseOp.Select) {
            MoveAxisView.Visible(false);
        }
    }

    /// <summary>
    /// The bean fields are written before UpdateModel so the rebuild uses the new points.
    /// Visible(true) runs first, so every update also reveals a hidden axis.
    /// </summary>
    void OnUpdate(UpdateMoveAxisEvent obj) {
        MoveAxisView.MoveAxisBean.Start = obj.Start;
        MoveAxisView.MoveAxisBean.End = obj.End;
        MoveAxisView.MoveAxisBean.EnableMove = obj.EnableMove;
        MoveAxisView.Visible(true);
        MoveAxisView.UpdateModel();
    }
}
