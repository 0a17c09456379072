/*
 * Handles left clicks in the 3D scene. Each frame it ignores input over the UGUI canvas, ray-casts
 * from the main camera, and on a hit clears every LineRenderer under rootGameObject to black
 * before colouring the picked object red. A second click on the current selection within 0.25
 * seconds raises DoubleSignal instead of re-selecting, and hits on a fixed set of value-label
 * objects raise AudoModiSignal with that object's name. Selection is shared through
 * VirtualCCHelper.CurrentGameObject, and a SelfManager on the hit object redirects selection to
 * its OwnGameObject.
 */
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;
namespace Assets.Scripts.Views
{

    public class CCRayCastView : View
    {
        public GameObject rootGameObject;   //点击获取的父节点
        public GameObject MainObject;       //主Camera上的挂载点
        public GameObject UGUIObject;       //ugui的挂载点
        public GameObject BackgroundPanel;  //挡板
        private EventSystem eventSystem;
        private GraphicRaycaster graphicRaycaster;
        /// <summary>
        /// Carries a clicked object's name, raised only for the ten label names tested in Update.
        /// </summary>
        public Signal<String> AudoModiSignal = new Signal<String>();
        public Signal DoubleSignal = new Signal();
        /// <summary>
        /// 上次点击时间
        /// </summary>
        private float t1;
        /// <summary>
        /// 当此点击时间
        /// </summary>
        private float t2;

        /// <summary>
        /// MainObject must carry an EventSystem and UGUIObject a GraphicRaycaster, because
        /// CheckGuiRaycastObjects uses both.
        /// </summary>
        internal void Init()
        {
            eventSystem = MainObject.GetComponent<EventSystem>();
            graphicRaycaster = UGUIObject.GetComponent<GraphicRaycaster>();
        }


        /// <summary>
        /// Builds a pointer event at the mouse position and asks the canvas raycaster for graphics
        /// under it; any result counts as the cursor being over UI.
        /// </summary>
        private bool CheckGuiRaycastObjects()
        {
            PointerEventData eventData = new PointerEventData(eventSystem);
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;
            List<RaycastResult> list = new List<RaycastResult>();
            graphicRaycaster.Raycast(eventData, list);
            return list.Count > 0;
        }
        void Update()
        {
            // Tested every frame before the button check, so clicks over this canvas change no
            // selection or timing state.
            if (CheckGuiRaycastObjects())
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {

                if (VirtualCCHelper.IsOnUGUI())
                {
                    return;
                }

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // realtimeSinceStartup ignores time scale, so the 0.25 s window still works
                    // while the game is paused or slowed.
                    t2 = Time.realtimeSinceStartup;//获取当前时间
                    // Example: presses at 3.10 s and 3.30 s give 0.20 < 0.25; if the second hit
                    // resolves to the current selection, DoubleSignal fires and the method returns
                    // before t1, highlighting or the label check.
                    if (t2 - t1 < 0.25f)//判断时间间隔
                    {
                        // Resolved through SelfManager the same way as the selection below, so
                        // clicking any part owned by the selected object counts.
                        GameObject objaa = hit.transform.gameObject;
                        SelfManager st = objaa.GetComponent<SelfManager>();
                        if (st != null)
                            objaa = st.OwnGameObject;
                        if (VirtualCCHelper.CurrentGameObject == objaa)
                        {
                            DoubleSignal.Dispatch();
                            return;
                        }
                    }
                    // Skipped on the double-click path, so t1 keeps the earlier press: a third
                    // click at 3.50 s measures 0.40 s and counts as a single click.
                    t1 = t2;
                    
                    VirtualCCHelper.CurrentGameObject = hit.transform.gameObject;
                    // Clears the old red lines under the root before the new target is coloured.
                    ResetGameObject(rootGameObject);
                    GameObject targetObj = hit.transform.gameObject;
                    SelfManager SM = VirtualCCHelper.CurrentGameObject.GetComponent<SelfManager>();
                    if (SM != null)
                    {
                        targetObj = SM.OwnGameObject;
                        VirtualCCHelper.CurrentGameObject = targetObj;
                    }
                    SetGameObject(targetObj);

                    // Tests the raw hit's name, not the SelfManager owner, so the signal carries
                    // the clicked child's name.
                    if (hit.transform.gameObject.name == "FrameHDownValue"
                        || hit.transform.gameObject.name == "FrameVRightValue"
                        || hit.transform.gameObject.name == "FrameHUpValue"
                        || hit.transform.gameObject.name == "FrameVLeftValue"
                        || hit.transform.gameObject.name == "FrameTopHeightValue"
                        || hit.transform.gameObject.name == "VLeftValue"
                        || hit.transform.gameObject.name == "VRightValue"
                        || hit.transform.gameObject.name == "HUpValue"
                        || hit.transform.gameObject.name == "HDownValue"
                        || hit.transform.gameObject.name == "ArcHUpValue")
                    {
                        AudoModiSignal.Dispatch(hit.transform.gameObject.name);
                    }
                }
                else
                {
                    ResetGameObject(rootGameObject);
                }
            }
        }

        /// <summary>
        /// Recurses depth-first through every descendant, setting each LineRenderer's colour to
        /// black and sortingOrder to 1.
        /// </summary>
        private void ResetGameObject(GameObject parentGameObject)
        {
            LineRenderer line = parentGameObject.GetComponent<LineRenderer>();
            if (line!=null)
            {
                Material mat = line.material;
                if (mat != null) mat.SetColor("_Color", Color.black);
                line.sortingOrder = 1;
            }
            foreach (Transform childrenObj in parentGameObject.transform)
            {
                ResetGameObject(childrenObj.gameObject);
            }
        }
        /// <summary>
        /// Like ResetGameObject but red with sortingOrder 10, so the selection draws above reset
        /// lines; children named CornerGroup or JoinBar and everything beneath them are skipped and
        /// keep their colour.
        /// </summary>
        private void SetGameObject(GameObject targetObj)
        {
            LineRenderer line = targetObj.GetComponent<LineRenderer>();
            if (line != null)
            {
                Material mat = line.material;
                if (mat != null) mat.SetColor("_Color", Color.red);
                line.sortingOrder = 10;
            }
            foreach (Transform childrenObj in targetObj.transform)
            {
                if (childrenObj.gameObject.name != "CornerGroup" && childrenObj.gameObject.name != "JoinBar")
                SetGameObject(childrenObj.gameObject);
            }
        }


    }
}
