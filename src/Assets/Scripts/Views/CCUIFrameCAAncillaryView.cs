/*
 * Runs a small edit panel for one FrameCA's width, height or arc height. A caller hands it a frame
 * with SetFrame and fills the inputs with Refresh, which shows only the field that matches the
 * currently selected label. Submit builds a UIFrameCAParameter holding the frame's old values and
 * the edited ones, sends it through ClickSignal, then slides the panel off the right edge and
 * hides it. Cancel only slides and hides. The _closing flag, reset on enable, keeps one opening of
 * the panel from submitting twice.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Utils;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameCAAncillaryView : View
    {
        /// <summary>
        /// Containers whose first child InputField is looked up in Init; Refresh also switches
        /// their active state so that one field shows at a time.
        /// </summary>
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject ArcHeightInputObject;
        
        public GameObject SubmitObject;
        public GameObject CancelObject;
        /// <summary>
        /// events.
        /// </summary>
        public Signal<UIFrameCAParameter> ClickSignal = new Signal<UIFrameCAParameter>();

        private InputField _widthInput;
        private InputField _heightInput;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// Command kind written into every parameter this panel submits.
        /// </summary>
        protected CommandType type = CommandType.Update_FrameCA;
        /// <summary>
        /// Set when the slide-out starts and cleared in OnEnable, so submit is refused between a
        /// click and the panel hiding, and works again once the panel is reopened.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Frame being edited, set by SetFrame. Refresh returns early while it is null, but submit
        /// reads it directly, so SetFrame must run before any submit.
        /// </summary>
        private FrameCA _frame;

        public GameObject BackGround;
        private InputField _arcHeightInput;

        /// <summary>
        /// Resolves the three inputs and hooks the buttons, skipping an object with no Button
        /// component. It is called once from the mediator's OnRegister; a second call would add
        /// each button listener again.
        /// </summary>
        internal void Init()
        {
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _arcHeightInput = ArcHeightInputObject.GetComponentInChildren<InputField>();

            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {

                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }
        }

        private void Update()
        {
        }

        //提交参数，更新当前的框子
        public void OnSubmitButtonClick()
        {
            // Ignored while the panel is hidden or already sliding away, and this also covers the
            // return signal arriving through the mediator.
            if (!gameObject.activeInHierarchy || _closing) return;

            //构造previous values
            float wallheight = _frame.WallHeightMM;
            float archeigth = _frame.ArcHeightMM;

            var settings = new UIFrameCAParameter();
            settings.type = type;

            settings.FrameCA = _frame;

            // PreData is a snapshot of the frame before the edit; CurrentData below carries the
            // edited values, and both travel in the same parameter.
            settings.PreData.BarJonType = _frame.FrameBarJoinType;
            settings.PreData.WallHeightMM = _frame.WallHeightMM;
            settings.PreData.ArcHeightMM = _frame.ArcHeightMM;

            settings.PreData.P1MM = _frame.P1MM;
            settings.PreData.P2MM = _frame.P2MM;

            settings.PreData.hBarInfoModeEnum = _frame.HBarInfoMode;
            settings.PreData.vBarInfoModeEnum = _frame.VBarInfoMode;

            //设置变化的值
            settings.CurrentData.BarJonType = _frame.FrameBarJoinType;
            // Wall height and join type are not edited in this panel, so the current values copy
            // the frame's.
            settings.CurrentData.WallHeightMM = wallheight;
            // Arc height is capped at 45% of the entered width: width 1000 with arc 600 gives 450,
            // while arc 300 stays 300. float.Parse throws on text that is not a number, which ends
            // the submit before _closing is set and before anything is dispatched.
            settings.CurrentData.ArcHeightMM = float.Parse(_arcHeightInput.text) > float.Parse(_widthInput.text)*0.45f ?
                float.Parse(_widthInput.text) * 0.45f : float.Parse(_arcHeightInput.text);

            settings.CurrentData.P1MM = _frame.P1MM;
            // P2 is P1 plus the entered size, so P1 (0, 0) with width 1200 and height 800 gives
            // (1200, 800). All three fields are parsed whether or not they are visible, and
            // Refresh fills the hidden ones with the frame's own values.
            settings.CurrentData.P2MM = settings.CurrentData.P1MM + new Vector2(float.Parse(_widthInput.text), float.Parse(_heightInput.text));
            settings.CurrentData.hBarInfoModeEnum = _frame.HBarInfoMode;
            settings.CurrentData.vBarInfoModeEnum = _frame.VBarInfoMode;
            //内部Key
            settings.TargetID = -1;
            foreach (var pair in VirtualCCHelper.ReleationMap)
            {
                var framecas = pair.Value as FrameCA;
                if (framecas != null)
                {
                    if (framecas == _frame)
                        settings.TargetID = pair.Key;
                }
            }
            // The flag is set before dispatch so a second submit during the slide is refused.
            _closing = true;
            // Listeners run here, before the slide starts; the mediator passes the parameter on to
            // ms_Create.
            ClickSignal.Dispatch(settings);
            // Moves the panel's centre half its width plus 10 past the right screen edge over 0.5
            // s, so it ends fully off screen, then hides the background and the panel.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 关闭当前面板
        /// </summary>
        public void OnCancelButtonClick()
        {
            // Only the active check guards cancel; it sends no parameter and runs the same
            // slide-out and hide as submit.
            if (!gameObject.activeInHierarchy) return;
            _closing = true;
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 将类传递给面板
        /// </summary>
        /// <param name="frame"></param>
        public void SetFrame(FrameCA frame)
        {
            _frame = frame;
        }

        // 将当前数据显示在面板上
        public void Refresh()
        {
            if (_frame == null) return;

            _widthInput.text = _frame.WidthMM.RoundMM().ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = _frame.HeightMM.RoundMM().ToString(VirtualCCHelper.MMAccuracy);
            // Arc height uses default float formatting, while width and height go through RoundMM
            // and the helper's accuracy format.
            _arcHeightInput.text = _frame.ArcHeightMM.ToString();
            // The name of VirtualCCHelper.CurrentGameObject picks the single field to show and
            // focus; any other name leaves the fields' active states as they were.
            if (VirtualCCHelper.CurrentGameObject.name == "FrameHDownValue")
            {
                ArcHeightInputObject.SetActive(false);
                HeightInputObject.SetActive(false);
                WidthInputObject.SetActive(true);
                _widthInput.ActivateInputField();
            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameVRightValue")
            {
                ArcHeightInputObject.SetActive(false);
                HeightInputObject.SetActive(true);
                WidthInputObject.SetActive(false);
                _heightInput.ActivateInputField();
            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameTopHeightValue")
            {
                ArcHeightInputObject.SetActive(true);
                HeightInputObject.SetActive(false);
                WidthInputObject.SetActive(false);
                _arcHeightInput.ActivateInputField();
            }
        }


    }
}
