/*
 * Drives the free frame dialog. The button sets the shared command type and fades the GUIAnyFrame
 * panel in. The panel's manager reports the chosen frame parameters, which are dispatched on
 * AnyFrameSignal before the panel is hidden.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCOpeEleAnyFrameView : View
    {
        public Signal<AnyFrameParameter> AnyFrameSignal = new Signal<AnyFrameParameter>();

        private Button button;

        public GameObject GUIAnyFrame;

        private SHCommandType type = SHCommandType.Create_AnyFrame;

        internal void Init()
        {
            button = base.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }

            // GUIAnyFrame must be assigned before Init, because its CanvasGroup and manager are
            // looked up once here.
            CanvasGroup cg = GUIAnyFrame.GetComponent<CanvasGroup>();

            UISHAnyFrameMgr anyframeMgr = GUIAnyFrame.GetComponent<UISHAnyFrameMgr>();

            if (anyframeMgr != null)
            {
                anyframeMgr.OnAnyFrameDetermined += delegate (AnyFrameParameter FrameParameter)
                {
                    if (type == SHCommandType.Create_AnyFrame)
                    {
                        AnyFrameSignal.Dispatch(FrameParameter);

                        GUIAnyFrame.SetActive(false);
                    }
                };
            }

            // At startup the panel fades to transparent over 0.05 seconds and is then deactivated;
            // without a CanvasGroup it is deactivated at once.
            if (cg != null)
            {
                cg.DOFade(0f, 0.05f).OnComplete(delegate
                {
                    GUIAnyFrame.SetActive(false);
                });
            }
            else
            {
                GUIAnyFrame.SetActive(false);
            }
        }

        private void OnButtonClick()
        {
            VirtualSunHouseHelper.CmdType = type;

                if (type == SHCommandType.Create_AnyFrame)
                {
                    GUIAnyFrame.SetActive(true);

                    CanvasGroup cg = GUIAnyFrame.GetComponent<CanvasGroup>();

                    if (cg != null)
                    {
                        // Fades the panel in over 0.5 seconds; without a CanvasGroup the panel is
                        // just activated at full visibility.
                        cg.DOFade(1f, 0.5f);
                    }
                }
        }
    }
}
