/*
 * Creates, selects and drags VText labels with the mouse. Update runs one mode per frame, with
 * priority in this order: create when the style list is prepared, then wait for a click on a text,
 * then tell a click from a drag, then drag. The flags decide the mode, and coroutines hand control
 * back by resetting them. Drag moves go through MoveVText, which records the starting position
 * with the undo manager.
 */
using System.Collections;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class OpVText : MonoBehaviour
{
  private VTextBean curVText;
  private bool isDraging;
  private bool isDragCoroutine;
  private bool isSelectCoroutine;
  private bool isGettingTargetForSelect;
  private bool isSelecting;
  private bool isSelect;
  private VTextStyleListView listView;

  private void Start()
  {
    // The style list view supplies the prepared-for-create flag, the style name and the font
    // index.
    listView = UIManager<ToolView>.GetView().Tool3dView._vtStyleListView;
  }

  private void OnEnable()
  {
    isSelecting = false;
    isDraging = false;
    isSelectCoroutine = false;
    isDragCoroutine = false;
    isGettingTargetForSelect = true;
    // OnEnable runs before Start on first activation, so the list view may not be fetched yet.
    if (listView == null)
      listView = UIManager<ToolView>.GetView().Tool3dView._vtStyleListView;

    listView.IsPreparedForCreate = false;
    listView.CurStyleName = null;
  }

  private void Update()
  {
    // Only one branch runs per frame. A pending create wins over selection, which is why creation
    // and selection both clear IsPreparedForCreate.
    if (listView.IsPreparedForCreate)
      CreateVText();
    else if (isGettingTargetForSelect)
      GetTargetForSelect();
    else if (isSelecting && !isSelectCoroutine)
      StartCoroutine(Selecting());
    else if (isDraging && !isDragCoroutine) StartCoroutine(Draging());
    if (!isDraging) StopCoroutine(Draging());
    if (!isSelecting) StopCoroutine(Selecting());
  }

  private void CreateVText()
  {
    if (Input.GetMouseButtonDown(0))
    {
      var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      var ray3 = new Dest.Math.Ray3(ray.origin, ray.direction);
      Dest.Math.Plane3 plane;
      var normal = Vector3.up;
      var origin = Vector3.zero;
      RaycastHit hit;
      if (Physics.Raycast(ray, out hit))
      {
        var view = hit.collider.GetComponentInParent<SunHousePlaneView>();
        if (view != null)
        {
          normal = view.SunHousePlaneBean.Normal();
          origin = view.SunHousePlaneBean.GetCenterPoint();
          var center = GameObject.Find("HouseCenter").transform.position;
          // The plane normal is flipped to point away from HouseCenter. For example, with the
          // center at (0,0,0), the plane's center point at (5,0,0) and normal (-1,0,0), the dot
          // product of (-5,0,0) and the normal is 5 > 0, so the normal becomes (1,0,0), facing
          // outward.
          if (Vector3.Dot(center - origin, normal) > 0) normal = -normal;
        }
      }

      // If the ray hits no plane view, the text goes on the ground plane through the origin,
      // facing up.
      plane = new Dest.Math.Plane3(normal, origin);
      Dest.Math.Ray3Plane3Intr hitinfo;
      if (Dest.Math.Intersection.FindRay3Plane3(ref ray3, ref plane, out hitinfo))
      {
        // The plane is stored as {origin, normal}. Draging reads it back as PlaneInfo[0] for the
        // point and PlaneInfo[1] for the normal.
        var vTextBean = new VTextBean(new Vector3[] {origin, normal}, hitinfo.Point, listView.CurFontIndex, 0f);
        App.Data.SunHouseData.CurSunHouse.AddVText(vTextBean);
        App.Dispatch(new SelectEvent(SelectEvent.Type.SelectVText, vTextBean));
        curVText = vTextBean;
        // The new text enters drag mode straight away, so it follows the cursor while the button
        // is still held.
        isDraging = true;
        listView.IsPreparedForCreate = false;
        isGettingTargetForSelect = false;
      }
    }
  }

  private void GetTargetForSelect()
  {
    if (Input.GetMouseButtonDown(0))
    {
      var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit;
      if (Physics.Raycast(ray, out hit, 1000))
      {
        if (hit.collider.GetComponentInParent<VTextView>() != null)
        {
          curVText = hit.collider.GetComponentInParent<VTextView>().Bean;
          App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
          App.Dispatch(new SelectEvent(SelectEvent.Type.SelectVText, curVText));
          isSelecting = true;
          isSelect = false;
          isDraging = false;
          listView.IsPreparedForCreate = false;
          isGettingTargetForSelect = false;
        }
      }
      else
      {
        // Only a ray that hits nothing clears the selection. A hit on a non-text object leaves it
        // unchanged.
        if (!Stage.isTouchOnUI) App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll, curVText));
      }
    }
  }

  private IEnumerator Selecting()
  {
    isSelectCoroutine = true;
    var orimMousePos = Input.mousePosition;
    while (!Input.GetMouseButtonUp(0))
    {
      var curMousePos = Input.mousePosition;
      // Any movement over 0.1 pixels turns the press into a drag. The flags hand over to Draging,
      // which Update starts next frame, while this loop keeps waiting for the release.
      if (Vector3.Distance(orimMousePos, curMousePos) > 0.1f)
      {
        isSelect = false;
        isSelecting = false;
        isDraging = true;
        listView.IsPreparedForCreate = false;
        isGettingTargetForSelect = false;
        isSelectCoroutine = false;
      }

      yield return null;
    }

    isSelectCoroutine = false;
    isDraging = false;
    isSelect = true;
    isSelecting = false;
    listView.IsPreparedForCreate = false;
    isGettingTargetForSelect = true;
  }

  private IEnumerator Draging()
  {
    isDragCoroutine = true;
    // Moving to the current position does not change it, but it records an undo entry for where
    // the drag started.
    MoveVText(curVText.Position);

    var originMousePosition = curVText.Position;
    // The camera is locked so the same mouse motion does not also orbit the view. It is unlocked
    // when the button is released.
    App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, true));
    var oriRay = Camera.main.ScreenPointToRay(Input.mousePosition);
    var oriLine3 = new Dest.Math.Line3(oriRay.origin, oriRay.direction.normalized);
    var oriPlane3 = new Dest.Math.Plane3(curVText.PlaneInfo[1], curVText.PlaneInfo[0]);
    Dest.Math.Line3Plane3Intr oriInfo;
    // The first hit on the text's plane is the grab point, so the text keeps its offset from the
    // cursor instead of jumping onto it.
    if (Dest.Math.Intersection.FindLine3Plane3(ref oriLine3, ref oriPlane3, out oriInfo))
    {
      originMousePosition = oriInfo.Point;
    }

    var accumulatedOffset = Vector3.zero;
    var offset = Vector3.zero;
    while (!Input.GetMouseButtonUp(0))
    {
      var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      var line3 = new Dest.Math.Line3(ray.origin, ray.direction.normalized);
      var plane3 = new Dest.Math.Plane3(curVText.PlaneInfo[1], curVText.PlaneInfo[0]);
      Dest.Math.Line3Plane3Intr info;
      if (Dest.Math.Intersection.FindLine3Plane3(ref line3, ref plane3, out info))
      {
        //屏幕方向与vText法向量不平行 取点
        offset = info.Point - originMousePosition;
        // Each frame the text moves by the change between successive plane hits. If the ray is
        // parallel to the plane, no hit is found and the text stays put for that frame.
        curVText.Position += offset;
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdatePos, curVText));
        originMousePosition = info.Point;
        accumulatedOffset += offset;
      }

      yield return null;
    }

    isDraging = false;
    isDragCoroutine = false;
    listView.IsPreparedForCreate = false;
    isGettingTargetForSelect = true;
    App.Dispatch(new CameraEvent(CameraEvent.Type.LockCamera, false));
  }

  public void MoveVText(Vector3 pos)
  {
    var target = curVText;
    var fromC = curVText.Position;
    // The undo delegate captures target, so undoing restores that text even if another one has
    // become current since. Moving from P to Q pushes "restore P". Running it calls
    // UnMoveVText(P), which pushes "move to Q" in turn.
    UndoMethods.UndoRedoManager.Instance().Push(delegate(Vector3 ori) { curVText = target; UnMoveVText(ori); }, fromC, "撤销移动");

    curVText.Position = pos;
    App.Dispatch(new VTextEvent(VTextEvent.Type.UpdatePos, curVText));
  }

  /// <summary>
  /// This mirrors MoveVText. Each of the pair pushes the other with the current position before
  /// setting the new one.
  /// </summary>
  public void UnMoveVText(Vector3 pos)
  {
    var target = curVText;
    var fromC = curVText.Position;
    UndoMethods.UndoRedoManager.Instance().Push(delegate(Vector3 ori) { curVText = target; MoveVText(ori); }, fromC, "撤销移动");

    curVText.Position = pos;
    App.Dispatch(new VTextEvent(VTextEvent.Type.UpdatePos, curVText));
  }
}
