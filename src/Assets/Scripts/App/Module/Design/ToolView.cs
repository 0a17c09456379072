/*
 * Builds and drives the design screen's top-level toolbar. Awake loads the FairyGUI package and
 * creates the UIToolView. It attaches the view to GRoot, builds the 3D and 2D sub-panels that read
 * this component's _view, and wires each button. A button either dispatches an App event or edits
 * the current SunHouseBean directly, as copy and paste of planes and undo and redo do. Start then
 * picks the function tab from the current house: no house, frame creation, or canvas. Save and
 * home navigation share a check on the record's creator, and otherwise branch on
 * SunHouseData.NeedSave.
 */
using System;
using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.App.Module.Home.Event;
using Assets.Scripts.App.Scene;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.App.Module.Design
{
    public class ToolView : BaseView
    {

        /// <summary>
        /// Root FairyGUI component for the toolbar. Awake creates it, GetUIInstance returns it, and
        /// the sub-panel constructors read it, so it stays null until Awake has run.
        /// </summary>
        public global::Design.UIToolView _view;
        public Tool3dView Tool3dView;
        public Tool2dView Tool2dView;

        public ToolView() { }

        /// <summary>
        /// Hands the base class the toolbar component built in Awake.
        /// </summary>
        protected override FairyGUI.GComponent GetUIInstance()
        {
            return _view;
        }

        /// <summary>
        /// Pairs with the AddPackage call in Awake and drops the UI/Design package when this
        /// component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            UIPackage.RemovePackage("UI/Design");
        }

        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Design");
            // Bindings are registered before CreateInstance so that the created object is the
            // generated UIToolView type, with its named children filled in.
            global::Design.DesignBinder.BindAll();
            _view = global::Design.UIToolView.CreateInstance();
            GRoot.inst.AddChild(_view);
            // base.Awake runs only after _view exists and is on the stage, so GetUIInstance
            // already returns it at this point.
            base.Awake();
            // The sub-panels are built after _view because Tool3dView's constructor reads
            // parent._view._tool3d.
            this.Tool3dView = new Tool3dView(this);
            this.Tool2dView = new Tool2dView(this);
            _view._btnClear.onClick.Add(() =>
            {
                // Loads the prefab from a Resources folder and instantiates a fresh copy on every
                // click. Nothing here removes copies made by earlier clicks.
                UnityEngine.Object g1 = UnityEngine.Resources.Load("Prefab/RainPro-FPSPlayer");
                UnityEngine.Object.Instantiate(g1);
            });
            _view._btnHome.onClick.Add(OnTurnHome);
            // The toolbar starts on tab 0. Start later moves it to tab 1 or 2 when a current house
            // exists.
            this._view._FunctionChange.SetSelectedIndex(0);
            this._view._btnNew.onClick.Add(OnNewHouse);
            this._view._btnShare.onClick.Add(OnShare);
            this._view._btnDelete.onClick.Add(() =>
            {
                App.Core.App.Dispatch(new global::SunHouse.Event.DeleteEvent(global::SunHouse.Event.DeleteEvent.Type.Globle));
            });
            this._view._btnSave.onClick.Add(OnSave);
            // Writes the toggle state straight into the shared settings. OnVertexVisibleChanged
            // handles the opposite direction.
            this._view._btnVertexVisible.onChanged.Add(() =>
            {
                bool selected = this._view._btnVertexVisible.selected;
                App.Core.App.Data.SettingData.VertexVisible = selected;
            });
            this._view._btnSetting.onClick.Add(() =>
                {
                    App.Core.UIManager<Assets.Scripts.App.Module.Home.SettingView>.ShowView();
                });

            this._view._btnUndo.onClick.Add(() =>
                {
                    // Undo and its ShortcutsEvent run only when the manager has something to undo,
                    // so listeners are told only after a real change. The redo handler below
                    // follows the same pattern.
                    if (UndoMethods.UndoRedoManager.Instance().HasUndoOperations)
                    {
                        UndoMethods.UndoRedoManager.Instance().Undo();
                        App.Core.App.Dispatch(new ShortcutsEvent(ShortcutsEvent.Type.Undo));
                    }
                });
            this._view._btnRedo.onClick.Add(() =>
                {
                    if (UndoMethods.UndoRedoManager.Instance().HasRedoOperations)
                    {
                        UndoMethods.UndoRedoManager.Instance().Redo();
                        App.Core.App.Dispatch(new ShortcutsEvent(ShortcutsEvent.Type.Redo));
                    }
                });
            this._view._btnCopy.onClick.Add(() =>
                {
                    // Copying needs a selected plane whose CCModelPath is not empty. Otherwise a
                    // message is shown and CopyPlane keeps its earlier value.
                    if (global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane == null)
                    {
                        App.Core.App.ShowMsg("请选择复制平面");
                        return;
                    }
                    if (global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane.CCModelPath.Equals(string.Empty))
                    {
                        App.Core.App.ShowMsg("请选择已填充平面");
                        return;
                    }
                    App.Core.App.ShowMsg("复制成功");
                    // CopyPlane holds the selected plane object itself, not a snapshot, so later
                    // edits to that plane still show up at paste time.
                    global::SunHouse.Bean.SunHouseBean.Cur().CopyPlane = global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane;
                });
            this._view._btnPaste.onClick.Add(() =>
                {
                    if (global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane == null)
                    {
                        App.Core.App.ShowMsg("请选择粘贴平面");
                        return;
                    }
                    // Pasting needs a selected target, a stored source and the same corner-vertex
                    // count on both. For example, a four-corner source cannot be pasted onto a
                    // three-corner target.
                    if (global::SunHouse.Bean.SunHouseBean.Cur().CopyPlane == null)
                    {
                        App.Core.App.ShowMsg("请选择复制平面");
                        return;
                    }
                    if (global::SunHouse.Bean.SunHouseBean.Cur().CopyPlane.GetCornelVertex().Count != global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane.GetCornelVertex().Count)
                    {
                        App.Core.App.ShowMsg("请确保边数相同");
                        return;
                    }
                    // Links the target to the copied model by setting SoucePlaneGUID to the
                    // source's CCModelGUID before SetDesignCCData(false) runs. When the paste
                    // succeeds, the selection is cleared.
                    SunHouseHelper.IsCreateFrameWindowsDB = true;
                    global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane.SoucePlaneGUID = global::SunHouse.Bean.SunHouseBean.Cur().CopyPlane.CCModelGUID;
                    if (global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane.CanEditWithCC()) {
                        global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane.SetDesignCCData(false);
                        global::SunHouse.Bean.SunHouseBean.Cur().SelectPlane = null;
                    }
                    else {
                        App.Core.App.ShowMsg("当前平面暂不支持编辑");
                    }
                }
            );
        }

        /// <summary>
        /// Keeps the toggle in step with a vertex-visibility change made elsewhere. It writes
        /// selected only when that differs from the requested value.
        /// </summary>
        internal void OnVertexVisibleChanged(bool visible)
        {
            bool selected = this._view._btnVertexVisible.selected;
            if (selected != visible)
            {
                this._view._btnVertexVisible.selected = visible;
            }
        }

        /// <summary>
        /// Opens NewHouseView. The house is created only when that view calls the confirm action
        /// with a name and a customer id.
        /// </summary>
        private void OnNewHouse(EventContext context)
        {
            Action newAction = () =>
            {
                NewHouseView newHouseView = App.Core.UIManager<NewHouseView>.ShowView();

                Action<string, int> confirmAction = (houseName, customerId) =>
                {
                    // The house is created with a fixed default name, which the entered name
                    // replaces right away. The old sun house and canvas are removed before the new
                    // canvas is created, and the view then switches to tab 1 with both scrollbars
                    // reset to index 0.
                    global::SunHouse.Bean.SunHouseBean bean = App.Core.App.Data.SunHouseData.CreateHouse("未命名");
                    bean.Name = houseName;
                    bean.CustomerId = customerId;
                    App.Core.App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Remove));
                    App.Core.App.Dispatch(new CanvasEvent(CanvasEvent.Type.Remove));
                    App.Core.App.Dispatch(new CreateCanvasEvent(CreateCanvasEvent.Type.CreateCanvas, bean.CanvasBean));
                    _view._FunctionChange.selectedIndex = 1;
                    _view._tool2d._scrollbar._CanvasCtr.selectedIndex = 0;
                    _view._tool3d._scrollbar._DesignCtr.selectedIndex = 0;
                    _view._FunctionChange.selectedIndex = 1;
                    App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
                };
                newHouseView.SetOnConfirm(confirmAction);
            };

            if (App.Core.App.Data.SunHouseData.NeedSave())
            {
                newAction();
            }
            else
            {
                newAction();
            }
        }

        private void OnShare(EventContext context)
        {
            App.Core.App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.ExportObj));
        }

        /// <summary>
        /// A house whose record creator differs from the logged-in user can only be viewed. A
        /// message is shown and nothing is stored.
        /// </summary>
        private void OnSave(EventContext context)
        {
            try
            {
                if (App.Core.App.Data.RecordData.CurRecord.ServerRecordData.creator != null && App.Core.App.Data.RecordData.CurRecord.ServerRecordData.creator.id != SunHouseHelper.userInfo.id)
                {
                    App.Core.App.ShowMsg("好友或经销商发送的阳光房，您只能浏览，不能保存！");
                    return;
                }
            }
            catch (NullReferenceException e)
            {
                // A null anywhere along the record and user chain lands here. The exception is
                // only logged, and saving goes on as if the house belonged to the user.
                Debug.LogError("仅打印的异常" + e.ToString());
            }
            if (App.Core.App.Data.SunHouseData.NeedSave())
            {
                // Everything is deselected first. The factory unloads and the Store event run
                // later, through a ScheduleOnce with a delay of 300.
                App.Core.App.Dispatch(new global::SunHouse.Event.SelectEvent(global::SunHouse.Event.SelectEvent.Type.UnSelectAll));
                App.Core.App.Schedule.ScheduleOnce(300, () =>
                {
                    EnvironmentModelFactory.UnLoad();
                    Assets.House.Scripts.Utils.DecorationModel.DecorationModelFactory.UnLoad();
                    SkyFactory.UnLoad();
                    App.Core.App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Store, global::SunHouse.Bean.SunHouseBean.Cur()));
                });
            }
            else
            {
                // When there is nothing to save, the save button simply returns home.
                App.Core.App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME));
            }



        }


        /// <summary>
        /// Announces the create op, then picks the tab from the current house. No house gives tab
        /// 0. A house with CreateFrame set gives tab 2, with the 2D camera off and the sun house
        /// built. Any other house gives tab 1, with its canvas built.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            App.Core.App.Dispatch(new CreateSunHouseOpEvent(CreateSunHouseOpEvent.Type.CreateSunHouseOp));
            global::SunHouse.Bean.SunHouseBean info = global::SunHouse.Bean.SunHouseBean.Cur();

            if (info == null)
            {
                _view._FunctionChange.selectedIndex = 0;
                return;
            }
            if (info.CreateFrame)
            {
                _view._FunctionChange.selectedIndex = 2;
                SingletonBehaviour<DesignScene>.instance.Activity2DCamera(false);
                App.Core.App.Dispatch(new global::SunHouse.Event.CreateSunHouseEvent(global::SunHouse.Event.CreateSunHouseEvent.Type.CreateSunHouse, info));
            }
            else
            {
                _view._FunctionChange.selectedIndex = 1;
                App.Core.App.Dispatch(new CreateCanvasEvent(CreateCanvasEvent.Type.CreateCanvas, info.CanvasBean));
            }
        }

        /// <summary>
        /// The quit prompt is skipped when the record belongs to another user. Otherwise QuitView
        /// appears only when SunHouseData reports unsaved changes, and nulls in the record chain
        /// are logged and ignored as in OnSave.
        /// </summary>
        private void OnTurnHome(EventContext context)
        {
            try
            {
                if (App.Core.App.Data.RecordData.CurRecord.ServerRecordData.creator != null && App.Core.App.Data.RecordData.CurRecord.ServerRecordData.creator.id != SunHouseHelper.userInfo.id)
                {
                    App.Core.App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME));
                    return;
                }
            }
            catch (NullReferenceException e)
            {
                Debug.Log("No Current Record or Record Creator" + e.ToString());
            }
            if (App.Core.App.Data.SunHouseData.NeedSave())
            {
                App.Core.UIManager<QuitView>.ShowView();
            }
            else
            {
                App.Core.App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME));
            }
        }
        /// <summary>
        /// Reads Resources/Txt/&lt;path&gt; as text with Encoding.Default and splits it on '\n'.
        /// The asset must exist. A trailing newline leaves a final empty entry, so "a\nb\n" gives
        /// ["a", "b", ""].
        /// </summary>
        public string[] GetAllTxtNames(string path)
        {
            TextAsset t1 = Resources.Load<TextAsset>("Txt/" + path);
            string t1new = System.Text.Encoding.Default.GetString(t1.bytes);

            return t1new.Split('\n');
        }
    }
}
