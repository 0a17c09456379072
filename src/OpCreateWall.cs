/*
 * Draws a wall along vertices the user clicks in order, updating one wall preview as the path
 * grows. Clicks are tested with a coroutine and a raycast that looks for a vertex view. Each added
 * vertex pushes an undo entry whose action removes it again, and that removal pushes an entry that
 * re-adds it. With fewer than two vertices there is no wall; otherwise CreateWall creates or
 * updates it.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using System.Collections;
using System.Collections.Generic;
using SunHouse.Event;
using SunHouse.View;
using UndoMethods;
using UnityEngine;

public class OpCreateWall : MonoBehaviour
{

    /// <summary>
    /// Built in Start; OnEnable runs before Start on first activation, which is why it and
    /// OnDisable check for null.
    /// </summary>
    private List<SunHouseVertexBean> vertexs;
    /// <summary>
    /// The wall currently shown, or null when fewer than two vertices are chosen.
    /// </summary>
    private WallBean wallBean;

    void Start()
    {
        vertexs = new List<SunHouseVertexBean>();
    }

    private void OnEnable()
    {
        if (vertexs != null)
            vertexs.Clear();
        wallBean = null;

    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartCoroutine(CheckClick(Input.mousePosition));
        }
    }

    private IEnumerator CheckClick(Vector3 lastMousePosition)
    {
        while (!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        var distance = Vector3.Distance(lastMousePosition, Input.mousePosition);
        if (distance < 10)
        {
            OnSelectVertex();
        }
    }

    private void OnSelectVertex()
    {
        //射线检测
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            //点
            if (hit.collider.GetComponentInParent<SunHouseVertexView>() != null)
            {
                OnSelectVertex(hit.collider.GetComponentInParent<SunHouseVertexView>());
                return;
            }
        }
    }


    private void OnSelectVertex(SunHouseVertexView selectVertex)
    {
        selectVertex.Select(true);
        if (vertexs.Contains(selectVertex.SunHouseVertexBean))
        {
            // A repeat is allowed only for the first vertex with three or more chosen, which
            // closes the path. Example: after A, B clicking A shows a message; after A, B, C it
            // adds A again.
            if (vertexs.Count <= 2 || selectVertex.SunHouseVertexBean != vertexs[0])
            {
                App.ShowMsg("已经选择点");
                return;
            }
        }
        OnAddVertex(selectVertex);
    }

    private void OnAddVertex(SunHouseVertexView selectVertex)
    {
        {
            // Undoing runs OnCancelAddVertex, which pushes the matching entry back to OnAddVertex,
            // so undo and redo can alternate.
            UndoRedoManager.Instance().Push((vertex) => { OnCancelAddVertex(vertex); }, selectVertex, "取消选择点");
        }
        vertexs.Add(selectVertex.SunHouseVertexBean);
        //不用画墙
        if (vertexs.Count < 2)
        {
            if (wallBean != null)
            {
                App.Dispatch(new WallEvent(WallEvent.Type.Remove, wallBean));
                wallBean = null;
            }
            return;
        }
        CreateWall();
    }

    private void OnCancelAddVertex(SunHouseVertexView selectVertex)
    {
        {
            UndoRedoManager.Instance().Push((vertex) => { OnAddVertex(vertex); }, selectVertex, "选择点");
        }
        if (vertexs.Contains(selectVertex.SunHouseVertexBean))
        {
            // FindLastIndex removes the latest occurrence, which matters when the first vertex was
            // added a second time to close the path.
            vertexs.RemoveAt(vertexs.FindLastIndex(s => s == selectVertex.SunHouseVertexBean));
        }
        //不用画墙
        if (vertexs.Count < 2)
        {
            if (wallBean != null)
            {
                App.Dispatch(new WallEvent(WallEvent.Type.Remove, wallBean));
                wallBean = null;
            }
            return;
        }
        CreateWall();
    }

    private void OnDisable()
    {
        if (vertexs != null)
        {
            vertexs.ForEach((v) =>
            {
                // Clears the selection flag on each chosen vertex and dispatches an update so its
                // view redraws; the list itself is cleared on the next enable.
                v.Select = false;
                App.Dispatch(new UpdateVertexEvent(UpdateVertexEvent.Type.UpdateVertex, v));
            });
        }
    }


    private void CreateWall()
    {
        if (wallBean == null)
        {
            // The first wall takes a copy of the list, matching the copy made on update below.
            wallBean = new WallBean(new List<SunHouseVertexBean>(vertexs));
            App.Dispatch(new WallEvent(WallEvent.Type.Create, wallBean));
        }
        else
        {
            // A copy of the live list is assigned, so the wall does not share the list these methods keep changing.
            wallBean.Path = new List<SunHouseVertexBean>(vertexs);
            App.Dispatch(new WallEvent(WallEvent.Type.Update, wallBean));
        }
    }
}
