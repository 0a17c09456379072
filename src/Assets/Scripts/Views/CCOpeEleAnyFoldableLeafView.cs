/*
 * Places a foldable leaf in two stages. The button sets the shared command type to this view's
 * type and shows a foldable-options panel over a background. When that panel reports the chosen
 * options, they are stored and both panels are hidden after a short tween. Then, while the type
 * stays active, LateUpdate waits for a left-button release outside the UI and finds the frame
 * elements under the cursor. It dispatches a GALSARENDrawBaseParameter carrying the frame key, the
 * positions and the stored options.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCOpeEleAnyFoldableLeafView : View
    {
        public Signal<GALSARENDrawBaseParameter> ClickSignal = new Signal<GALSARENDrawBaseParameter>();

        private GameObject background;

        private GameObject foldableOptions;

        private Button button;

        public SHCommandType type = SHCommandType.Create_FoldLeaf;

        /// <summary>
        /// Holds the options last reported by the options panel; it is null until the panel
        /// reports, and it is attached to every dispatched parameter.
        /// </summary>
        private int[] rawFoldableOptions;

        internal void Init()
        {
            button = base.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        private void OnButtonClick()
        {
            VirtualSunHouseHelper.CmdType = type;

            // The panel and background objects are fetched from the shared helper on each click,
            // not once in Init.
            foldableOptions = VirtualSunHouseHelper.FoldableOptionsObject;

            background = VirtualSunHouseHelper.BackgroundPanel;

            background.SetActive(true);

            CCSHUIFoldableOptionsView foldableOptionsView = foldableOptions.GetComponent<CCSHUIFoldableOptionsView>();

            foldableOptions.SetActive(true);

            if (foldableOptionsView != null)
            {
                // Runs when the options view reports a change; it stores the values and then
                // closes both panels.
                foldableOptionsView.OnOptionsChanged += delegate (int[] value)
                {
                    rawFoldableOptions = value;

                    // A 0.5-second tween moves this button's z position to 0.1; its completion
                    // callback hides the background and the options panel.
                    this.GetComponent<RectTransform>().DOMoveZ(0.1f, 0.5f).OnComplete(delegate
                    {
                        background.SetActive(false);

                        foldableOptions.SetActive(false);
                    });
                };
            }
        }

        /// <summary>
        /// Returns true when the shared graphic raycaster finds any UI element under the mouse.
        /// </summary>
        private bool CheckGuiRaycastObjects()
        {
            PointerEventData pointerEventData = new PointerEventData(VirtualSunHouseHelper.UIEventSystem);
            pointerEventData.pressPosition = Input.mousePosition;
            pointerEventData.position = Input.mousePosition;

            List<RaycastResult> list = new List<RaycastResult>();
            VirtualSunHouseHelper.UIGraphicRaycaster.Raycast(pointerEventData, list);

            return list.Count > 0;
        }

        public void LateUpdate()
        {
            if (type != VirtualSunHouseHelper.CmdType)
            {
                return;
            }

            // This guard checks GALSARENObjectScript, but the loop below iterates GALSARENReleationMap.
            if (VirtualSunHouseHelper.GALSARENObjectScript.Count == 0)
            {
                return;
            }

            if (CheckGuiRaycastObjects())
            {
                return;
            }

            if (VirtualSunHouseHelper.IsOnUGUI())
            {
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                bool clickin = false;

                GALSARENDrawBaseParameter galsaRenBarParameter = new GALSARENDrawBaseParameter();

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                foreach (KeyValuePair<int, GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
                {
                    FrameBase frameBase = item.Value as FrameBase;

                    // Unlike the bar view, CheckIn here receives the command type as well as the
                    // mouse position.
                    if (frameBase != null && item.Value.CheckIn(Input.mousePosition, type))
                    {
                        // There is no break, so if several frames match, the last one in
                        // enumeration order supplies the values.
                        clickin = true;

                        galsaRenBarParameter.cmdType = type;

                        galsaRenBarParameter.OwnID = item.Key;

                        galsaRenBarParameter.MousePos = Input.mousePosition;

                        Vector3 mousePos = Input.mousePosition;

                        // The depth is the absolute z distance from camera to frame, which puts
                        // the world point on the frame's plane; for example, a camera at z -10 and
                        // a frame at z 2 give 12.
                        mousePos.z = System.Math.Abs(frameBase.AttachObject.transform.position.z - Camera.main.gameObject.transform.position.z);

                        Vector3 result = Camera.main.ScreenToWorldPoint(mousePos);

                        galsaRenBarParameter.WorldPosVector = frameBase.TransAbsoluteToVector(new Vector3d(result));

                        // This may be null if the options panel has not reported before the click.
                        galsaRenBarParameter.FoldableOptions = rawFoldableOptions;
                    }
                }

                // The parameter is dispatched only when at least one frame contained the release
                // point.
                if (clickin)
                {
                    ClickSignal.Dispatch(galsaRenBarParameter);
                }
            }
        }
    }
}
