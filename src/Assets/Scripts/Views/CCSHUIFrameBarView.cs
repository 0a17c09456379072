/*
 * Edits the height of one bar inside a frame's FrameBarGroup through a slide-in panel with a
 * millimetre field. After Init parks the panel off-screen, SetBar picks the frame and bar index
 * and Refresh shows that bar's current HeightM. Submit dispatches a UIAnyFrameBarParameter on
 * ClickSignal carrying the frame, the index, the old height and the typed height. It then slides
 * the panel out and hides it with the shared background. The _closing flag, cleared in OnEnable,
 * stops repeated submits during the slide.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views {
    public class CCSHUIFrameBarView : strange.extensions.mediation.impl.View {
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BarValueObject;

        private Button _submitButton;
        private Button _cancelButtom;

        private FrameBase frame;
        private int index;
        /// <summary>
        /// Cached from frame.FrameBarGroup[index] by SetBar. Refresh does nothing until it is set,
        /// and Submit reads its HeightM as the previous value.
        /// </summary>
        private FrameBar frameBar;
        private InputField _barValueInput;
 
        private SHCommandType type = SHCommandType.Update_AnyFrameBar;
        private bool _closing;
        private void OnEnable() {
            _closing = false;
        }
        public Signal<UIAnyFrameBarParameter> ClickSignal = new Signal<UIAnyFrameBarParameter>();



        private void Awake() {
            VirtualSunHouseHelper.ModiFrameBarObject = gameObject;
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
            var rect = GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f, false);
            rect.OnComplete(()=>{
                gameObject.SetActive(false);
            });
        }

        public void OnSubmitButtonClick() {
            if (!gameObject.activeInHierarchy || _closing) {
                return;
            }
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            // Converts millimetres to metres: 1200 typed becomes 1.2, stored as the new ArcHeightM
            // next to the bar's current HeightM.
            var value = float.Parse(_barValueInput.text) * 0.001f;

            UIAnyFrameBarParameter para = new UIAnyFrameBarParameter();
            para.cmdType = type;
            para.Frame = frame;
            para.Index = index;
            para.PreData.ArcHeightM = frameBar.HeightM;
            para.CurrentData.ArcHeightM = value;
            para.TargetID = -1;
            // Finds the map key whose value is this frame; -1 remains if none matches, and the
            // last matching key wins if several do.
            foreach (var item in VirtualSunHouseHelper.GALSARENReleationMap) {
                var bar = item.Value as FrameBase;
                if (bar != null && bar == frame) {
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

        public void SetBar(FrameBase _frame, int _index) {
            frame = _frame;
            index = _index;
            // The index must be within the range of FrameBarGroup for this lookup to succeed.
            frameBar = _frame.FrameBarGroup[_index];
        }

        public void Refresh() {
            if (frameBar == null) {
                return;
            }
            double value = frameBar.HeightM;
            // Converts metres to displayed millimetres: HeightM 1.2 becomes 1200 before rounding
            // and formatting.
            _barValueInput.text = VirtualSunHouseHelper.RoundMM((float)(value * 1000)).ToString(VirtualSunHouseHelper.MMAccuracy);
            _barValueInput.ActivateInputField();
        }

        private GameObject backGround;
    }
}
