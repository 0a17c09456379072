/*
 * Keeps one plane view in step with context events. Each plane-specific handler first compares the
 * event's plane bean with the injected view's bean by reference, so only the mediator bound to
 * that plane reacts. Texture and visibility handlers branch on IsCoplanar: non-coplanar planes go
 * to the HuMian view methods and coplanar ones to the plain methods. Selection lives on the bean's
 * Select flag. OnSelect and UnSelect set that flag, and OnMoveEnd reads it to turn a finished drag
 * into a MovePlaneEvent. Beam changes reach the plane through OnLiangChange, which rebuilds the
 * model when the plane contains the changed beam.
 */
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

namespace SunHouse.Mediator
{
    public class PlaneMediator : BaseMediator
    {
        /// <summary>
        /// The identity of this view's SunHousePlaneBean decides which events the mediator acts on,
        /// and the selection flag lives on that bean.
        /// </summary>
        [Inject] public SunHousePlaneView SunHousePlaneView;

        public override void Initialize()
        {
            // LiangChanged carries a beam, not a plane, so OnLiangChange matches with
            // ContainsLiang instead of reference equality.
            AddContextListener<LiangChangedEvent>(LiangChangedEvent.Type.LiangChanged,
                OnLiangChange);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.UpdatePlane,
                OnUpdatePlane);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.ChangeCCModelAngelScale,
                OnChangeCCModelAngelScale);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.ChangeWallTexture,
                OnChangeWallTexture);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.ChangeLqwTexture, OnChangeLqwTexture);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.ChangeSlantTexture,
                OnChangeSlantTexture);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.ClearHuMianModel,
                OnClearHuMianModel);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.VisibleLqw, ShowLqw);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.VisibleSlant, ShowSlant);
            AddContextListener<UpdatePlaneEvent>(UpdatePlaneEvent.Type.ChangeFloorTexture,
                OnChangeFloorTexture);
            AddContextListener<RemovePlaneEvent>(RemovePlaneEvent.Type.RemovePlane, OnRemovePlane);
            AddContextListener<SelectEvent>(SelectEvent.Type.SelectPlane, OnSelect);
            AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, UnSelect);
            AddContextListener<MoveEvent>(MoveEvent.Type.End, OnMoveEnd);
            AddContextListener<ChangeCCModelMatEvent>(ChangeCCModelMatEvent.Type.ChangeCCModelMat,
                OnChangeCCModelMat);
            AddContextListener<UpdateCCModelEvent>(UpdateCCModelEvent.Type.UpdateCCModel,
                OnUpdateCCModel);
            AddContextListener<ShowCreateRoofDirectionEvent>(ShowCreateRoofDirectionEvent.Type.ShowDirection,
                OnShowCreateRoofDirection);
            // Roof and stair UnShow events both bind to methods named OnUnShowDirection; the event
            // type argument picks the overload, so roof events reach the first and stair events
            // the second.
            AddContextListener<ShowCreateRoofDirectionEvent>(ShowCreateRoofDirectionEvent.Type.UnShowDireciton,
                OnUnShowDirection);
            AddContextListener<ShowCreateStairDirectionEvent>(ShowCreateStairDirectionEvent.Type.ShowDirection,
                OnShowCreateStairDirection);
            AddContextListener<ShowCreateStairDirectionEvent>(ShowCreateStairDirectionEvent.Type.UnShowDirection,
                OnUnShowDirection);
            base.Initialize();
        }

        private void OnChangeFloorTexture(UpdatePlaneEvent obj)
        {
            // A matching non-coplanar plane takes the HuMian floor path. A coplanar plane falls
            // through to the else-if, which repeats the reference check, so events for other
            // planes do nothing in either branch.
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean)
                && (!SunHousePlaneView.SunHousePlaneBean.IsCoplanar()))
            {
                SunHousePlaneView.UpdateHuMianFloorTexture();
            }
            else if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.UpdateFloorTexture();
            }
        }

        private void ShowLqw(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.UpdateLwq();
            }
        }

        private void ShowSlant(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                // This is the same split as OnChangeSlantTexture with the condition inverted:
                // non-coplanar planes go to UpdateHuSlantTexture.
                if (!obj.SunHousePlaneBean.IsCoplanar())
                {
                    SunHousePlaneView.UpdateHuSlantTexture();
                }
                else
                {
                    SunHousePlaneView.UpdateSlantTexture();
                }
            }
        }

        private void OnChangeLqwTexture(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean)
                && (!SunHousePlaneView.SunHousePlaneBean.IsCoplanar()))
            {
                SunHousePlaneView.UpdateHuMianLiQingWaTexture();
            }
            else if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.UpdateLiQingWaTexture();
            }
        }

        private void OnChangeSlantTexture(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                if (obj.SunHousePlaneBean.IsCoplanar())
                {
                    SunHousePlaneView.UpdateSlantTexture();
                }
                else
                {
                    SunHousePlaneView.UpdateHuSlantTexture();
                }
            }
        }

        private void OnClearHuMianModel(UpdatePlaneEvent obj)
        {
            // Only non-coplanar planes clear anything; for a matching coplanar plane the event is
            // ignored.
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean)
                && (!SunHousePlaneView.SunHousePlaneBean.IsCoplanar()))
            {
                SunHousePlaneView.CleadHuMianModel();
            }
        }

        private void OnChangeWallTexture(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean)
                && (!SunHousePlaneView.SunHousePlaneBean.IsCoplanar()))
            {
                SunHousePlaneView.UpdateHuMianWallTexture();
            }
            else if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.UpdateWallTexture();
            }
        }

        private void OnChangeCCModelAngelScale(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                // The new value is read from the bean, not the event, so the sender must store
                // CCModelAngelScale on the bean before dispatching.
                SunHousePlaneView.ChangeCCModelAngelScale(obj.SunHousePlaneBean.CCModelAngelScale);
            }
        }

        private void OnUpdateCCModel(UpdateCCModelEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.LoadCCModel(null);
            }
        }

        private void OnShowCreateRoofDirection(ShowCreateRoofDirectionEvent evt)
        {
            if (ReferenceEquals(evt.PlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                // ParamIndex is passed to the view unchanged.
                SunHousePlaneView.ShowHuRoofDirectionView(evt.ParamIndex);
            }
        }

        private void OnUnShowDirection(ShowCreateRoofDirectionEvent evt)
        {
            if (ReferenceEquals(evt.PlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.UnShowHuRoofDirectionView();
            }
        }

        private void OnChangeCCModelMat(ChangeCCModelMatEvent obj)
        {
            if (ReferenceEquals(obj.SunHousePlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                // A CC model material change refreshes through UpdateLwq, the same call ShowLqw
                // makes for VisibleLqw.
                SunHousePlaneView.UpdateLwq();
            }
        }
        
        private void OnMoveEnd(MoveEvent obj)
        {
            var planeBean = SunHousePlaneView.SunHousePlaneBean;
            // Select is set by OnSelect and cleared by UnSelect; only a selected plane converts
            // the drag into a move.
            if (planeBean.Select)
            {
                // The move is sent as an offset, not a position. A Start of (1,0,1) and a Position
                // of (3,0,1) give (2,0,0) for the MovePlaneEvent handler to apply.
                Dispatch(new MovePlaneEvent(MovePlaneEvent.Type.MovePlane, planeBean, obj.Position - obj.Start));
            }
        }

        private void UnSelect(SelectEvent obj)
        {
            var planeBean = SunHousePlaneView.SunHousePlaneBean;
            // The view is touched only when the flag was set, so planes that were not selected
            // make no Select(false) call on UnSelectAll.
            if (planeBean.Select)
            {
                planeBean.Select = false;
                SunHousePlaneView.Select(false);
            }
        }


        private void OnSelect(SelectEvent obj)
        {
            var planeBean = SunHousePlaneView.SunHousePlaneBean;
            if (ReferenceEquals(planeBean, obj.SunHousePlaneBean))
            {
                planeBean.Select = true;
                SunHousePlaneView.Select(true);
                // The move axis runs from the plane centre along its normal. A centre of (2,0,3)
                // with normal (0,1,0) gives an axis from (2,0,3) to (2,1,3).
                var center = planeBean.Center();
                var move = center + planeBean.Normal();
                Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.UpdateMoveAxis, center,
                    move, false));
            }
            else
            {
                // Every plane that is not the target clears its flag and highlight, so selecting
                // one plane deselects the others.
                planeBean.Select = false;
                SunHousePlaneView.Select(false);
            }
        }

        private void OnRemovePlane(RemovePlaneEvent obj)
        {
            if (ReferenceEquals(SunHousePlaneView.SunHousePlaneBean, obj.SunHousePlaneBean))
            {
                // Only the view whose bean is being removed disposes itself.
                SunHousePlaneView.Dispose();
            }
        }

        private void OnUpdatePlane(UpdatePlaneEvent obj)
        {
            if (ReferenceEquals(SunHousePlaneView.SunHousePlaneBean, obj.SunHousePlaneBean))
            {
                SunHousePlaneView.UpdateModel();
            }
        }

        private void OnLiangChange(LiangChangedEvent evt)
        {
            // Every plane containing the changed beam rebuilds, so one beam change can update
            // several planes. SunHouseLiangMediator.OnVertexChange dispatches this event after a
            // vertex change.
            if(SunHousePlaneView.SunHousePlaneBean.ContainsLiang(evt.SunHouseLiangBean))
            {
                SunHousePlaneView.UpdateModel();
            }
        }

        private void OnShowCreateStairDirection(ShowCreateStairDirectionEvent evt)
        {
            if (ReferenceEquals(evt.PlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.ShowStairDirectionView();
            }
        }

        private void OnUnShowDirection(ShowCreateStairDirectionEvent evt)
        {
            if (ReferenceEquals(evt.PlaneBean, SunHousePlaneView.SunHousePlaneBean))
            {
                SunHousePlaneView.UnShowStairDirectionView();
            }
        }
    }
}
