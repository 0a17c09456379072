/*
 * Drives the attribute page for one selected plane: material choices, flip, clear design, stairs,
 * windows and editing. Update stores the SunHousePlaneBean that every handler reads, so it must be
 * called before any button is used. Most material choices open the shared SekaList page through
 * CallSeka. CallSeka gets the matching material list, an action that applies a picked texture, and
 * a default action that applies the model with no new texture. Each change is written to the bean
 * and then announced through App.Dispatch.
 */
using Assets.Comm.Scripts;
using Assets.House.Scripts.App.Module.WindowsTmp.Bean;
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlanePlaneAttribute
{
    private PlaneAttribute _planeParent;
    public SunHousePlaneBean SunHousePlaneBean;
    private List<GameObject> arrowBtns = new List<GameObject>();

    public PlanePlaneAttribute(PlaneAttribute planeParent)
    {
        _planeParent = planeParent;
        View()._matList.onClickItem.Add(OnMat);
        View()._btnClearDesign.onClick.Add(OnClearDesign);
        View()._createStairs.onClick.Add(CreateStairs);
        View()._btnEditCC.onClick.Add(OnEditWithCC);
        View()._btnWindows.onClick.Add(OnWindows);
        View()._btnFlip.onClick.Add(OnFlip);
    }

    public UIPlaneAttributeViewPlane View()
    {
        return _planeParent.View()._pingmian;
    }

    /// <summary>
    /// Toggles NormalFlip and dispatches SelectPlane again with the same bean, so selection
    /// listeners see the changed value.
    /// </summary>
    private void OnFlip(EventContext context)
    {
        SunHousePlaneBean.NormalFlip = !SunHousePlaneBean.NormalFlip;
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectPlane, SunHousePlaneBean));
    }

    private void OnMat(EventContext context)
    {
        // The handler is chosen by the clicked child's position in _matList, not by its name. For
        // example, the third child (index 2) opens ZhuanQiang. Any index above 6 does nothing.
        switch (View()._matList.GetChildIndex(context.data as GObject))
        {
            case 0:
                OnBoli();
                break;

            case 1:
                OnLqw();
                break;

            case 2:
                OnZhuanQiang();
                break;

            case 3:
                OnDalishi();
                break;

            case 4:
                OnQiQiang();
                break;

            case 5:
                OnDimian();
                break;

            case 6:
                OnSlant();
                break;
        }
    }

    /// <summary>
    /// Both actions clear LiQingWaEnable and fill the floor model. A picked material also stores
    /// its Url as FloorTextureUrl and dispatches ChangeFloorTexture inside the fill callback, so
    /// the texture is set only after the fill completes.
    /// </summary>
    private void OnDimian()
    {
        Action action = () =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillFloorModel();
        };
        Action<UIMatItem, IMatBean> onClick = (item, bean) =>
          {
              SunHousePlaneBean.LiQingWaEnable = false;
              SunHousePlaneBean.FillFloorModel(() =>
              {
                  SunHousePlaneBean.FloorTextureUrl = bean.Url;
                  App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeFloorTexture, SunHousePlaneBean));
              });
          };
        List<IMatBean> mats = App.Data.MatData.FloorList;
        CallSeka(mats, onClick, action);
    }

    /// <summary>
    /// OnQiQiang, OnDalishi and OnZhuanQiang follow the floor pattern for walls. They differ only
    /// in the WallType passed and the material list shown.
    /// </summary>
    private void OnQiQiang()
    {
        Action action = () =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillWallModel(type: SunHousePlaneBean.WallType.QiQiang);
        };
        Action<UIMatItem, IMatBean> onClick = (item, bean) =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillWallModel(() =>
            {
                SunHousePlaneBean.WallTextureUrl = bean.Url;
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeWallTexture, SunHousePlaneBean));
            }, SunHousePlaneBean.WallType.QiQiang);
        };
        List<IMatBean> mats = App.Data.MatData.QiQiangList;
        CallSeka(mats, onClick, action);
    }

    private void OnDalishi()
    {
        Action action = () =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillWallModel(type: SunHousePlaneBean.WallType.Dalishi);
        };
        Action<UIMatItem, IMatBean> onClick = (item, bean) =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillWallModel(() =>
             {
                 SunHousePlaneBean.WallTextureUrl = bean.Url;
                 App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeWallTexture, SunHousePlaneBean));
             }, SunHousePlaneBean.WallType.Dalishi);
        };
        List<IMatBean> mats = App.Data.MatData.DalishiList;
        CallSeka(mats, onClick, action);
    }

    private void OnZhuanQiang()
    {
        Action action = () =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillWallModel(type: SunHousePlaneBean.WallType.ZhuanQiang);
        };
        Action<UIMatItem, IMatBean> onClick = (item, bean) =>
        {
            SunHousePlaneBean.LiQingWaEnable = false;
            SunHousePlaneBean.FillWallModel(() =>
            {
                SunHousePlaneBean.WallTextureUrl = bean.Url;
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeWallTexture, SunHousePlaneBean));
            }, SunHousePlaneBean.WallType.ZhuanQiang);
        };
        List<IMatBean> mats = App.Data.MatData.ZhuangQiangList;
        CallSeka(mats, onClick, action);
    }

    /// <summary>
    /// Unlike the wall and floor handlers, this sets LiQingWaEnable to true. When CCModelPath is
    /// empty, FillBoliModel runs first and the event is dispatched from its callback; otherwise the
    /// event is dispatched at once.
    /// </summary>
    private void OnLqw()
    {
        Action action = () =>
        {
            SunHousePlaneBean.LiQingWaEnable = true;
            if (SunHousePlaneBean.CCModelPath.Equals(string.Empty))
            {
                SunHousePlaneBean.FillBoliModel(() =>
                {
                    App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.VisibleLqw, SunHousePlaneBean));
                });
            }
            else
            {
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.VisibleLqw, SunHousePlaneBean));
            }
        };
        Action<UIMatItem, IMatBean> onClick = (item, bean) =>
        {
            SunHousePlaneBean.LiQingWaEnable = true;
            if (SunHousePlaneBean.CCModelPath.Equals(string.Empty))
            {
                SunHousePlaneBean.FillBoliModel(() =>
                {
                    SunHousePlaneBean.LiQingWaTextureUrl = bean.Url;
                    App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeLqwTexture, SunHousePlaneBean));
                });
            }
            else
            {
                // Without a fill, both VisibleLqw and ChangeLqwTexture are sent, in that order.
                // The fill branch sends only ChangeLqwTexture.
                SunHousePlaneBean.LiQingWaTextureUrl = bean.Url;
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.VisibleLqw, SunHousePlaneBean));
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeLqwTexture, SunHousePlaneBean));
            }
        };
        List<IMatBean> mats = App.Data.MatData.LQWList;
        CallSeka(mats, onClick, action);
    }

    /// <summary>
    /// The only material entry that skips the list page: it fills the Boli model directly, with no
    /// callback.
    /// </summary>
    private void OnBoli()
    {
        SunHousePlaneBean.LiQingWaEnable = false;
        SunHousePlaneBean.FillBoliModel();
    }

    /// <summary>
    /// Templates are filtered by the plane's corner count. For example, a 4-corner plane lists only
    /// templates stored for 4 vertices. With none, a message is shown and the page is unchanged;
    /// otherwise page 3 opens and WindowsList gets the same count.
    /// </summary>
    private void OnWindows(EventContext context)
    {
        int vertexCount = SunHousePlaneBean.GetCornelVertex().Count;
        List<WindowsTmpBean> datas = App.Data.WindowsTmpData.GetListByVertexCount(vertexCount);
        if (datas.Count != 0)
        {
            _planeParent.View()._planeCtr.selectedIndex = 3;
            _planeParent.WindowsList().Update(vertexCount, _planeParent.Parent());
        }
        else
        {
            App.ShowMsg("暂无适配窗型");
        }
    }

    /// <summary>
    /// Mirrors OnLqw, using IsSlantEnabel, FillSlantModel, SlantTextureUrl and the VisibleSlant and
    /// ChangeSlantTexture events.
    /// </summary>
    private void OnSlant()
    {
        Action action = () =>
        {
            SunHousePlaneBean.IsSlantEnabel = true;
            if (SunHousePlaneBean.CCModelPath.Equals(string.Empty))
            {
                SunHousePlaneBean.FillSlantModel(() =>
                {
                    App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.VisibleSlant, SunHousePlaneBean));
                });
            }
            else
            {
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.VisibleSlant, SunHousePlaneBean));
            }
        };
        Action<UIMatItem, IMatBean> onClick = (item, bean) =>
        {
            SunHousePlaneBean.IsSlantEnabel = true;
            if (SunHousePlaneBean.CCModelPath.Equals(string.Empty))
            {
                SunHousePlaneBean.FillSlantModel(() =>
                {
                    SunHousePlaneBean.SlantTextureUrl = bean.Url;
                    App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeSlantTexture, SunHousePlaneBean));
                });
            }
            else
            {
                SunHousePlaneBean.SlantTextureUrl = bean.Url;
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.VisibleSlant, SunHousePlaneBean));
                App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ChangeSlantTexture, SunHousePlaneBean));
            }
        };
        List<IMatBean> mats = App.Data.MatData.SlantList;
        CallSeka(mats, onClick, action);
    }

    /// <summary>
    /// Switches the shared controller to page 4 before filling the list; SekaList's back button
    /// returns it to page 1.
    /// </summary>
    private void CallSeka(List<IMatBean> data, Action<UIMatItem, IMatBean> onClick, Action action)
    {
        _planeParent.View()._planeCtr.selectedIndex = 4;
        _planeParent.SekaList().UpdateView(data, onClick, action);
    }

    private void OnCopy(EventContext context)
    {
        SunHouseBean.Cur().CopyPlane = SunHousePlaneBean;
        App.ShowMsg("已复制");
    }

    private void OnPase(EventContext context)
    {
        if (SunHouseBean.Cur().CopyPlane == null)
        {
            App.ShowMsg("请先选择原始平面");
            return;
        }
        App.ShowMsg("暂未开放");
        return;
    }

    /// <summary>
    /// The CC model info is always cleared. The texture URLs are reset and ClearHuMianModel
    /// dispatched only when IsCoplanar returns false.
    /// </summary>
    private void OnClearDesign(EventContext context)
    {
        SunHousePlaneBean.ClearCCModelInfo();
        if (!SunHousePlaneBean.IsCoplanar())
        {
            SunHousePlaneBean.LiQingWaTextureUrl = null;
            SunHousePlaneBean.WallTextureUrl = null;
            SunHousePlaneBean.FloorTextureUrl = null;

            App.Dispatch(new UpdatePlaneEvent(UpdatePlaneEvent.Type.ClearHuMianModel, SunHousePlaneBean));
        }
    }

    /// <summary>
    /// Only rectangles are accepted, and corners 0, 1 and 3 are compared with a 0.1 tolerance. If
    /// the y gaps 0-1 and 0-3 are both under 0.1, the plane is level and the direction picker
    /// opens. If edge 0-1 or edge 0-3 has x and z gaps both under 0.1, that edge is vertical and
    /// the stair view opens. Otherwise the slope view opens.
    /// </summary>
    private void CreateStairs(EventContext context)
    {
        if (SunHousePlaneBean.IsRect())
        {
            var corners = SunHousePlaneBean.GetCornelVertex();
            // For example, y values 1.00, 1.05 and 1.08 for corners 0, 1 and 3 give gaps of 0.05
            // and 0.08, both under 0.1, so the plane counts as level.
            if (Math.Abs(corners[0].Point.y - corners[1].Point.y) < 0.1f && Math.Abs(corners[3].Point.y - corners[0].Point.y) < 0.1f)
            {
                App.Dispatch(new ShowCreateStairDirectionEvent(ShowCreateStairDirectionEvent.Type.ShowDirection, SunHousePlaneBean));
            }
            else if ((Math.Abs(corners[0].Point.x - corners[1].Point.x) < 0.1f && Math.Abs(corners[0].Point.z - corners[1].Point.z) < 0.1f)
                || ((Math.Abs(corners[0].Point.x - corners[3].Point.x) < 0.1f && Math.Abs(corners[0].Point.z - corners[3].Point.z) < 0.1f)))
            {
                Debug.LogError("和地面垂直");
                ShowView();
            }
            else
            {
                Debug.LogError("此面为斜面");
                ShowViewSlope();
            }
        }
        else
        {
            App.ShowMsg("创建楼梯请选择矩形面");
            return;
        }
    }

    /// <summary>
    /// Only swaps the bean; no widget is refreshed here.
    /// </summary>
    public void Update(SunHousePlaneBean sunHousePlaneBean)
    {
        SunHousePlaneBean = sunHousePlaneBean;
    }

    /// <summary>
    /// WindowsList sends the same EditWithCC request after setting IsCreateFrameWindowsDB to true.
    /// In the shown code, that flag is the only difference between the two requests.
    /// </summary>
    private void OnEditWithCC(EventContext context)
    {
        SunHouseHelper.IsCreateFrameWindowsDB = false;
        _planeParent.Parent().dispatcher.Dispatch(new PlaneAttributeEvent(PlaneAttributeEvent.Type.EditWithCC, SunHousePlaneBean));
    }

    /// <summary>
    /// ShowView presets the length input, while ShowViewSlope hides it and sets isSlope. Both bind
    /// the current plane and call StairTypeControl(false).
    /// </summary>
    private void ShowView()
    {
        CreateStairsParView view = UIManager<CreateStairsParView>.ShowView();
        view.UpdateView(SunHousePlaneBean);
        view.View._length._input.text = "2000";//设置新建楼梯的默认高度为2000
        view.StairTypeControl(false);
    }
    private void ShowViewSlope()
    {
        CreateStairsParView view = UIManager<CreateStairsParView>.ShowView();
        view.UpdateView(SunHousePlaneBean);
        view.View._length.visible = false;
        view.isSlope = true;
        view.StairTypeControl(false);
    }
}
