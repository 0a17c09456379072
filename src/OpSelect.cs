/*
 * Lets the user pick one scene object by clicking it, and broadcasts the pick as selection events.
 * Enabling the component makes vertices visible. Each left-button press starts a coroutine that
 * waits for the release and counts it as a click only if the cursor barely moved. A click raycasts
 * from the main camera and matches the hit object against a series of view types. Disabling the
 * component announces that the Select operation is over and clears the selection.
 */
using Assets.Scripts.App.Core;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class OpSelect : MonoBehaviour
{
  private void OnEnable()
  {
    App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
  }

  private void Update()
  {
    // A new coroutine starts on every press, so the check is tied to the position where that press
    // began.
    if (Input.GetMouseButtonDown(0)) StartCoroutine(CheckClick(Input.mousePosition));
  }

  private System.Collections.IEnumerator CheckClick(Vector3 last)
  {
    while (!Input.GetMouseButtonUp(0)) yield return null;
    // The distance is measured in screen pixels. A press at (100,100) released at (106,108) moves
    // 10, which is not under 10, so it counts as a drag and nothing is selected.
    var distance = Vector3.Distance(Input.mousePosition, last);
    if (distance < 10) OnClick();
  }

  private void OnClick()
  {
    // A click that lands on the FairyGUI stage belongs to the UI and must not change the 3D
    // selection.
    if (Stage.isTouchOnUI) return;
    var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
    if (Physics.Raycast(ray, out hit))
    {
      var go = hit.collider.gameObject;
      Debug.Log("点中物体名称" + go.name);
      // GetComponentInParent searches the hit object and its ancestors, so a collider on a child
      // mesh still resolves to its owning view.
      var view = go.GetComponentInParent<SunHouseVertexView>();
      if (view != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectVertex, view.SunHouseVertexBean));
      }

      // These checks are independent ifs, not else-ifs. If several view types sit among the hit
      // object's parents, each match dispatches UnSelectAll and then its own select, in the order
      // written.
      var liangView = go.GetComponentInParent<SunHouseLiangView>();
      if (liangView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectLiang, liangView.SunHouseLiangBean));
      }

      var planeView = go.GetComponentInParent<SunHousePlaneView>();
      if (planeView != null)
      {
        // Planes alone are also recorded on the current house as SelectPlane before the events go
        // out. No other type updates that field.
        SunHouseBean.Cur().SelectPlane = planeView.SunHousePlaneBean;
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectPlane, planeView.SunHousePlaneBean));
      }

      var flumeView = go.GetComponentInParent<FlumeView>();
      if (flumeView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectFlume, flumeView.flumeBean));
      }

      var downpipieView = go.GetComponentInParent<DownpipeView>();
      if (downpipieView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectDownpipe, downpipieView.Bean));
      }

      var wall = go.GetComponentInParent<WallView>();
      if (wall != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectWall, wall.wallBean));
      }

      var decorationView = go.GetComponentInParent<DecorationView>();
      if (decorationView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectDecoration, decorationView.Bean));
      }

      var customFlowPathView = go.GetComponentInParent<CustomFlowPathView>();
      if (customFlowPathView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectCustomFlowPath, customFlowPathView.CustomFlowPathBean));
      }

      var environmentView = go.GetComponentInParent<EnvironmentView>();
      if (environmentView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectEnvironment, environmentView.EnvironmentBean));
      }

      var lengthDimensionView = go.GetComponentInParent<LengthDimensionView>();
      if (lengthDimensionView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectLengthDimension, lengthDimensionView.Bean));
      }

      var customTextureView = go.GetComponentInParent<CustomTextureView>();
      if (customTextureView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectCustomTexture, customTextureView.CustomTextureBean));
      }

      var vTextView = go.GetComponentInParent<VTextView>();
      if (vTextView != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectVText, vTextView.Bean));
      }

      var stairview = go.GetComponentInParent<StairsView>();
      if (stairview != null)
      {
        App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectStair, stairview.stairsBean));
      }
    }
    else
    {
      // A ray that hits nothing clears the selection, so clicking empty space deselects.
      App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
    }
  }

  private void OnDisable()
  {
    // The exit notice is sent first, and the selection is cleared afterwards.
    App.Dispatch(new SunHouseOpEvent(SunHouseOpEvent.Type.ExitOp, SunHouseOp.Select));
    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
  }
}
