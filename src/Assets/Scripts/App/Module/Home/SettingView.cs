/*
 * Builds the settings panel from the Design UI package and keeps its toggles and two three-step
 * selectors in step with App.Data.SettingData. Awake creates the view and wires each control so
 * that changing it either writes straight into the settings store or dispatches a visibility
 * event. OnEnable then calls UpdateView to copy the stored values back into the controls. The
 * report-picture button captures the main camera, plus a camera on its first child if there is
 * one, into a new file and records that path on the current sun house. The full-screen button
 * hides the whole UI until a registered mouse callback shows it again.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using Assets.Scripts.App.Scene;
using Design;
using SunHouse.Event;
using UnityEngine;
using FairyGUI;


namespace Assets.Scripts.App.Module.Home
{
    using App = Assets.Scripts.App.Core.App;
    /// <summary>
    /// VertexScalCtr, LineWidthCtr, UpdateView and GetUIInstance all read through _view, which only
    /// exists after Awake has run.
    /// </summary>
    class SettingView : BaseView
    {
        private UISettingView _view;
        public List<HomeBean> List; //组件列表

        #region  标注配置数据

        /// <summary>
        /// The three scales map one-to-one onto indices 0, 1 and 2 of the scaleCtr controller on
        /// _vertexScale. Awake saves a scale by index and UpdateView restores the index by exact
        /// value, so changing a constant changes both directions.
        /// </summary>
        const float VertexScale1 = 0.3f;  //顶点尺寸系数
        const float VertexScale2 = 0.5f;  //顶点尺寸系数
        const float VertexScale3 = 1.0f;  //顶点尺寸系数

        /// <summary>
        /// The three widths map onto indices 0, 1 and 2 of the scaleCtr controller on _lineWidth,
        /// in the same way as the vertex scales.
        /// </summary>
        const float LineWidth1 = 2.0f;   //加粗线宽  
        const float LineWidth2 = 3.0f;   //加粗线宽  
        const float LineWidth3 = 5.0f;   //加粗线宽  

        #endregion


        static Action ayu;
        public SettingView()
        {
            
        }

        protected override void Awake() {
            // The package is added and the binder run before CreateInstance, so the generated
            // component class can be created from it.
            UIPackage.AddPackage("UI/Design");
            DesignBinder.BindAll();
            _view = UISettingView.CreateInstance();
            GRoot.inst.AddChild(_view);
            AddMask();


            // Each dimension button dispatches its own selected state as the visibility flag, one
            // event type for length dimensions and one for text dimensions.
            _view._btnShowDimension.onClick.Add(() => {
                App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.SetVisable, _view._btnShowDimension.selected));
            });


            _view._btnShowTextDimension.onClick.Add(() => {
                App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.SetVisable, _view._btnShowTextDimension.selected));
            });

            // For example, picking index 1 saves 0.5. Any index outside 0 to 2 falls to default
            // and leaves the stored scale as it was.
            VertexScalCtr.onChanged.Add(() => {
                switch (VertexScalCtr.selectedIndex) {
                    case 0:
                        App.Data.SettingData.SaveVertexScale(VertexScale1);
                        break;
                    case 1:
                        App.Data.SettingData.SaveVertexScale(VertexScale2);
                        break;
                    case 2:
                        App.Data.SettingData.SaveVertexScale(VertexScale3);
                        break;
                    default:
                        break;
                }
            });

            // For example, index 2 saves a line width of 5.0. Other indices save nothing.
            LineWidthCtr.onChanged.Add(() => {
                switch (LineWidthCtr.selectedIndex) {
                    case 0:
                        App.Data.SettingData.SaveBiaozhuLineWidth(LineWidth1);
                        break;
                    case 1:
                        App.Data.SettingData.SaveBiaozhuLineWidth(LineWidth2);
                        break;
                    case 2:
                        App.Data.SettingData.SaveBiaozhuLineWidth(LineWidth3);
                        break;
                    default:
                        break;
                }
            });



            _view._btnFullScreen.onClick.Add(OnFullScreen);
            _view._btnShowCacheTip.onClick.Add(OnShowCacheTip);
            _view._btnReportPic.onClick.Add(OnReportPic);
            _view._btnGlassEnv.onClick.Add(OnGlassEnv);
            _view._btnShadow.onClick.Add(OnShadow);
            _view._btnLight.onClick.Add(OnLight);
            base.Awake();
        }

		/// <summary>
		/// The glass, shadow and light handlers copy the button's selected state straight into the
		/// matching SettingData property, which UpdateView reads back.
		/// </summary>
		void OnGlassEnv(EventContext context) {
            App.Data.SettingData.EnableGlassEnv = _view._btnGlassEnv.selected;
		}

        void OnShadow(EventContext context) {
            App.Data.SettingData.EnableShadow = _view._btnShadow.selected;
        }

        void OnLight(EventContext context) {
            App.Data.SettingData.EnableLight = _view._btnLight.selected;
        }

        void OnReportPic(EventContext context) {
            // A new GUID per capture gives every report picture its own .jpg name in the report
            // picture folder.
            string path = PathManager.ReportPicPath() + System.Guid.NewGuid() + ".jpg";

            Debug.LogError(path);
            // The main camera's first child is checked for a second Camera so both are captured
            // together. When that child has no Camera, only the main camera goes into the array.
            Transform tt = Camera.main.transform.GetChild(0);
            Camera friend = null;

            if(tt != null) {
                friend = tt.GetComponent<Camera>();
            }

            List<Camera> cams = new List<Camera> { Camera.main} ;

            if(friend != null) {
                cams.Add(friend);
            }


            SingletonBehaviour<DesignScene>.instance.CaptureCamera(cams.ToArray(), RectExtension.FullScree(), path);

            // The path is stored on the current sun house only after the capture call returns. The
            // message is then shown and the panel closes.
            App.Data.SunHouseData.CurSunHouse.ReportPicPath = path;
            App.ShowMsg("报表图片已替换");
            CloseView();
        }

        void OnShowCacheTip(EventContext context) {
            App.Data.SettingData.SetShowCacheTip(_view._btnShowCacheTip.selected);
        }


        /// <summary>
        /// Nothing changes until the dialog runs the action. The action closes this panel and hides
        /// GRoot. It also creates a temporary GameObject whose second registered callback shows
        /// GRoot again and destroys that object.
        /// </summary>
        void OnFullScreen(EventContext context) {
            Action action = () => {
                CloseView();
                GRoot.inst.visible = false;
                GameObject doubleObj = new GameObject("双击检测");
                MouseResponseManager.Register(doubleObj, () => {

                }, () => {
                    GRoot.inst.visible = true;
                    GameObject.DestroyObject(doubleObj);
                });
            };

            App.ShowDilog("双击屏幕退出全屏", action, null, string.Empty, (int)DialogStyle.FloatWindow);
        }

        /// <summary>
        /// Both selectors use a controller named scaleCtr, looked up on every access instead of
        /// being cached.
        /// </summary>
        Controller VertexScalCtr {
            get {
                return _view._vertexScale.GetController("scaleCtr");
            }
        }

        Controller LineWidthCtr {
            get {
                return _view._lineWidth.GetController("scaleCtr");
            }
        }

        public void OnEnable() {
            UpdateView();
        }


        /// <summary>
        /// Values are compared by exact float equality, so a stored 0.5 selects index 1. A value
        /// matching none of the constants leaves the controller's selection unchanged.
        /// </summary>
        public void UpdateView() {
            {
                float scale = App.Data.SettingData.GetVertexScale();
                if (scale == VertexScale1) {
                    VertexScalCtr.selectedIndex = 0;
                }
                if (scale == VertexScale2) {
                    VertexScalCtr.selectedIndex = 1;
                }
                if (scale == VertexScale3) {
                    VertexScalCtr.selectedIndex = 2;
                }
            }

            {
                float width = App.Data.SettingData.GetBiaozhuLineWidth();
                if (width == LineWidth1) {
                    LineWidthCtr.selectedIndex = 0;
                }
                if (width == LineWidth2) {
                    LineWidthCtr.selectedIndex = 1;
                }
                if (width == LineWidth3) {
                    LineWidthCtr.selectedIndex = 2;
                }
            }

            // Each toggle is restored from the same SettingData member its click handler writes.
            _view._btnShowCacheTip.selected = App.Data.SettingData.GetShowCacheTip();
            _view._btnGlassEnv.selected = App.Data.SettingData.EnableGlassEnv;

            _view._btnShadow.selected = App.Data.SettingData.EnableShadow;
            _view._btnLight.selected = App.Data.SettingData.EnableLight;

        }

        /// <summary>
        /// This returns the component created in Awake, so it is null before Awake.
        /// </summary>
        protected override GComponent GetUIInstance() {
            return _view;
        }
    }
}
