/*
 * Edits the position of one mullion bar through a slide-in panel with a millimetre input field and
 * Submit and Cancel buttons. Init wires the buttons and parks the panel off-screen. Callers then
 * pick the bar with SetBar and fill the field with Refresh. Submit turns the typed offset back
 * into two endpoint vectors, packs the old and new endpoints into a UIAnyBarParameter and
 * dispatches it on ClickSignal. Submit and Cancel both slide the panel out and then hide it along
 * with the shared background panel, and the _closing flag, reset in OnEnable, blocks a second
 * Submit during that slide.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views {
    public class CCSHUIBarView : strange.extensions.mediation.impl.View {
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BarValueObject;

        private Button _submitButton;
        private Button _cancelButtom;
        private MullionBar _bar;
        private InputField _barValueInput;

        private SHCommandType type = SHCommandType.Update_AnyBar;
        /// <summary>
        /// Set when a close starts and cleared each time the object is enabled, so Submit fires at
        /// most once per showing, even if the Return signal and the button both arrive while the
        /// 0.5 s slide runs.
        /// </summary>
        private bool _closing;
        private void OnEnable() {
            _closing = false;
        }
        public Signal<UIAnyBarParameter> ClickSignal = new Signal<UIAnyBarParameter>();



        private void Awake() {
            VirtualSunHouseHelper.ModiBarObject = gameObject;
        }

        internal void Init() {
            backGround = VirtualSunHouseHelper.BackgroundPanel;
            _barValueInput = BarValueObject.GetComponent<InputField>();

            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null) {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null) {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }

            // The target X is the screen width plus half the panel width plus 10 px, which puts
            // the panel fully past the right edge; the 0.01 s tween makes this an almost instant
            // park before the object is deactivated.
            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f, false);
            rect.OnComplete(() => {
                gameObject.SetActive(false);
            });
        }

        public void OnSubmitButtonClick() {
            if (!gameObject.activeInHierarchy || _closing) {
                return;
            }
            Vector2d p1 = Vector2d.zero;
            Vector2d p2 = Vector2d.zero;
            // The field holds millimetres and bar coordinates are in metres, so typing 250 gives
            // 0.25; the offset is measured from the owning frame's P1M, not from the bar itself.
            var value = float.Parse(_barValueInput.text) * 0.001f;
            // A Horizental bar keeps its own x endpoints and gets a new y, frame P1M.y plus the
            // offset; a Vertical bar keeps its y endpoints and gets a new x. Any other bar type
            // leaves both points at zero.
            if (_bar.BarType == AnyBarType.Horizental) {
                p1 = _bar.OwnFrame.TransAbsoluteToVector(new Vector2d(_bar.P1M.x, value + _bar.OwnFrame.P1M.y));
                p2 = _bar.OwnFrame.TransAbsoluteToVector(new Vector2d(_bar.P2M.x, value + _bar.OwnFrame.P1M.y));
            } else if (_bar.BarType == AnyBarType.Vertical) {
                p1 = _bar.OwnFrame.TransAbsoluteToVector(new Vector2d(value + _bar.OwnFrame.P1M.x, _bar.P1M.y));
                p2 = _bar.OwnFrame.TransAbsoluteToVector(new Vector2d(value + _bar.OwnFrame.P1M.x, _bar.P2M.y));
            }

            UIAnyBarParameter para = new UIAnyBarParameter();
            para.cmdType = type;
            para.Bar = _bar;
            para.PreData.P1Vector = _bar.P1MVector;
            para.PreData.P2Vector = _bar.P2MVector;
            para.CurrentData.P1Vector = p1;
            para.CurrentData.P2Vector = p2;
            para.TargetID = -1;
            // TargetID stays -1 when no map entry holds this bar; the loop does not break, so if
            // several keys hold the bar, the last one seen wins.
            foreach (var item in VirtualSunHouseHelper.GALSARENReleationMap) {
                var bar = item.Value as MullionBar;
                if (bar != null && bar == _bar) {
                    para.TargetID = item.Key;
                }
            }


            _closing = true;
            ClickSignal.Dispatch(para);

            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f, false);
            rect.OnComplete(() => {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }

        public void OnCancelButtonClick() {
            if (!gameObject.activeInHierarchy) {
                return;
            }
            _closing = true;
            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f, false);
            rect.OnComplete(() => {
                backGround.SetActive(false);
                gameObject.SetActive(false);
            });
        }

        public void SetBar(MullionBar bar) {
            _bar = bar;
        }

        public void Refresh() {
            if (_bar == null) {
                return;
            }
            // Inverse of Submit: the offset of the bar centre from the frame's P1M. For example,
            // centre y 1.25 m and P1M.y 1.0 m give 0.25, which shows as 250 after rounding and
            // formatting with the helper's accuracy.
            double value = 0;
            if (_bar.BarType == AnyBarType.Horizental) {
                value = _bar.CenterPt3.y - _bar.OwnFrame.P1M.y;
            } else if (_bar.BarType == AnyBarType.Vertical) {
                value = _bar.CenterPt3.x - _bar.OwnFrame.P1M.x;
            }
            _barValueInput.text = VirtualSunHouseHelper.RoundMM((float)value * 1000).ToString(VirtualSunHouseHelper.MMAccuracy);
            _barValueInput.ActivateInputField();
        }

        private GameObject backGround;
    }
}
