/*
 * Toolbar view for the polygon frame tool. Init hides the polygon panel and its background. A
 * click on the button makes the polygon command current in VirtualCCHelper and shows both of them
 * again.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.injector;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCOpeEleFramePolygonView : View
    {
        private Button button;

        public GameObject GUIFramePloygon;
        public GameObject FramePloygonBackground;

        public CommandType type = CommandType.Create_FramePolygon;

        /// <summary>
        /// 事件参数!
        /// </summary>
        public Signal<FrameParameter> FrameClickSignal = new Signal<FrameParameter> ();

        internal void Init ()
        {
            button = this.GetComponent<Button> ();
            if (button != null) {
                button.onClick.AddListener (OnButtonClick);
            }

            CanvasGroup canvasGroup = GUIFramePloygon.GetComponent<CanvasGroup> ();

            UIFramePolygonCreateManager manager = GUIFramePloygon.GetComponent<UIFramePolygonCreateManager> ();
            
            if (manager != null) {
            }
            // With a CanvasGroup, the panel fades to alpha 0 over 0.05 s and is deactivated only
            // when the tween completes. Without one, it is deactivated at once.
            if (canvasGroup != null) {
                canvasGroup.DOFade (0f, .05f).OnComplete (() => {
                    GUIFramePloygon.SetActive (false);
                });
            } else {
                GUIFramePloygon.SetActive (false);
            }

            FramePloygonBackground.SetActive (false);
        }

        private void OnButtonClick ()
        {
            VirtualCCHelper.CmdType = type;
            // The panel is shown only while type still holds its default, Create_FramePolygon. The
            // fade-in to alpha 1 then takes 0.5 s.
            if (type == CommandType.Create_FramePolygon) {
                GUIFramePloygon.SetActive (true);
                CanvasGroup canvasGroup = GUIFramePloygon.GetComponent<CanvasGroup> ();
                
                if (canvasGroup != null) {
					canvasGroup.DOFade( 1f, 0.5f);
                }
                FramePloygonBackground.SetActive (true);
            }
        }
    }
}
