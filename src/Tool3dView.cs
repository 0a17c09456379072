/*
 * Wires the 3D design panel, a sub-panel of ToolView, to App events and scene objects. The
 * constructor takes its UI from the parent's _view._tool3d, creates the decoration and text-style
 * list views, and registers every handler. Controller tabs map their selected index to a
 * SunHouseOp or to a DesignCtr page, and buttons either open other views or switch the scene into
 * a temporary mode. The gyroscope and sun-light modes hide both this panel and the parent toolbar
 * and change camera or lighting state, and their close handlers undo those changes. Many handlers
 * dispatch ActivityNothing before starting a new op.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

public class Tool3dView
{
    private Assets.Scripts.App.Module.Design.ToolView _parent;
    private Design.UITool3d _view;
    /// <summary>
    /// Animation toggle state sent with DoRotation. It starts false, so the first press sends
    /// "true".
    /// </summary>
    private bool bValue = false;
    public DecorationListView _decorationListView;
    public VTextStyleListView _vtStyleListView;

    public Tool3dView(Assets.Scripts.App.Module.Design.ToolView parent)
    {
        this._parent = parent;
        // Requires the parent's _view to exist already, which ToolView.Awake ensures by creating
        // it before this constructor runs.
        this._view = parent._view._tool3d;
        this._decorationListView = new DecorationListView(parent);
        this._vtStyleListView = new VTextStyleListView(parent);

        // Both list panels start hidden. The furniture and text buttons below each show one list
        // and hide the other.
        this._view._decorationList.visible = false;
        this._view._vtextList.visible = false;
        this._view._scrollbar._morenList._btnRealPhoto.onClick.Add(() =>
        {
            this._view._scrollbar._morenList._morenCtr.selectedIndex = 0;  //点击之后切换到这个
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            // The scene references on LivePhotographView are looked up only while they are still
            // null, so repeated clicks reuse what the first lookup stored.
            LivePhotographView view = Assets.Scripts.App.Core.UIManager<LivePhotographView>.ShowView();
            if (view.floor == null)
            {
                SunHousePlaneBean floorBean1;
                // HasFloorBean returns the floor bean through its out parameter. The loop then
                // keeps the last plane view under SunHouse/PlaneRoot whose bean is that same
                // object, and floor stays null if none matches.
                SunHouse.Bean.SunHouseBean.Cur().HasFloorBean(out floorBean1);

                SunHousePlaneView[] spvs = GameObject.Find("SunHouse/PlaneRoot").GetComponentsInChildren<SunHousePlaneView>();
                foreach (SunHousePlaneView spv in spvs)
                {
                    if (spv.SunHousePlaneBean == floorBean1)
                    {
                        view.floor = spv.gameObject;
                    }
                }
            }
            if (view.environments == null)
            {
                view.environments = GameObject.Find("SunHouse/EnvironmentRoot");
            }
            if (view.rawImage == null)
            {
                // The first child of LivePhotographCanvas is activated for the lookup and
                // deactivated again once its RawImage is stored. If it has no RawImage, the
                // handler logs an error and returns, leaving that child active.
                Transform displayObject = GameObject.Find("LivePhotographCanvas").transform.GetChild(0);
                displayObject.gameObject.SetActive(true);
                RawImage rawImage = displayObject.GetComponent<RawImage>();
                if (rawImage == null)
                {
                    Debug.LogError("has not find image renderer");
                    return;
                }
                view.rawImage = rawImage;
                rawImage.gameObject.SetActive(false);
            }
        });
        // Index 0 has no case and does nothing. Index 1 starts selection, and indexes 2 to 4 clear
        // the op and open DesignCtr pages 1 to 3, so choosing index 3 shows page 2.
        this._view._scrollbar._morenList._morenCtr.onChanged.Add(() =>
        {
            //当点击之后在进行改变
            switch (this._view._scrollbar._morenList._morenCtr.selectedIndex)
            {
                case 1:
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.Select));
                    break;
                case 2:
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
                    this._view._scrollbar._DesignCtr.selectedIndex = 1;
                    break;
                case 3:
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
                    this._view._scrollbar._DesignCtr.selectedIndex = 2;
                    break;
                case 4:
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
                    this._view._scrollbar._DesignCtr.selectedIndex = 3;
                    break;
            }
        });
        // Returns the panel to its resting state. It deselects, hides both lists, clears the op
        // and sets all four controllers to 0, an index that none of the controller handlers reacts
        // to.
        this._view._scrollbar._btnTools.onClick.Add(() =>
        {
            SelectNothing();
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = false;
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            this._view._scrollbar._DesignCtr.selectedIndex = 0;
            this._view._scrollbar._morenList._morenCtr.selectedIndex = 0;
            this._view._scrollbar._createList._CreateCtr.selectedIndex = 0;
            this._view._scrollbar._biaozhuList._BiaozhuCtr.selectedIndex = 0;
        });
        // Index 1 starts the AddLiang op and index 2 starts CreatePlane. Index 3 opens
        // CustomPathModelView instead of starting an op.
        this._view._scrollbar._createList._CreateCtr.onChanged.Add(() =>
        {
            switch (this._view._scrollbar._createList._CreateCtr.selectedIndex)
            {
                case 1:
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.AddLiang));
                    break;
                case 2:
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.CreatePlane));
                    break;
                case 3:
                    var customPath = Assets.Scripts.App.Core.UIManager<CustomPathModelView>.ShowView();
                    customPath.OnCancel = () =>
                    {
                        // Cancelling sets the controller back to 0, so index 3 can be picked again
                        // and fire onChanged once more.
                        this._view._scrollbar._createList._CreateCtr.selectedIndex = 0;
                    };
                    break;
            }

        });
        this._view._scrollbar._xiaoGuoList._btnGyo.onClick.Add(() =>
        {

            // Gyroscope control is refused with a message on anything other than a mobile
            // platform.
            if (!Application.isMobilePlatform)
            {
                Assets.Scripts.App.Core.App.ShowMsg("仅移动平台可用陀螺仪视角控制功能！");
                return;
            }
            // Entering this mode hides both toolbars, locks the camera through CameraEvent and
            // enables GyroscopeControl on the main camera. The close handler reverses each of
            // these steps.
            this._view.visible = false;
            this._parent._view.visible = false;
            Assets.Scripts.App.Core.App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, true));
            Camera.main.transform.GetComponent<GyroscopeControl>().enabled = true;

            var gv = GameObject.Find("GyroscopeView").GetComponent<GyroscopeView>();
            // Position and rotation are captured here so that the close handler can put the camera
            // back where it was.
            var camPos = gv.camera.position;
            var camRotation = new Quaternion(gv.camera.rotation.x, gv.camera.rotation.y, gv.camera.rotation.z, gv.camera.rotation.w);
            gv.Joy.gameObject.SetActive(true);
            gv.CloseButton.gameObject.SetActive(true);
            gv.camera.position = new Vector3(9f, 1.6f, 0f);
            gv.Reset.gameObject.SetActive(true);
            gv.control.enabled = true;
            // Moves the camera in its own space by the stick offset times the frame time times
            // 0.2. For example, an offset of (50, 100) at 0.02 s per frame moves it 0.2 along x
            // and 0.4 along z.
            gv.Joy.JoystickMoveHandle = (t) =>
            {
                gv.camera.Translate(t.anchoredPosition.x * Time.deltaTime * 0.2f, 0f, t.anchoredPosition.y * Time.deltaTime * 0.2f);
            };


            // Closing hides the stick and buttons, unlocks the camera and disables
            // GyroscopeControl. It then shows both toolbars and restores the captured position and
            // rotation.
            gv.CloseButton.onClick.AddListener(() =>
            {
                gv.Joy.gameObject.SetActive(false);
                gv.CloseButton.gameObject.SetActive(false);
                Assets.Scripts.App.Core.App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, false));
                Camera.main.transform.GetComponent<GyroscopeControl>().enabled = false;
                this._view.visible = true;
                this._parent._view.visible = true;
                gv.camera.position = camPos;
                gv.camera.rotation = camRotation;
                gv.Reset.gameObject.SetActive(false);
                gv.control.enabled = false;
            });
            // Reset moves the camera back to the start position used on entry and sets a fixed
            // Euler rotation, without leaving the mode.
            gv.Reset.onClick.AddListener(() =>
            {
                gv.camera.position = new Vector3(9f, 1.6f, 0f);
                gv.camera.rotation = Quaternion.Euler(90f, 0f, 0f);

            });
        });

        this._view._scrollbar._xiaoGuoList._btnSunLight.onClick.Add(() =>
        {
            // Sun-light mode hides both toolbars and swaps the original light for the sun-light
            // objects. The skybox in use is kept in skyboxMaterialLast so that the close handler
            // can put it back.
            this._view.visible = false;
            this._parent._view.visible = false;

            //设置视角效果暂时隐藏默认背景
            Material skyboxMaterialLast = RenderSettings.skybox;
            RenderSettings.skybox = null;

            var slv = GameObject.Find("SunLightView").GetComponent<SunLightView>();

            slv.slider.gameObject.SetActive(true);
            slv.locationText.gameObject.SetActive(true);
            slv.timeText.gameObject.SetActive(true);
            slv.closeBtn.gameObject.SetActive(true);
            slv.slight.gameObject.SetActive(true);

            slv.originLight.gameObject.SetActive(false);
            slv.example.gameObject.SetActive(true);
            slv.star.gameObject.SetActive(true);

            // A new Procedural skybox material is created on each click and given to both
            // RenderSettings and the sun-light calculation. DynamicGI.UpdateEnvironment then
            // recomputes ambient lighting from it.
            Material skyboxMaterial = new Material(Shader.Find("Skybox/Procedural"));
            skyboxMaterial.name = "Skybox";
            RenderSettings.skybox = skyboxMaterial;
            slv.slight.SunLightCalculation.SkyboxMaterial = skyboxMaterial;
            DynamicGI.UpdateEnvironment();

            // Closing reverses the object toggles and unlocks the camera. It then restores the
            // saved skybox and sets ambient lighting to a fixed flat grey before updating the
            // environment again.
            slv.closeBtn.onClick.AddListener(() =>
            {
                this._view.visible = true;
                this._parent._view.visible = true;
                slv.slight.gameObject.SetActive(false);
                slv.slider.gameObject.SetActive(false);
                slv.closeBtn.gameObject.SetActive(false);
                slv.locationText.gameObject.SetActive(false);
                slv.timeText.gameObject.SetActive(false);
                slv.originLight.SetActive(true);
                slv.example.gameObject.SetActive(false);
                slv.star.gameObject.SetActive(false);
                Assets.Scripts.App.Core.App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, false));
                //设置视角效果恢复默认背景
                RenderSettings.skybox = skyboxMaterialLast;
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
                RenderSettings.ambientLight = new Color(0.5735294f, 0.5735294f, 0.5735294f);
                DynamicGI.UpdateEnvironment();
                return;
            });


        });

        this._view._scrollbar._xiaoGuoList._btnSeka.onClick.Add(() =>
        {
            // Clears the selection and the current op, opens SekaView and hides both list panels.
            this.SelectNothing();
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            Assets.Scripts.App.Core.UIManager<Assets.Scripts.App.Module.Design.SekaView>.ShowView();
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = false;
        });

        this._view._scrollbar._xiaoGuoList._btnDonghua.onClick.Add(() =>
        {
            SelectNothing();
            // Each press flips bValue and posts DoRotation with the parent as sender. The value is
            // lowercased because bool.ToString gives "True" or "False", so "true" or "false" is
            // sent.
            bValue = (!bValue);
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = false;

            NotificationCenter.DefaultCenter().PostNotification(parent, "DoRotation", bValue.ToString().ToLower());

        });
        // Index 0, and any index above 2, matches no case and does nothing.
        this._view._scrollbar._biaozhuList._BiaozhuCtr.onChanged.Add(() =>
        {
            switch (this._view._scrollbar._biaozhuList._BiaozhuCtr.selectedIndex)
            {
                // Index 1 shows length dimensions and starts LengthDimension; index 2 shows text
                // dimensions and starts TextDimension. Everything is deselected first.
                case 1:
                    Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
                    Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.LengthDimensionEvent(SunHouse.Event.LengthDimensionEvent.Type.SetVisable, true));
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.LengthDimension));
                    break;
                case 2:
                    Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
                    Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.TextDimensionEvent(SunHouse.Event.TextDimensionEvent.Type.SetVisable, true));
                    Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.TextDimension));
                    break;
            }

        });

        this._view._scrollbar._xiaoGuoList._btnFurniture.onClick.Add(() =>
        {
            // Furniture and text modes clear the op, show their own list and the background, and
            // hide the other list before starting Decorate or VText.
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            this._view._decorationList.visible = true;
            this._view._vtextList.visible = false;
            this._view._backGround.visible = true;
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.Decorate));
        });

        this._view._scrollbar._xiaoGuoList._btnVText.onClick.Add(() =>
        {
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = true;
            this._view._backGround.visible = true;
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.VText));
        });

        // Custom textures open CustomTextureListView and start the CustomTexture op without
        // dispatching ActivityNothing first.
        this._view._scrollbar._xiaoGuoList._btnCustomTexture.onClick.Add(() => {
            Debug.Log(string.Format("自定义贴图"));
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = false;
            Assets.Scripts.App.Core.UIManager<CustomTextureListView>.ShowView();
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.CustomTexture));
        });

        this._view._scrollbar._xiaoGuoList._btnScene.onClick.Add(() =>
        {
            // Scene and sky both clear the op, hide the lists and deselect everything before
            // opening EnvListView or SkyListView.
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = false;
            Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
            Assets.Scripts.App.Core.UIManager<EnvListView>.ShowView();
        });

        this._view._scrollbar._xiaoGuoList._btnSky.onClick.Add(() =>
        {
            Assets.Scripts.App.Core.App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
            this._view._decorationList.visible = false;
            this._view._vtextList.visible = false;
            Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
            Assets.Scripts.App.Core.UIManager<SkyListView>.ShowView();
        });
    }
    /// <summary>
    /// Sets only DesignCtr back to page 0. The other controllers keep their current selection.
    /// </summary>
    public void ResetIndex()
    {
        this._view._scrollbar._DesignCtr.selectedIndex = 0;
    }

    /// <summary>
    /// Deselects everything by dispatching UnSelectAll instead of changing scene objects directly.
    /// </summary>
    public void SelectNothing()
    {
        Assets.Scripts.App.Core.App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
    }
}
