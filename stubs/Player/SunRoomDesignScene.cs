// The sunroom app's window designer scene (stands in for the Unity scene the host loads), SunRoomDesign: see SunroomScenes.cs.
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class SunroomScenes
    {
        /// <summary>
        /// The window designer's scene, loaded beside the DesignScene: "SunRoomDesign" with SunHouseBootstrap (its context
        /// view) and under it the objects its inspector fields name: the drawing root "3D" (CCSHCenterView, SHDesignCanvas,
        /// ComExport), the 2D camera (the main camera here, orthographic), the 3D camera, the capture camera, the EventSystem, the
        /// canvas with its raycaster, and on the canvas the backdrop, the reset and save confirmations, the window-data
        /// progress, the 2D/3D switch, the top bar (Reload, Save, Back), the Undo, Redo and Delete tools, the modify
        /// button and the frame-size panel; beside them the part loader (CCOpeEleSunHouseView) and the click caster.
        /// </summary>
        static void SunRoomDesign(Scene scene)
        {
            GameObject root = new GameObject("SunRoomDesign");
            root.SetActive(false);
            SceneManager.MoveGameObjectToScene(root, scene);
            var bootstrap = root.AddComponent<SunHouseBootstrap>();

            bootstrap.RootGroup = Child(root, "3D", typeof(CCSHCenterView), typeof(SHDesignCanvas), typeof(ComExport));
            bootstrap.CCCenterView = bootstrap.RootGroup.GetComponent<CCSHCenterView>();
            bootstrap.CameraTwo = Child(root, "CameraTwo", typeof(Camera)).GetComponent<Camera>();
            bootstrap.CameraTwo.tag = "MainCamera";
            bootstrap.CameraTwo.orthographic = true;
            bootstrap.CameraThreeObject = Child(root, "CameraThree", typeof(Camera));
            bootstrap.CameraThree = bootstrap.CameraThreeObject.GetComponent<Camera>();
            bootstrap.CCcaptureCameraView = Child(root, "CaptureCamera", typeof(Camera), typeof(CCSHCaptureView)).GetComponent<CCSHCaptureView>();
            bootstrap.UIEventSystem = Child(root, "EventSystem", typeof(UnityEngine.EventSystems.EventSystem)).GetComponent<UnityEngine.EventSystems.EventSystem>();
            bootstrap.CCOpeEleSunHouseView = Child(root, "SunHouseOpe", typeof(CCOpeEleSunHouseView)).GetComponent<CCOpeEleSunHouseView>();
            Child(root, "RayCast", typeof(CCSHRayCastView));
            GameObject canvas = Child(root, "Canvas", typeof(Canvas), typeof(GraphicRaycaster));
            bootstrap.UIGraphicRaycaster = canvas.GetComponent<GraphicRaycaster>();

            bootstrap.BackgroundPanel = Child(canvas, "BackgroundPanel", typeof(Button), typeof(CCSHUIBackgroundView));
            bootstrap.ResetConfirmObject = Child(canvas, "ResetConfirm", typeof(ResetConfirmManager));
            var reset = bootstrap.ResetConfirmObject.GetComponent<ResetConfirmManager>();
            reset.button_Ok = Child(bootstrap.ResetConfirmObject, "Ok", typeof(Button)).GetComponent<Button>();
            reset.button_Cancel = Child(bootstrap.ResetConfirmObject, "Cancel", typeof(Button)).GetComponent<Button>();
            bootstrap.SaveConfirmObject = Child(canvas, "SaveConfirm", typeof(SaveConfirmManager));
            var save = bootstrap.SaveConfirmObject.GetComponent<SaveConfirmManager>();
            save.button_Ok = Child(bootstrap.SaveConfirmObject, "Ok", typeof(Button)).GetComponent<Button>();
            save.button_Cancel = Child(bootstrap.SaveConfirmObject, "Cancel", typeof(Button)).GetComponent<Button>();
            save.addToggle = Child(bootstrap.SaveConfirmObject, "Add", typeof(Toggle)).GetComponent<Toggle>();

            bootstrap.CCOpeEleSunHouseView.WindowDataMgrObject = Child(canvas, "WindowDataMgr", typeof(WindowDataMgr));
            WindowDataMgr data = bootstrap.CCOpeEleSunHouseView.windowDataMgr = bootstrap.CCOpeEleSunHouseView.WindowDataMgrObject.GetComponent<WindowDataMgr>();
            data.processBar = Child(data.gameObject, "ProcessBar", typeof(Image)).GetComponent<Image>();
            data.infoObject = Child(data.gameObject, "Info", typeof(Text));

            bootstrap.CCShowModeView = Child(canvas, "ShowMode", typeof(CCSHShowModeView)).GetComponent<CCSHShowModeView>();
            bootstrap.CCShowModeView.MaskObject = Child(bootstrap.CCShowModeView.gameObject, "Mask");
            bootstrap.CCShowModeView.TwoObject = Child(bootstrap.CCShowModeView.gameObject, "Two", typeof(Button), typeof(Image));
            bootstrap.CCShowModeView.ThreeObject = Child(bootstrap.CCShowModeView.gameObject, "Three", typeof(Button), typeof(Image));

            var top = Child(canvas, "TopManager", typeof(CCSHTopManagerView)).GetComponent<CCSHTopManagerView>();
            top.reloadBtn = Child(top.gameObject, "Reload", typeof(Button)).GetComponent<Button>();
            top.saveBtn = Child(top.gameObject, "Save", typeof(Button)).GetComponent<Button>();
            top.backBtn = Child(top.gameObject, "Back", typeof(Button)).GetComponent<Button>();
            foreach (SHCommandType type in new[] { SHCommandType.Undo, SHCommandType.Redo, SHCommandType.Delete })
            {
                Child(canvas, type.ToString(), typeof(Button), typeof(CCSHOpeEleView)).GetComponent<CCSHOpeEleView>().type = type;
            }

            Child(canvas, "Modification", typeof(Button), typeof(CCSHModificationMgrView));
            bootstrap.ModiFrameValueObject = Child(canvas, "ModiFrameValue", typeof(RectTransform), typeof(CCSHUIFrameValueView));
            var frameValue = bootstrap.ModiFrameValueObject.GetComponent<CCSHUIFrameValueView>();
            frameValue.ValueObject = Child(frameValue.gameObject, "Value", typeof(InputField));
            frameValue.SubmitObject = Child(frameValue.gameObject, "Submit", typeof(Button));
            frameValue.CancelObject = Child(frameValue.gameObject, "Cancel", typeof(Button));
            frameValue.InfoText = Child(frameValue.gameObject, "Info", typeof(Text)).GetComponent<Text>();
            root.SetActive(true);
        }
    }
}
