/*
 * Controller for the attribute panel of one SunHouseVertexBean. Its buttons change the height,
 * delete the vertex, add a beam straight down to y = 0, cycle the move direction, move the vertex,
 * or extend it along that direction. Lengths typed in the fields are divided by 1000 before use,
 * so 1000 becomes 1.0 in scene units. Update fills the height field with the vertex height times
 * 1000 and the length field with 1000.
 */
using Assets.Scripts.Extensions;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class VertexAttribute
{
    AttributeView _parent;
    public SunHouseVertexBean SunHouseVertexBean;

    public VertexAttribute(AttributeView parent)
    {
        _parent = parent;
        var view = View();
        view._btnChangeHeight.onClick.Add(OnHeight);
        view._btnDel.onClick.Add(OnDel);
        view._btnCreateLizhu.onClick.Add(OnCreateLizhu);
        view._btnChangeDir.onClick.Add(OnChangeDir);
        view._btnMove.onClick.Add(OnMove);
        view._btnExtension.onClick.Add(OnExtension);
    }

    UIVertexAttribute View()
    {
        return _parent.View()._vertex;
    }

    void OnExtension(EventContext context)
    {
        string input = View()._txtLen._input.text;
        // A zero length does nothing, e.g. 250 gives 0.25 and 0 returns early.
        float value = input.convertFloat() / 1000;
        if (value == 0)
        {
            return;
        }

        // The event carries the current move direction and length for a listener to apply.
        Vector3 dir = SunHouseVertexBean.GetNowMoveDir();
        ExtensionVertexEvent @event = new ExtensionVertexEvent(ExtensionVertexEvent.Type.ExtensionVertex, SunHouseVertexBean, dir, value);
        Assets.Scripts.App.Core.App.Dispatch(@event);
    }

    void OnMove(EventContext context)
    {
        string input = View()._txtLen._input.text;
        float value = input.convertFloat() / 1000;
        if (value == 0)
        {
            return;
        }

        Vector3 dir = SunHouseVertexBean.GetNowMoveDir();
        // Moves the bean directly by the normalized direction times the length, e.g. 500 moves it
        // 0.5 along the axis.
        SunHouseVertexBean.UpdatePosition(SunHouseVertexBean.Point + dir.normalized * value);
    }

    void OnChangeDir(EventContext context)
    {
        Vector3 p1 = SunHouseVertexBean.Point;
        // Steps to the next direction and dispatches an axis from the vertex to one direction
        // length beyond it.
        Vector3 dir = SunHouseVertexBean.GetNextMoveDir();
        Vector3 p2 = p1 + dir;

        Assets.Scripts.App.Core.App.Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, p1, p2, false));
    }

    void OnCreateLizhu(EventContext context)
    {
        // A vertex below 0.01 counts as on the ground, so no beam is added.
        if (SunHouseVertexBean.Point.y < 0.01)
        {
            //因为这个点已经是地面 
            return;
        }

        // The new vertex and beam form a single undo step.
        using (new UndoMethods.UndoTransaction("创建立柱"))
        {
            Vector3 point = new Vector3(SunHouseVertexBean.Point.x, 0, SunHouseVertexBean.Point.z);
            // Vertex directly below this one at y = 0, reused when GetOrCreateVertex finds one
            // there.
            SunHouseVertexBean vertex = SunHouseBean.Cur().GetOrCreateVertex(point);
            SunHouseLiangBean liang = new SunHouseLiangBean()
            {
                Start = this.SunHouseVertexBean,
                End = vertex
            };

            SunHouseBean.Cur().AddLiang(liang);
            SunHouseBean.Cur().AddVertex(vertex);
        }
    }

    void OnDel(EventContext context)
    {
        _parent.dispatcher.Dispatch(new VertexAttributeEvent(VertexAttributeEvent.Type.Del, SunHouseVertexBean));
    }

    void OnHeight(EventContext context)
    {
        string input = View()._txtHeight._input.text;
        // Sent as the typed number divided by 1000, e.g. 2400 becomes 2.4.
        float value = input.convertFloat() / 1000;

        _parent.dispatcher.Dispatch(new VertexAttributeEvent(VertexAttributeEvent.Type.ChangeHeight, SunHouseVertexBean, value));
    }

    public void UpdateHeight(string str)
    {
        View()._txtHeight._input.text = str;
    }

    public void Update(SunHouseVertexBean vertex)
    {
        this.SunHouseVertexBean = vertex;
        // Truncated, e.g. a height of 2.4567 shows as 2456.
        int input = (int)(vertex.Point.y * 1000);
        UpdateHeight(input + string.Empty);
        View()._txtLen._input.text = 1000 + string.Empty;
    }
}
