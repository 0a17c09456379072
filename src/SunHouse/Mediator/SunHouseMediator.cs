/*
 * Routes house-level events to the single SunHouseView. Most handlers pass the event's object, or
 * the whole event, straight to a matching method on the view that adds a new element to the house
 * root. SunHouseEvent covers removal, OBJ export and report visibility. Removal also resets undo
 * history, the active tool and the 3D camera before the view is disposed. No handler filters by
 * bean, so every event of a registered type reaches the view.
 */
using SunHouse.Event;
using SunHouse.View;

namespace SunHouse.Mediator
{
    public class SunHouseMediator : BaseMediator
    {
        [Inject] public SunHouseView SunHouseView;

        public override void Initialize()
        {
            AddContextListener<SunHouseEvent>(SunHouseEvent.Type.Remove, OnRemove);
            AddContextListener<SunHouseEvent>(SunHouseEvent.Type.Visible4Report, OnVisible4Report);
            // Beams, vertices and planes use their own event types with dedicated payload fields
            // (LiangObj, VertexObj, PlaneObj). The other elements share AddObject2RootEvent and
            // are told apart by its Type.
            AddContextListener<AddLiang2RootEvent>(AddLiang2RootEvent.Type.AddLiang2Root, OnAddLiang2Root);
            AddContextListener<AddVertex2RootEvent>(AddVertex2RootEvent.Type.AddVertex2Root, OnAddVertex2Root);
            AddContextListener<AddPlane2RootEvent>(AddPlane2RootEvent.Type.AddPlane2Root, OnAddPlane2Root);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.Flume, OnAddFlume2Root);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.Downpipe, OnAddDownpipe2Root);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.Wall, OnAddWall2Root);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.Decoration, OnAddDecoration2Root);
            // Custom flow paths and custom textures receive the whole event rather than evt.Obj,
            // so the view reads what it needs from the event itself.
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.CustomFlowPath, OnAddCustomFlowPath);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.Dimension, OnAddDimension2Root);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.CustomTexture, OnAddCustomTexture);
            // Environment objects arrive through EnvironmentEvent.Add2HouseRoot rather than
            // AddObject2RootEvent.
            AddContextListener<EnvironmentEvent>(EnvironmentEvent.Type.Add2HouseRoot, OnAddEnv);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.VText, OnAddVText);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.TextDimension, OnAddTextDimension);
            AddContextListener<AddObject2RootEvent>(AddObject2RootEvent.Type.Stairs, OnAddStair2Root);
            AddContextListener<SunHouseEvent>(SunHouseEvent.Type.ExportObj, OnExportObj);
            base.Initialize();
        }

        private void OnExportObj(SunHouseEvent obj)
        {
            SunHouseView.ExportObj();
        }

        private void OnVisible4Report(SunHouseEvent obj)
        {
            // obj.Activity is forwarded as the visibility flag for report mode.
            SunHouseView.Visible4Report(obj.Activity);
        }

        private void OnAddVText(AddObject2RootEvent obj)
        {
            SunHouseView.AddVText(obj.Obj);
        }

        private void OnAddCustomTexture(AddObject2RootEvent obj)
        {
            SunHouseView.AddCustomTexture(obj);
        }

        private void OnAddTextDimension(AddObject2RootEvent evt)
        {
            SunHouseView.AddTextDimension(evt.Obj);
        }

        private void OnAddCustomFlowPath(AddObject2RootEvent obj)
        {
            SunHouseView.AddCustomFlowPath(obj);
        }

        private void OnRemove(SunHouseEvent obj)
        {
            // Teardown runs in this order: the undo history is cleared, ActivityNothing is
            // dispatched, and the 3D camera is switched off through the DesignScene singleton.
            // Only after these steps is the view disposed.
            UndoMethods.UndoRedoManager.Instance().Clear();
            Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            Assets.Scripts.App.Scene.DesignScene.instance
                .Activity3DCamera(false);
            SunHouseView.Dispose();
        }

        private void OnAddEnv(EnvironmentEvent obj)
        {
            SunHouseView.OnAddEnv(obj.Obj);
        }

        private void OnAddWall2Root(AddObject2RootEvent evt)
        {
            SunHouseView.AddWall(evt.Obj);
        }

        private void OnAddPlane2Root(AddPlane2RootEvent obj)
        {
           SunHouseView.AddPlane(obj.PlaneObj);
        }

        private void OnAddVertex2Root(AddVertex2RootEvent obj)
        {
            SunHouseView.AddVertex(obj.VertexObj);
        }

        private void OnAddLiang2Root(AddLiang2RootEvent evt)
        {
            SunHouseView.AddLiang(evt.LiangObj);
        }

        private void OnAddFlume2Root(AddObject2RootEvent evt)
        {
            SunHouseView.AddFlume(evt.Obj);
        }
        
        private void OnAddDownpipe2Root(AddObject2RootEvent evt)
        {
            SunHouseView.AddDownpipe(evt.Obj);
        }
        
        private void OnAddStair2Root(AddObject2RootEvent evt)
        {
            SunHouseView.AddStair(evt.Obj);
        }

        private void OnAddDecoration2Root(AddObject2RootEvent evt)
        {
            SunHouseView.AddDecoration(evt.Obj);
        }

        private void OnAddDimension2Root(AddObject2RootEvent evt)
        {
            SunHouseView.AddDimension(evt.Obj);
        }
    }
}
