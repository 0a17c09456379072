/*
 * Lets a line bar be repositioned by a long press followed by a drag, then reports the move as a
 * bar-update command. A mouse press that raycasts onto this GameObject arms a 0.6-second timer in
 * Update, but only when ObjectScript maps the object to a Bar. When the timer expires, the bar is
 * tinted green and the shared VirtualCCHelper.DragMode is cleared, which lets OnDrag pass
 * DragGesture events to HandleDrag. HandleDrag moves the transform along one axis only. On mouse
 * release after a drag, UpdateBar sends the offset through ClickSignal, the tint is undone,
 * DragMode is set back to true and both ancillary lines are parked at -10.
 */
using System.Collections.Generic;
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
    public class CCArcBarView : View
    {
        #region

        /// <summary>
        /// Camera used to project finger positions onto the drag plane; Init and Start fall back to
        /// Camera.main when none is assigned.
        /// </summary>
        public Camera RaycastCamera;
        /// <summary>
        /// Always false here, so HandleDrag takes the branch that moves the object by the finger's
        /// frame-to-frame delta.
        /// </summary>
        private bool DragFromObjectCenter = false;

        /// <summary>
        /// Sets the locked axis: a Horizental bar only moves in y and a Vertical bar only in x, and
        /// UpdateBar reads the matching coordinate.
        /// </summary>
        public LineBarType _barType;

        private bool dragging;

        /// <summary>
        /// True from a Started drag phase until the same finger sends a phase other than Updated;
        /// only Updated phases move the bar while it holds.
        /// </summary>
        public bool Dragging
        {
            get { return dragging; }
            private set
            {
                if (dragging != value)
                    dragging = value;
            }
        }

        private Frame _ownFrame;

        /// <summary>
        /// Finger that started the current drag; updates from any other finger are ignored.
        /// </summary>
        private FingerGestures.Finger draggingFinger;
        private Bar _bar;
        private List<Bar> VUpList = new List<Bar>();
        private List<Bar> VDownList = new List<Bar>();
        private List<Bar> HLeftList = new List<Bar>();
        private List<Bar> HRightList = new List<Bar>();

        /// <summary>
        /// Raised by UpdateBar once per completed long-press drag, carrying the bar and its new
        /// offset.
        /// </summary>
        public Signal<UIBarParameter> ClickSignal = new Signal<UIBarParameter>();

        #endregion

        #region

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
        /// Intersects the camera ray through screenPos with a plane that faces the camera and
        /// passes through refPos, so finger movement maps to world movement at the bar's depth. On
        /// failure worldPos keeps refPos and false is returned.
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
                        // Previous and current finger positions are projected at the same depth;
                        // if either projection fails, the movement stays zero for this update.
                        if (ProjectScreenPointOnDragPlane(tf.position, draggingFinger.PreviousPosition, out oldScreenPos) &&
                            ProjectScreenPointOnDragPlane(tf.position, draggingFinger.Position, out newScreenPos))
                            movementScreenSpace = newScreenPos - oldScreenPos;
                    }
                    // Zeroing one component locks the bar to its axis, e.g. a Vertical bar dragged
                    // by (0.3, 0.2, 0) moves by (0.3, 0, 0).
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
        /// For a Vertical bar this only sets VAncillaryLine's x to -10, keeping the guide parked; a
        /// Horizental bar leaves both lines as they are.
        /// </summary>
        private void UpdateAncillaryLine()
        {
            if (_barType == LineBarType.Vertical)
            {
                var lp = VirtualCCHelper.VAncillaryLine.transform.position;
                lp = new Vector3(-10f, lp.y, lp.z);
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
        /// every frame whether or not anything is pressed.
        /// </summary>
        private float countTime = 0;
        private bool longTouch = false;
        /// <summary>
        /// Hold time in seconds after which a press becomes a long press and drag mode starts.
        /// </summary>
        private float LongTime = 0.6f;
        /// <summary>
        /// Position when the long press fired; UpdateBar measures the offset from here to nowPos.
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
                countTime = 0;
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
                // Releases that did not start on this bar are ignored, which leaves the shared
                // ancillary lines untouched by other views.
                if (_bar == null)
                {
                    return;
                }
                longTouch = false;
                // DragMode is still true when the button is released before LongTime, so a short
                // click sends nothing and only clears the selection.
                if(!VirtualCCHelper.DragMode)
                {
                    nowPos = this.transform.position;
                    UpdateBar();
                    ResetGameObject(this.gameObject);
                }
                _bar = null;
                // Restores the shared flag so OnDrag is blocked for every bar until the next long
                // press, then parks both guide lines off-screen at -10.
                VirtualCCHelper.DragMode = true;
                if (VirtualCCHelper.VAncillaryLine != null)
                    VirtualCCHelper.VAncillaryLine.transform.position = new Vector3(-10, VirtualCCHelper.VAncillaryLine.transform.position.y, VirtualCCHelper.VAncillaryLine.transform.position.z);
                if (VirtualCCHelper.HAncillaryLine != null)
                    VirtualCCHelper.HAncillaryLine.transform.position = new Vector3(VirtualCCHelper.HAncillaryLine.transform.position.x, -10, VirtualCCHelper.HAncillaryLine.transform.position.z);
            }
        }
        /// <summary>
        /// Builds an Update_Bar command whose previous state is zero offset and whose current state
        /// is the drag distance on the bar's axis times 1000. For example, a Horizental bar moved
        /// from y = 1.20 to y = 1.25 gives Offset 50 with RefBar Down.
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
        /// Recursively restores black and sorting order 1 on every LineRenderer under the object,
        /// undoing SetGameObject. Reading lineRenderer.material gives each renderer its own
        /// material instance, so the tint affects only this bar.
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
