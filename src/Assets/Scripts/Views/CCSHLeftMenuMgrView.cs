/*
 * Drives the left tool menu, which holds two panels, draw tools and quick tools. The draw toggle
 * shows one panel and hides the other, and slides the quick-tool toggle out of the way. Clicking a
 * tool button highlights its icon and un-highlights the previous one. DoResetTool, called at Init
 * and from the mediator, returns every icon to the normal colour.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCSHLeftMenuMgrView : View
    {
        public GameObject DrawToolGroup;
        public GameObject FastToolGroup;
        /// <summary>
        /// The icon highlighted last. The next click restores it to normalColor.
        /// </summary>
        Image preImage = null;
        public Toggle DrawToolToggle;
        public Toggle FastToolToggle;

        /// <summary>
        /// Icon colours for tool buttons. The toggle buttons themselves use tnormalColor and
        /// tselectColor.
        /// </summary>
        Color normalColor = new Color(0, 0, 0, 1);
        Color selectColor = new Color(1, 0.5f, 0.3f, 1);

        Color tnormalColor = new Color(0.08627451f, 0.60784316f, 0.8352941f, 1);
        Color tselectColor = new Color(1, 0.49019608f, 0.29803923f, 1);
        /// <summary>
        /// Local Y targets for the quick-tool toggle. It moves to DrawToolCloseY when the draw
        /// panel opens and back to DrawToolOpenY when it closes.
        /// </summary>
        float DrawToolOpenY = -129;
        float DrawToolCloseY = -883;

        public void Init()
        {
            DrawToolToggle.onValueChanged.AddListener(isOn =>
            {
                DrawToolGroup.SetActive(isOn);
            });
            DrawToolToggle.onValueChanged.AddListener(isOn =>
            {
                FastToolGroup.SetActive(!isOn);
            });
            DrawToolToggle.onValueChanged.AddListener(isOn =>
            {
                // The tween takes 0.5 s, and toggling again starts another tween from the toggle's
                // current position.
                FastToolToggle.transform.DOLocalMoveY(isOn ? DrawToolCloseY : DrawToolOpenY, 0.5f);
            });
            DrawToolToggle.onValueChanged.AddListener(isOn =>
            {
                DrawToolToggle.GetComponent<Image>().color = isOn ? tselectColor : tnormalColor;
            });
            FastToolToggle.onValueChanged.AddListener(isOn =>
            {
                FastToolToggle.GetComponent<Image>().color = isOn ? tselectColor : tnormalColor;
            });

            // Only the buttons found under the groups at this moment get highlight listeners.
            // Buttons named CloseBtn are skipped, so they never take the highlight.
            var drawBtns = DrawToolGroup.GetComponentsInChildren<Button>();
            foreach (var btn in drawBtns)
            {
                var go = btn.gameObject;
                if (go != null && go.name != "CloseBtn")
                    btn.onClick.AddListener(() => { DoBtnClick(go); });
            }
            var fastBtns = FastToolGroup.GetComponentsInChildren<Button>();
            foreach (var btn in fastBtns)
            {
                var go = btn.gameObject;
                if (go != null && go.name != "CloseBtn")
                    btn.onClick.AddListener(() => { DoBtnClick(go); });
            }
            DoResetTool();
        }

        public void UpdateDrawToolPanel(bool openValue)
        {
            DrawToolGroup.SetActive(openValue);
        }

        public void UpdateFastToolPanel(bool openValue)
        {
            FastToolGroup.SetActive(openValue);
        }

        /// <summary>
        /// Each child Image of the clicked button in turn resets the previous highlight and becomes
        /// the new one. With two child images, only the last one stays highlighted.
        /// </summary>
        void DoBtnClick(GameObject gameObject)
        {
            foreach (Transform go in gameObject.transform)
            {
                Image img = go.GetComponent<Image>();
                if (img != null)
                {
                    if (preImage != null)
                        preImage.color = normalColor;
                    img.color = selectColor;
                    preImage = img;
                }
            }
        }

        internal void DoResetTool()
        {
            ResetDrawTool();
            ResetFastTool();
        }

        void ResetDrawTool()
        {
            resetDrawItemColor(DrawToolGroup);
        }

        void ResetFastTool()
        {
            resetDrawItemColor(FastToolGroup);
        }

        /// <summary>
        /// Resets child images to normalColor but leaves preImage set. The next click therefore
        /// recolours an already normal image, which has no effect.
        /// </summary>
        void resetDrawItemColor(GameObject target)
        {
            var btns = target.GetComponentsInChildren<Button>();
            foreach (var btn in btns)
            {
                foreach (Transform go in btn.gameObject.transform)
                {
                    Image img = go.GetComponent<Image>();
                    if (img != null)
                    {
                        img.color = normalColor;
                    }
                }
            }
        }

    }
}
