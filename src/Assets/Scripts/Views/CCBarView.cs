/*
 * Lets a bar inside a frame be moved by a long press followed by a drag, snapping it to other bars
 * of the same orientation, then reports the move as a bar-update command. A press on this object
 * arms a 0.6-second timer in Update. When the timer fires, InitBarList gathers the frame's other
 * bars, the bar is tinted green and VirtualCCHelper.DragMode is cleared so OnDrag reaches
 * HandleDrag. Each drag step moves the bar on one axis, and UpdateAncillaryLine shows a guide line
 * at the nearest bar within BarAdsorptiveValue and remembers that bar's coordinate. On release the
 * bar jumps to that coordinate if a guide is showing, UpdateBar dispatches the offset through
 * ClickSignal, the tint is undone and the guides are parked at -10.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DestMath;
using FairyGUI;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UniRx;
using Vectrosity;

namespace Assets.Scripts.Views
{
    public class CCBarView : View
    {
        #region

        /// <summary>
        /// Camera used both to project finger positions onto the drag plane and to place guide
        /// lines in screen space; falls back to Camera.main.
        /// </summary>
        public Camera RaycastCamera;
        /// <summary>
        /// Always false here, so HandleDrag moves the bar by the finger's frame-to-frame delta.
        /// </summary>
        private bool DragFromObjectCenter = false;

        /// <summary>
        /// A Horizental bar moves only in y and snaps to HList; a Vertical bar moves only in x and
        /// snaps to VList.
        /// </summary>
        public LineBarType _barType;

        private bool dragging;

        public bool Dragging
        {
            get { return dragging; }
            private set
            {
                if (dragging != value)
                    dragging = value;
            }
        }

        /// <summary>
        /// Frame that contains this bar, set by InitBarList.
        /// </summary>
        private Frame _ownFrame;

        private FingerGestures.Finger draggingFinger;
        private Bar _bar;
        private List<Bar> VUpList = new List<Bar>();
        private List<Bar> VDownList = new List<Bar>();
        private List<Bar> HLeftList = new List<Bar>();
        private List<Bar> HRightList = new List<Bar>();

        /// <summary>
        /// Other vertical bars of the owning frame, rebuilt at each long press; these are the snap
        /// candidates for a Vertical bar.
        /// </summary>
        private List<Bar> VList = new List<Bar>();
        /// <summary>
        /// Other horizontal bars of the owning frame, rebuilt at each long press; these are the
        /// snap candidates for a Horizental bar.
        /// </summary>
        private List<Bar> HList = new List<Bar>();

        public Signal<UIBarParameter> ClickSignal = new Signal<UIBarParameter>();

        #endregion

        #region

        /// <summary>
        /// Fills VList and HList from the parent frame's bar lists, leaving out the bar being moved
        /// so it cannot snap to itself. Nothing changes when bar is null, when it belongs to
        /// another GameObject, when this object has no ObjectScript entry, or when the parent's
        /// entry is not a Frame; the lists then keep their earlier contents.
        /// </summary>
        internal void InitBarList(Bar bar)
        {
            var parameter = bar as Bar;
            if (parameter == null)
            {
                return;
            }
            if (parameter.AttachObject != this.gameObject)
            {
                return;
            }
            if (VirtualCCHelper.ObjectScript.ContainsKey(this.gameObject))
            {
                CCBase val;
                // The frame is looked up under the parent's GameObject, not under this one.
                VirtualCCHelper.ObjectScript.TryGetValue(this.transform.parent.gameObject, out val);
                if (val != null)
                {
                    Frame frame = val as Frame;
                    if (frame != null)
                    {
                        this._ownFrame = frame;
                        VList.Clear();
                        foreach (var target in frame.VBarList)
                        {
                            if (target != bar)
                            {
                                VList.Add(target);
                            }
                        }
                        // Ordered by P1M.x; snapping later picks the nearest bar by live transform
                        // position, whatever this order is.
                        VList = VList.OrderBy((x) => x.P1M.x).ToList();
                        HList.Clear();
                        foreach (var target in frame.HBarList)
                        {
                            if (target != bar)
                            {
                                HList.Add(target);
                            }
                        }
                        HList = HList.OrderBy((x) => x.P1M.y).ToList();
                    }
                }
            }
        }

        internal void Init()
        {
            if (!RaycastCamera)
                RaycastCamera = Camera.main;
        }

        private void Start()
        {
            if (!RaycastCamera)
                RaycastCamera = Camera.main;
        }

        /// <summary>
        /// Intersects the camera ray through screenPos with a camera-facing plane through refPos;
        /// on failure worldPos stays refPos and false is returned.
        /// </summary>
        public bool ProjectScreenPointOnDragPlane(Vector3 refPos, Vector2 screenPos, out Vector3 worldPos)
        {
            worldPos = refPos;
            Transform camTransform = RaycastCamera.transform;
            Plane dragPlane = new Plane(-camTransform.forward, refPos);
            Ray cameraRay = RaycastCamera.ScreenPointToRay(screenPos);

            float dist = 0.0f;
            // Plane.Raycast is false when the ray is parallel to the plane or meets it behind the
            // ray origin.
            if (!dragPlane.Raycast(cameraRay, out dist))
            {
                return false;
            }
            worldPos = cameraRay.GetPoint(dist);
            return true;
        }

        private void HandleDrag(DragGesture gesture)
        {
            if (!enabled)
                return;
            if (gesture.Phase == ContinuousGesturePhase.Started)
            {
                Dragging = true;
                draggingFinger = gesture.Fingers[0];
            }
            else if (Dragging)
            {
                if (gesture.Fingers[0] != this.draggingFinger)
                    return; // only the finger that started this gesture can affect it

                if (gesture.Phase == ContinuousGesturePhase.Updated)
                {
                    Transform tf = this.transform;
                    Vector3 movementScreenSpace = Vector3.zero;

                    if (DragFromObjectCenter)
                    { // Move object by placing finger above object and dragging
                        Vector3 objToDrag;
                        if (ProjectScreenPointOnDragPlane(tf.position, draggingFinger.Position, out objToDrag))
                            movementScreenSpace = objToDrag - tf.position;
                    }
                    else
                    { // Drag object along with finger
                        Vector3 oldScreenPos, newScreenPos;
                        // If either projection fails, the movement stays zero for this update.
                        if (ProjectScreenPointOnDragPlane(tf.position, draggingFinger.PreviousPosition, out oldScreenPos) &&
                            ProjectScreenPointOnDragPlane(tf.position, draggingFinger.Position, out newScreenPos))
                            movementScreenSpace = newScreenPos - oldScreenPos;
                    }
                    // Zeroing one component locks the bar to its axis before the guide line is
                    // recomputed from the new position.
                    if (_barType == LineBarType.Horizental)
                        movementScreenSpace.x = 0;
                    else if (_barType == LineBarType.Vertical)
                        movementScreenSpace.y = 0;
                    tf.position += movementScreenSpace;
                    UpdateAncillaryLine();
                }
                else // Ended or Cancelled
                {
                    Dragging = false;
                }
            }
        }

        /// <summary>
        /// Snap targets for the current drag; the -10 component marks no target and is never
        /// applied, because the release check only uses a target whose guide line is visible.
        /// </summary>
        private Vector3 VPosBar = new Vector3(-10, 0, 0);
        private Vector3 HPosBar = new Vector3(0, -10, 0);
        /// <summary>
        /// Runs after each drag step. It resets both snap targets, then on the bar's axis finds
        /// candidate bars lying closer than BarAdsorptiveValue, picks the nearest and shows the
        /// guide at its screen coordinate; with no candidate the guide is parked at -10.
        /// </summary>
        private void UpdateAncillaryLine()
        {
            VPosBar = new Vector3(-10, 0, 0);
            HPosBar = new Vector3(0, -10, 0);
            if (_barType == LineBarType.Horizental)
            {
                bool HCalibrationMarkerFlg = false;
                var tf = this.transform;
                var v = Vector3.zero;
                // Example with BarAdsorptiveValue 0.05 and this bar at y = 1.00: bars at 1.03 and
                // 0.96 both qualify and 1.03 is nearer, so HPosBar becomes (x, 1.03, z).
                var adsorptiveList = HList.Where((x) => System.Math.Abs(x.AttachObject.transform.position.y - tf.position.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).ToList();
                if (adsorptiveList.Count > 0)
                {
                    HCalibrationMarkerFlg = true;
                    var bar = adsorptiveList.OrderBy((x) => System.Math.Abs(x.AttachObject.transform.position.y - tf.position.y)).ToList().FirstOrDefault();
                    if (bar != null)
                        v = bar.AttachObject.transform.position;
                }
                // The target keeps this bar's x and z and takes the candidate's y, so the guide's
                // transform y is set to a pixel row on screen.
                var screenPoint = RaycastCamera.WorldToScreenPoint(new Vector3(this.transform.position.x, v.y, this.transform.position.z));
                var lp = VirtualCCHelper.HAncillaryLine.transform.position;
                if (HCalibrationMarkerFlg)
                {
                    lp = new Vector3(lp.x, screenPoint.y, lp.z);
                    HPosBar = new Vector3(this.transform.position.x, v.y, this.transform.position.z);
                }
                else
                {
                    // -10 lies below every on-screen pixel row, and the release check reads it as
                    // no snap.
                    lp = new Vector3(lp.x, -10f, lp.z);
                }
                VirtualCCHelper.HAncillaryLine.transform.position = lp;
            }
            else if (_barType == LineBarType.Vertical)
            {
                bool VCalibrationMarkerFlg = false;
                var tf = this.transform;
                var v = Vector3.zero;
                // Same as the horizontal case with x in place of y: candidates within
                // BarAdsorptiveValue in x, the nearest gives VPosBar and the guide's screen x.
                var adsorptiveList = VList.Where((x) => System.Math.Abs(x.AttachObject.transform.position.x - tf.position.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).ToList();
                if (adsorptiveList.Count > 0)
                {
                    VCalibrationMarkerFlg = true;
                    var bar = adsorptiveList.OrderBy((x) => System.Math.Abs(x.AttachObject.transform.position.x - tf.position.x)).ToList().FirstOrDefault();
                    if (bar != null)
                        v = bar.AttachObject.transform.position;
                }
                var screenPoint = RaycastCamera.WorldToScreenPoint(new Vector3(v.x, this.transform.position.y, this.transform.position.z));
                var lp = VirtualCCHelper.VAncillaryLine.transform.position;
                if (VCalibrationMarkerFlg)
                {
                    lp = new Vector3(screenPoint.x, lp.y, lp.z);
                    VPosBar = new Vector3(v.x, this.transform.position.y, this.transform.position.z);
                }
                else
                {
                    lp = new Vector3(-10f, lp.y, lp.z);
                }
                VirtualCCHelper.VAncillaryLine.transform.position = lp;
            }
        }

        void OnDrag(DragGesture gesture)
        {
            // DragMode is true except between a long press firing and the next mouse release, so
            // ordinary drags never move the bar.
            if (VirtualCCHelper.DragMode)
                return;
            HandleDrag(gesture);
        }
        // Unlikely that this object is disabled when dragging, but it would
        // mean we no longer receive Ended and Cancelled notifications so
        // we need to act as though we were released, which means Dragging
        // becomes false.
        void OnDisable()
        {
            if (Dragging)
                Dragging = false;
        }
        #endregion




        #region
        /// <summary>
        /// Seconds since the last press on this bar or since the last long press fired; it grows
        /// every frame.
        /// </summary>
        private float countTime = 0;
        private bool longTouch = false;
        /// <summary>
        /// Hold time in seconds before a press starts drag mode.
        /// </summary>
        private float LongTime = 0.6f;
        /// <summary>
        /// Position when the long press fired; UpdateBar measures the offset from here to nowPos,
        /// after any snap.
        /// </summary>
        private Vector3 oriPos;
        private Vector3 nowPos;
        private float offset = 0;
        private RefBarPos refBarPos;
        void Update()
        {
            countTime += Time.deltaTime;
            if (longTouch && countTime > LongTime)
            {
                longTouch = false;
                countTime = 0f;
                // Candidate lists are rebuilt from the frame when drag mode starts, so they
                // reflect the bars as they are at that moment.
                InitBarList(_bar);
                VirtualCCHelper.DragMode = false;
                oriPos = this.transform.position;
                // Tints the bar and its children green and raises their sorting order so the
                // selected bar draws on top.
                SetGameObject(this.gameObject);
            }

            if (Input.GetMouseButtonDown(0))
            {
                // Presses over UI are ignored; the return also skips the release check below for
                // this frame.
                if (VirtualCCHelper.IsOnUGUI())
                    return;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject obj = hit.transform.gameObject;
                    // Every bar view runs this raycast, so only the view whose own object is hit
                    // arms the timer.
                    if (obj != this.gameObject)
                        return;
                    if (VirtualCCHelper.ObjectScript.ContainsKey(obj))
                    {
                        CCBase val;
                        VirtualCCHelper.ObjectScript.TryGetValue(obj, out val);
                        if (val != null)
                        {
                            Bar bar = val as Bar;
                            if (bar != null)
                            {
                                countTime = 0;
                                longTouch = true;
                                _bar = bar;
                            }
                        }
                    }
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Releases that did not start on this bar are ignored, leaving the shared guide
                // lines to the view that owns the press.
                if (_bar == null)
                {
                    return;
                }
                longTouch = false;
                // DragMode is still true after a release shorter than LongTime, so no move is
                // applied or sent.
                if(!VirtualCCHelper.DragMode)
                {
                    // A guide above -5 means the last drag step found a snap target, so the bar
                    // jumps to it before the offset is measured; -5 tells the parked -10 apart
                    // from a real screen coordinate. If both guides were up, VPosBar wins because
                    // it is applied last.
                    if (VirtualCCHelper.HAncillaryLine.transform.position.y > -5f)
                        this.transform.position = HPosBar;
                    if (VirtualCCHelper.VAncillaryLine.transform.position.x > -5f)
                        this.transform.position = VPosBar;
                    nowPos = this.transform.position;
                    UpdateBar();
                    ResetGameObject(this.gameObject);
                }
                _bar = null;
                // Restores the shared flag so OnDrag is blocked for every bar until the next long
                // press, then parks both guides off-screen.
                VirtualCCHelper.DragMode = true;
                if (VirtualCCHelper.VAncillaryLine != null)
                    VirtualCCHelper.VAncillaryLine.transform.position = new Vector3(-10, VirtualCCHelper.VAncillaryLine.transform.position.y, VirtualCCHelper.VAncillaryLine.transform.position.z);
                if (VirtualCCHelper.HAncillaryLine != null)
                    VirtualCCHelper.HAncillaryLine.transform.position = new Vector3(VirtualCCHelper.HAncillaryLine.transform.position.x, -10, VirtualCCHelper.HAncillaryLine.transform.position.z);
            }
        }
        /// <summary>
        /// Builds an Update_Bar command with a previous offset of 0 and a current offset equal to
        /// the axis distance times 1000. For example, a Vertical bar snapped from x = 2.000 to x =
        /// 2.035 gives Offset 35 with RefBar Left.
        /// </summary>
        private void UpdateBar()
        {
            if (_barType == LineBarType.Horizental)
            {
                refBarPos = RefBarPos.Down;
                offset = nowPos.y - oriPos.y;
            }
            else if (_barType == LineBarType.Vertical)
            {
                refBarPos = RefBarPos.Left;
                offset = nowPos.x - oriPos.x;
            }
            UIBarParameter parameter = new UIBarParameter();
            parameter.type = CommandType.Update_Bar;
            parameter.Bar = _bar;
            parameter.PreData.Align = _bar._barAlign;
            parameter.PreData.Offset = 0;
            parameter.PreData.RefBar = refBarPos;
            parameter.CurrentData.Align = _bar._barAlign;
            parameter.CurrentData.Offset = offset * 1000;
            parameter.CurrentData.RefBar = refBarPos;
            parameter.TargetID = -1;
            // TargetID becomes the key of the ReleationMap entry holding this same Bar; the last
            // match wins, and it stays -1 when none matches.
            foreach (KeyValuePair<int, CCBase> entry in VirtualCCHelper.ReleationMap)
            {
                Bar value = entry.Value as Bar;
                if (value != null && value == _bar)
                {
                    parameter.TargetID = entry.Key;
                }
            }
            this.ClickSignal.Dispatch(parameter);
        }
        #endregion

        #region 

        /// <summary>
        /// Recursively restores black and sorting order 1 on every LineRenderer under the object;
        /// reading .material gives each renderer its own material instance.
        /// </summary>
        private void ResetGameObject(GameObject parentGameObject)
        {
            LineRenderer lineRenderer = parentGameObject.GetComponent<LineRenderer>();
            if (lineRenderer != null)
            {
                Material mat = lineRenderer.material;
                if (mat!= null)
                {
                    mat.SetColor("_Color", Color.black);
                }
                lineRenderer.sortingOrder = 1;
            }
            foreach (Transform childTransform in parentGameObject.transform)
            {
                GameObject childGameObject = childTransform.gameObject;
                ResetGameObject(childGameObject);
            }
        }

        /// <summary>
        /// Mirror of ResetGameObject: green and sorting order 10 for the object and all its
        /// descendants.
        /// </summary>
        private void SetGameObject(GameObject parentGameObject)
        {
            LineRenderer lineRenderer = parentGameObject.GetComponent<LineRenderer>();
            if (lineRenderer != null)
            {
                Material mat = lineRenderer.material;
                if (mat != null)
                {
                    mat.SetColor("_Color", Color.green);
                }
                lineRenderer.sortingOrder = 10;
            }
            foreach (Transform childTransform in parentGameObject.transform)
            {
                GameObject childGameObject = childTransform.gameObject;
                SetGameObject(childGameObject);
            }
        }

        #endregion
    }
}
