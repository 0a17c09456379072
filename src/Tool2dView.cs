/*
 * Drives the 2D drawing toolbar inside the parent ToolView rather than owning a view of its own.
 * The canvas controller switches the active operation by dispatching events or refreshes the
 * template list. The create button turns the closed 2D outline into a house once a height is
 * confirmed in HeightView.
 */
using System.Collections.Generic;
using FairyGUI;
using Ctrl = Design.UITool2d;
using SunHouse.Bean;
using SunHouse.Event;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Data;

public class Tool2dView
{
    private ToolView _parent;
    private Ctrl _view;
    public DrawTmpListView _drawTmpListView;
    
    public Tool2dView(ToolView parent)
    {
        _parent = parent;
        _view = parent._view._tool2d;
        _drawTmpListView = new DrawTmpListView(parent);
       
        _view._scrollbar._btnCreate.onClick.Add(OnCreateFrame);

        _view._scrollbar._CanvasCtr.onChanged.Add(() =>
        {
            // The template list is hidden on every switch, and only index 4 calls its Update.
            // Index 0, or any index outside 1 to 4, dispatches nothing.
            _drawTmpListView.Hide();

            switch (_view._scrollbar._CanvasCtr.selectedIndex)
            {
                case 1:
                    App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.DrawLine));
                    break;
                case 2:
                    App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.EditLine));
                    break;
                case 3:
                    App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.CanvasDrag));
                    break;
                case 4:
                    _drawTmpListView.Update();
                    break;
                default:
                    break;
            }
        });
        
    }

    public void OnCreateFrame()
    {
        // Returns silently when there is no current house or no line has been drawn, and shows a
        // dialog when the outline is not closed.
        if (SunHouseBean.Cur() == null)
        {
            return;
        }
        if (SunHouseBean.Cur().CanvasBean.CanvasLineBeans.Count == 0)
        {
            return;
        }
            
        if (!SunHouseBean.Cur().CanvasBean.IsClose())
        {
            App.ShowDilog("请确保户型闭合");
            return;
        }
        var heightView = UIManager<HeightView>.ShowView();
        heightView.OnConfirm = (float height) =>
        {
            //关闭框选
            App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
            
            // First the selection is cleared and the parent's function controller moves to index
            // 2. Then the canvas is removed and the house is initialised with the confirmed
            // height.
            _parent._view._FunctionChange.selectedIndex = 2;
            App.Dispatch(new CanvasEvent(CanvasEvent.Type.Remove));

            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Init, height));
            
        };
    }
}
