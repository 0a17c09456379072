/*
 * Fills every unused hole of every AnyFrame with glass when the button is clicked. The click sets
 * the shared command mode, then takes the centre of each unused hole in frame-local coordinates.
 * It groups those centres per frame, each group with a parameter that carries that frame's ID. A
 * coroutine then dispatches one ClickSignal per hole, frame by frame. A mediator is expected to
 * call Init, then forward ClickSignal.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCOpeEleCompletionGlassView : View
    {
        Button button;
        public SHCommandType type = SHCommandType.Create_AnyGlass;

        public Signal<GALSARENSingleDrawParameter> ClickSignal = new Signal<GALSARENSingleDrawParameter>();

        internal void Init()
        {
            button = GetComponent<UnityEngine.UI.Button>();
            if (button != null)
                button.onClick.AddListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            // The global mode is switched before the empty check, so clicking with no objects
            // still changes the command mode.
            VirtualSunHouseHelper.CmdType = type;
            if (VirtualSunHouseHelper.GALSARENObjectScript.Count == 0)
                return;

            GALSARENSingleDrawParameter targetGlassParameter = new GALSARENSingleDrawParameter();
            List<Vector2d> touchPt = new List<Vector2d>();
            var batches = new List<KeyValuePair<List<Vector2d>, GALSARENSingleDrawParameter>>();
            // Each frame's holes are queued with their own copy of targetGlassParameter, so OwnID
            // matches the AnyFrame that owns the holes.
            foreach (var key in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if (key.Value.TypeName == "AnyFrame")
                {
                    AnyFrame ft = key.Value as AnyFrame;
                    if (ft != null)
                    {
                        targetGlassParameter.cmdType = type;
                        targetGlassParameter.OwnID = key.Key;
                        targetGlassParameter.MousePos = Input.mousePosition;
                        touchPt = new List<Vector2d>();
                        // A fresh list per frame keeps each batch's points separate from the next
                        // frame's.
                        ft.HoleInfoGroup.ForEach(hole =>
                        {
                            if (!hole.IsUse)
                            {
                                // The hole centre is the plain average of its outline points, e.g.
                                // corners (0,0),(2,0),(2,2),(0,2) give (1,1).
                                var aveX = hole.PtList.Average(pt => pt.x);
                                var aveY = hole.PtList.Average(pt => pt.y);
                                var vect2d = ft.TransAbsoluteToVector(new Vector3d((float)aveX, (float)aveY, 0));
                                touchPt.Add(vect2d);
                            }
                        });
                        // Frames whose holes are all in use add no batch, so they send no signal.
                        if (touchPt.Count > 0)
                            batches.Add(new KeyValuePair<List<Vector2d>, GALSARENSingleDrawParameter>(touchPt, new GALSARENSingleDrawParameter(targetGlassParameter)));
                    }
                }
            }

            // The work runs as a coroutine, so the click handler returns at once and the
            // dispatches spread over later frames.
            if (batches.Count > 0)
                StartCoroutine(SendGlassBatches(batches));

        }

        IEnumerator SendGlassSignal(List<Vector2d> worldList, GALSARENSingleDrawParameter targetGlassParameter)
        {
            // Each point gets its own parameter built from the batch template, and only
            // WorldPosVector differs between them.
            for (int i = 0; i < worldList.Count; i++)
            {
                var glassParameter = new GALSARENSingleDrawParameter(targetGlassParameter);
                glassParameter.WorldPosVector = worldList[i];
                ClickSignal.Dispatch(glassParameter);
                // The 0.01 s wait paces the dispatches. Three holes take at least three waits, and
                // at least one rendered frame each.
                yield return new WaitForSeconds(0.01f);
            }
        }

        private IEnumerator SendGlassBatches(List<KeyValuePair<List<Vector2d>, GALSARENSingleDrawParameter>> batches)
        {
            // Yielding on the nested coroutine makes the batches run strictly in order. The next
            // frame's holes start only after every hole of the previous frame has been sent.
            foreach (var batch in batches)
                yield return StartCoroutine(SendGlassSignal(batch.Key, batch.Value));
        }

    }
}
