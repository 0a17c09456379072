/*
 * Edits the count of one SecurityFrame in a slide-out panel and reports the change as an update
 * command. SetSecurityFrame must run first: it stores the frame and snapshots its count, which
 * submit sends as the previous value and cancel writes back. Submit parses the input field, looks
 * up the frame's key in VirtualCCHelper.ReleationMap and dispatches ClickSignal. Both buttons then
 * slide the panel off the right edge and hide it along with BackGround.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUISecurityFrameView : strange.extensions.mediation.impl.View
    {
        public InputField SecurityFrameCountField;

        public GameObject SubmitObject;

        public GameObject CancelObject;

        public GameObject BackGround;

        public strange.extensions.signal.impl.Signal<UISecurityFrameParameter> ClickSignal = new strange.extensions.signal.impl.Signal<UISecurityFrameParameter>();

        private Button _submitButton;

        private Button _cancelButtom;

        private SecurityFrame securityFrame;

        /// <summary>
        /// Count captured by SetSecurityFrame. It is the baseline sent as PreData and the value
        /// restored on cancel.
        /// </summary>
        private int count;

        private CommandType type = CommandType.Update_SecurityFrame;
        /// <summary>
        /// Set when a close starts and cleared by OnEnable, so each showing of the panel accepts
        /// one submit while it slides out.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Adds listeners without removing earlier ones, so calling it more than once makes each
        /// click run its handler more than once.
        /// </summary>
        internal void Init()
        {
            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
                _submitButton.onClick.AddListener(OnSubmitButtonClick);

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
        }

        #region public API

        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
                return;

            UISecurityFrameParameter parameter = new UISecurityFrameParameter();
            parameter.type = type;
            parameter.SecurityFrame = securityFrame;
            parameter.PreData._count = count;
            // int.Parse throws on empty or non-integer text. That happens before _closing is set,
            // so the panel stays open and nothing is dispatched.
            parameter.CurrentData._count = int.Parse(SecurityFrameCountField.text);
            parameter.TargetID = -1;
            // If no entry holds this frame, TargetID stays -1; if several entries match, the last
            // one enumerated wins.
            foreach (var keyvalue in VirtualCCHelper.ReleationMap)
            {
                var targetSecurityframe = keyvalue.Value as SecurityFrame;
                if(targetSecurityframe != null)
                {
                    if(targetSecurityframe == securityFrame)
                    {
                        parameter.TargetID = keyvalue.Key;
                    }
                }
            }

            _closing = true;
            ClickSignal.Dispatch(parameter);

            var pRectTransform = GetComponent<RectTransform>();
            // The target x is past the right screen edge by half the panel width plus 10. For
            // example, a 1920-wide screen and a 400-wide panel give 1920 + 400 * 0.5 + 10 = 2130.
            pRectTransform.DOMoveX((Screen.width + pRectTransform.sizeDelta.x * 0.5f + 10), 0.5f)
                .OnComplete(() =>
            {
                BackGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }

        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
                return;
            _closing = true;

            // Writes back the snapshot from SetSecurityFrame and recalculates, undoing any change
            // to SecurityFrameCount made while the panel was open. Refresh then shows that value
            // in the field.
            securityFrame.SecurityFrameCount = count;
            securityFrame.ReCal();
            Refresh();

            var pRectTransform = GetComponent<RectTransform>();
            pRectTransform.DOMoveX((Screen.width + pRectTransform.sizeDelta.x * 0.5f + 10), 0.5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }

        public void SetSecurityFrame(SecurityFrame _securityFrame)
        {
            securityFrame = _securityFrame;
            count = _securityFrame.SecurityFrameCount;
        }

        public void Refresh()
        {
            if (securityFrame == null)
                return;

            SecurityFrameCountField.text = securityFrame.SecurityFrameCount.ToString();
        }

        #endregion
    }
}
