/*
 * Lets the user drag a canvas vertex or a whole canvas line with the left mouse button, using
 * three steps that Update runs in a fixed order every frame. Begin raycasts the canvas layer on
 * press, picks a vertex first and a line only when no vertex was hit, records the positions to
 * restore and locks the 2D camera. Move edits the selection once the cursor is more than 10 pixels
 * from where the press began. End, on release, pushes undo entries if anything moved and then
 * resets all shared state (the two selections, _startPosition and _needMove).
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Scene;
using SunHouse.Bean;
using UndoMethods;
using UnityEngine;

public class OpCanvasDrag : MonoBehaviour
{
    /// <summary>
    /// Set by Begin when a press lands on a vertex; End clears it on every release.
    /// </summary>
    private CanvasVertexBean _selectVertex;
    private CanvasLineBean _selectLine;
    /// <summary>
    /// Screen position of the mouse at press; the zero vector means no drag is armed, which is what
    /// Move tests.
    /// </summary>
    private Vector3 _startPosition;
    /// <summary>
    /// Turns true the first time the drag passes the threshold and stays true until release, so End
    /// records undo only for real moves.
    /// </summary>
    private bool _needMove;

    /// <summary>
    /// Positions captured at press and handed to the undo manager on release as the values to
    /// restore.
    /// </summary>
    private Vector3 _undoVertexPosition;
    private Vector3 _undoLineStartPosition;
    private Vector3 _undoLineEndPosition;


    public OpCanvasDrag()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Begin runs before Move and End, so a press and release in one frame still set up and
        // then clear the state, with Move seeing a distance of 0.
        Begin();
        Move();
        End();
    }


    private void End()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (_needMove)
            {
                if (_selectVertex != null)
                {
                    // Copied to a local so the undo lambda keeps this vertex after the field is
                    // cleared a few lines below.
                    var vertex = _selectVertex;
                    {
                        UndoRedoManager.Instance().Push((v) => { vertex.UpdatePoint(v); }, _undoVertexPosition, "刷新点");
                    }
                }


                if (_selectLine != null)
                {
                    // Same reason as the vertex copy: the lambdas must capture the line, not the
                    // field that is reset below.
                    var line = _selectLine;
                    // Both endpoint entries are pushed inside one transaction, each with the
                    // endpoint position captured at press.
                    using (new UndoMethods.UndoTransaction("移动线"))
                    {
                        UndoRedoManager.Instance()
                            .Push((v) => { line.Start.UpdatePoint(v); }, _undoLineStartPosition, "刷新点");
                        UndoRedoManager.Instance().Push((v) => { line.End.UpdatePoint(v); }, _undoLineEndPosition, "刷新点");
                    }
                }
            }

            // Runs on every left release, even with no selection, so the camera unlocks and tips
            // and selections clear each time.
            DesignScene.instance.Lock2DCamera(false);
            _selectVertex = null;
            _selectLine = null;
            _startPosition = new Vector3();
            _needMove = false;
            App.Dispatch(new CanvasEvent(CanvasEvent.Type.HideTip));
            App.Dispatch(new SunHouse.Event.SelectEvent(SunHouse.Event.SelectEvent.Type.UnSelectAll));
        }
    }


    private void Move()
    {
        // Example: with the press at (100,100), the cursor at (106,108) is exactly 10 away and
        // nothing moves; at (107,108) it is about 10.6 away and the drag starts.
        if (_startPosition != new Vector3())
        {
            var distance = Vector3.Distance(_startPosition, Input.mousePosition);
            if (distance > 10)
            {
                _needMove = true;
                // At most one of these does work, since each returns early when its own selection
                // is null.
                MoveVertex();
                MoveLine();
            }
        }
    }


    private void MoveVertex()
    {
        if (_selectVertex == null)
        {
            return;
        }

        // 射线检测
        Ray ray = DesignScene.instance.CanvasCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        var layer = 1 << AppConstant.Layer.Canvas;
        // The mask bit for the canvas layer is passed after an unlimited distance.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
            // Height is flattened to 0 so the snapped point lies on the ground plane.
            var point = new Vector3(hit.point.x, 0, hit.point.z);
            var vertexs = SunHouseBean.Cur().CanvasBean.GetAllVertex();
            // The dragged vertex is taken out of the candidates so it cannot snap to its own
            // position.
            vertexs.Remove(_selectVertex);
            var x = SunHouseBean.Cur().CanvasBean.GetXAdsorption(point.x, vertexs);
            var z = SunHouseBean.Cur().CanvasBean.GetZAdsorption(point.z, vertexs);
            // A flag is true only when snapping changed that coordinate; the tip event receives
            // the z flag before the x flag.
            bool xAdsorption = x != point.x;
            bool zAdsorption = z != point.z;
            var pos = new Vector3(x, 0, z);
            _selectVertex.Point = pos;
            App.Dispatch(new UpdateCanvasVertexEvent(UpdateCanvasVertexEvent.Type.UpdateCanvasVertex, _selectVertex));
            App.Dispatch(new CanvasEvent(CanvasEvent.Type.ShowTip, pos, true, zAdsorption, xAdsorption));
        }
    }

    private void MoveLine()
    {
        if (_selectLine == null)
        {
            return;
        }

        // 射线检测
        Ray ray = DesignScene.instance.CanvasCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        var layer = 1 << AppConstant.Layer.Canvas;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
            var point = new Vector3(hit.point.x, 0, hit.point.z);
            Vector3 projectionPoint;
            // ProjectInLine fills projectionPoint; when it returns false the line does not move
            // this frame.
            var inLine = _selectLine.ProjectInLine(point, out projectionPoint);
            if (inLine)
            {
                // del is the offset from the projected point to the cursor and is added to both
                // endpoints, so the line keeps its length and direction. Example: a line from
                // (0,0,0) to (10,0,0) with the cursor at (4,0,2) and projection (4,0,0) gives del
                // (0,0,2), moving the line to z = 2.
                var del = point - projectionPoint;
                _selectLine.Start.Point += del;
                _selectLine.End.Point += del;

                App.Dispatch(
                    new UpdateCanvasVertexEvent(UpdateCanvasVertexEvent.Type.UpdateCanvasVertex, _selectLine.Start));
                App.Dispatch(
                    new UpdateCanvasVertexEvent(UpdateCanvasVertexEvent.Type.UpdateCanvasVertex, _selectLine.End));

                // Besides the new endpoints, the tip gets two points 100 times del on either side
                // of projectionPoint, a long guide running through the cursor.
                var points = new List<Vector3>
                {
                    _selectLine.Start.Point,
                    _selectLine.End.Point,
                    projectionPoint - del * 100,
                    projectionPoint + del * 100,
                };
                App.Dispatch(new CanvasEvent(CanvasEvent.Type.ShowCustomTip, projectionPoint, true, points));
            }
        }
    }

    private void Begin()
    {
        if (Input.GetMouseButtonDown(0))
        {
            //射线检测
            Ray ray = DesignScene.instance.CanvasCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            var layer = 1 << AppConstant.Layer.Canvas;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
            {
                var point = new Vector3(hit.point.x, 0, hit.point.z);
                // A vertex hit takes priority; the line test runs only when no vertex is under the
                // cursor.
                var selectVertex = SunHouseBean.Cur().CanvasBean.HitVertex(point);
                _selectVertex = selectVertex;
                if (selectVertex != null)
                {
                    _undoVertexPosition = selectVertex.Point;
                    App.Dispatch(new CanvasEvent(CanvasEvent.Type.ShowTip, selectVertex.Point, true, false, false));
                    // Setting _startPosition arms Move; a press on empty canvas leaves it zero, so
                    // no drag happens.
                    _startPosition = Input.mousePosition;
                    DesignScene.instance.Lock2DCamera(true);
                }
                else
                {
                    var selectLine = SunHouseBean.Cur().CanvasBean.HitLine(point);
                    _selectLine = selectLine;
                    if (selectLine != null)
                    {
                        _undoLineStartPosition = selectLine.Start.Point;
                        _undoLineEndPosition = selectLine.End.Point;
                        _startPosition = Input.mousePosition;
                        DesignScene.instance.Lock2DCamera(true);
                    }
                }
            }
        }
    }
}
