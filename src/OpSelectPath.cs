/*
 * Builds an ordered path of vertex views from clicks and records each change with the undo
 * manager. Clicks are filtered the same way as the single-select tool: the button must be released
 * within 10 pixels of the press, and the press must not be on the UI. The raycast only sees the
 * vertex layer. SelectVertex enforces the path rules, and AddVertex passes a copy of the list to
 * OnVertexChanged. OnVertexChanged is the single place that replaces the selection, pushes the
 * previous list for undo and redraws the highlights.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using FairyGUI;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UndoMethods;
using UnityEngine;

public class OpSelectPath : MonoBehaviour
{
  /// <summary>
  /// The working path. Its order matters, because index 0 is the start vertex.
  /// </summary>
  private readonly List<SunHouseVertexView> _selectViews = new List<SunHouseVertexView>();
  /// <summary>
  /// The last list passed to OnVertexChanged. The next change pushes this list as the undo state.
  /// </summary>
  private List<SunHouseVertexView> _views = new List<SunHouseVertexView>();

  protected virtual void OnEnable()
  {
    _selectViews.Clear();
    App.Dispatch(new VertexVisibleEvent(VertexVisibleEvent.Type.VertexVisible, true));
  }

  protected virtual void OnDisable()
  {
    _selectViews.Clear();
    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
  }

  private void Update()
  {
    if (!Input.GetMouseButtonDown(0)) return;
    StartCoroutine(CheckClick(Input.mousePosition));
  }

  private IEnumerator CheckClick(Vector3 lastMousePosition)
  {
    while (!Input.GetMouseButtonUp(0)) yield return null;
    if (Vector3.Distance(lastMousePosition, Input.mousePosition) < 10) OnSelectVertex();
  }

  private void OnSelectVertex()
  {
    if (Stage.isTouchOnUI) return;
    // The layer mask limits the hit to vertex colliders within 1000 units, so walls or planes in
    // front cannot block the pick.
    var layerMask = 1 << AppConstant.Layer.Vertex;
    var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
    if (Physics.Raycast(ray, out hit, 1000f, layerMask))
    {
      var view = hit.collider.GetComponentInParent<SunHouseVertexView>();
      if (view != null) SelectVertex(view);
    }
  }

  private void SelectVertex(SunHouseVertexView view)
  {
    // With fewer than three vertices, every repeat is rejected. From three vertices onward, only
    // the first vertex may be clicked again, which closes the loop. For example, after A, B, C:
    // clicking B shows the message, clicking A adds it to give A, B, C, A and dispatches
    // ActivityNothing, and clicking a new D simply appends it.
    if (_selectViews.Count < 3)
    {
      if (_selectViews.Contains(view))
      {
        App.ShowMsg("重复选择");
        return;
      }

      AddVertex(view);
    }
    else
    {
      if (_selectViews.Contains(view))
      {
        if (_selectViews[0] != view)
        {
          App.ShowMsg("重复选择");
          return;
        }

        AddVertex(view);
        App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityNothing));
      }
      else
      {
        AddVertex(view);
      }
    }
  }

  public void AddVertex(SunHouseVertexView vertex)
  {
    _selectViews.Add(vertex);
    // A fresh copy is passed on because OnVertexChanged clears _selectViews before refilling it,
    // and it keeps the passed list as _views.
    var ret = new List<SunHouseVertexView>();
    _selectViews.ForEach(view => { ret.Add(view); });
    OnVertexChanged(ret);
  }

  public virtual void OnVertexChanged(List<SunHouseVertexView> sunHouseVertexViews)
  {
    _selectViews.Clear();
    sunHouseVertexViews.ForEach(view => { _selectViews.Add(view); });
    var fromC = _views;
    // The undo entry replays OnVertexChanged with the previous list, and that replay pushes an
    // entry of its own.
    UndoRedoManager.Instance().Push(delegate(List<SunHouseVertexView> views) { OnVertexChanged(views); }, fromC,
      "更改选择顶点");

    _views = sunHouseVertexViews;

    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
    // When the component is disabled, the state is still updated but no highlight is drawn.
    if (!enabled) return;
    // The start vertex gets the MoveAxis material so it stands out. Every later vertex uses the
    // normal selected look.
    for (var i = 0; i < _selectViews.Count; i++)
      if (i == 0)
        _selectViews[i].SetMaterial("Material/MoveAxis");
      else
        _selectViews[i].Select(true);
  }
}
