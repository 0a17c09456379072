/*
 * Runs an edit panel for one FrameCAS: its width, height and arc height, plus the count and two
 * distances of its CAS arcs. SetFrame gives the panel its frame and Refresh copies the frame's
 * values into the inputs. Submit packs the frame's old values and the edited ones into a
 * UIFrameCASParameter, dispatches it on ClickSignal, and slides the panel off screen before hiding
 * it. Cancel only slides and hides. _closing, cleared in OnEnable, blocks a second submit while
 * the panel slides away.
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
    public class CCUIFrameCASAncillaryView : View
    {
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        /// <summary>
        /// events.
        /// </summary>
        public Signal<UIFrameCASParameter> ClickSignal = new Signal<UIFrameCASParameter>();

        private InputField _widthInput;
        private InputField _heightInput;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// Command kind put into every parameter this panel submits.
        /// </summary>
        protected CommandType type = CommandType.Update_FrameCAS;
        /// <summary>
        /// Set when the slide-out starts and cleared when the panel is enabled again; submit is
        /// refused while it is set.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Frame under edit; submit reads it directly, so SetFrame must run before any submit.
        /// </summary>
        private FrameCAS _frame;

        public GameObject BackGround;
        /// <summary>
        /// Unlike the other inputs, this one is assigned directly rather than looked up in Init, so
        /// it must be set before Refresh or submit run.
        /// </summary>
        public InputField _arcHeightInput;

        //CAS的个数
        public GameObject CASCountInputObject;
        //CAS的中间框到拱顶外侧的距离
        public GameObject CASInOutDisInputObject;
        //拱顶外侧的距离
        public GameObject CASFrameDisInputObject;
        /// <summary>
        /// Filled in Init from the first InputField under each container object.
        /// </summary>
        private InputField _casCountInput;
        private InputField _casInOutDisInput;
        private InputField _casFrameDisInput;

        /// <summary>
        /// Looks up every input except the arc height, and hooks only the buttons that have a
        /// Button component. It is meant to run once, from the mediator's OnRegister.
        /// </summary>
        internal void Init()
        {
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _casCountInput = CASCountInputObject.GetComponentInChildren<InputField>();
            _casInOutDisInput = CASInOutDisInputObject.GetComponentInChildren<InputField>();
            _casFrameDisInput = CASFrameDisInputObject.GetComponentInChildren<InputField>();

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
            // Ignored when hidden or already closing; the mediator's return signal also arrives
            // here.
            if (!gameObject.activeInHierarchy || _closing) return;

            //构造previous values
            float wallheight = _frame.WallHeightMM;
            float archeigth = _frame.ArcHeightMM;
            int archcount = _frame.UniformCount;
            float archoutindis = _frame.ArcInSDisMM;
            float arch_frame = _frame.ArcInSFrameDisMM;

            var settings = new UIFrameCASParameter();
            settings.type = type;

            settings.FrameCAS = _frame;

            // PreData records the frame as it is before the edit.
            settings.PreData.BarJonType = _frame.FrameBarJoinType;
            settings.PreData.WallHeightMM = _frame.WallHeightMM;
            settings.PreData.ArcHeightMM = _frame.ArcHeightMM;

            settings.PreData.P1MM = _frame.P1MM;
            settings.PreData.P2MM = _frame.P2MM;

            settings.PreData.ArcCount = _frame.UniformCount;
            settings.PreData.ArcInOutDisMM = _frame.ArcInSDisMM;
            settings.PreData.ArcFrameMM = _frame.ArcInSFrameDisMM;
            settings.PreData.hBarInfoModeEnum = _frame.HBarInfoMode;
            settings.PreData.vBarInfoModeEnum = _frame.VBarInfoMode;

            //设置变化的值
            settings.CurrentData.BarJonType = _frame.FrameBarJoinType;
            // Wall height and join type are not edited in this panel and carry over from the
            // frame.
            settings.CurrentData.WallHeightMM = wallheight;
            // Arc height is capped at 45% of the entered width: width 2000 with arc 1000 gives
            // 900, while arc 500 stays 500.
            settings.CurrentData.ArcHeightMM = float.Parse(_arcHeightInput.text) > float.Parse(_widthInput.text) * 0.45f ?
                float.Parse(_widthInput.text) * 0.45f : float.Parse(_arcHeightInput.text);

            // int.Parse and float.Parse throw on text that is not a number, which ends the submit
            // before _closing is set or anything is dispatched, so the panel stays open.
            settings.CurrentData.ArcCount = int.Parse(_casCountInput.text);
            settings.CurrentData.ArcInOutDisMM = float.Parse(_casInOutDisInput.text);
            settings.CurrentData.ArcFrameMM = float.Parse(_casFrameDisInput.text);

            settings.CurrentData.P1MM = _frame.P1MM;
            // P1 does not move in this panel, and P2 is P1 plus the entered size: P1 (100, 0) with
            // width 1500 and height 900 gives (1600, 900).
            settings.CurrentData.P2MM = settings.CurrentData.P1MM + new Vector2(float.Parse(_widthInput.text), float.Parse(_heightInput.text));
            settings.CurrentData.hBarInfoModeEnum = _frame.HBarInfoMode;
            settings.CurrentData.vBarInfoModeEnum = _frame.VBarInfoMode;
            //内部Key
            settings.TargetID = -1;
            foreach (var pair in VirtualCCHelper.ReleationMap)
            {
                var framecas = pair.Value as FrameCAS;
                if (framecas != null)
                {
                    if (framecas == _frame)
                        settings.TargetID = pair.Key;
                }
            }
            // The flag is set before dispatch so the slide cannot be followed by a second submit.
            _closing = true;
            ClickSignal.Dispatch(settings);
            // Slides the panel's centre half its width plus 10 beyond the right screen edge in 0.5
            // s, then hides the background and the panel.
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
            // Only the active check guards cancel; nothing is dispatched.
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
        public void SetFrame(FrameCAS frame)
        {
            _frame = frame;
        }

        // 将当前数据显示在面板上
        public void Refresh()
        {
            if (_frame == null) return;

            _widthInput.text = _frame.WidthMM.RoundMM().ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = _frame.HeightMM.RoundMM().ToString(VirtualCCHelper.MMAccuracy);
            // Arc height and the CAS values use default ToString, while width and height go
            // through RoundMM and the helper's accuracy format.
            _arcHeightInput.text = _frame.ArcHeightMM.ToString();
            _casCountInput.text = _frame.UniformCount.ToString();
            _casInOutDisInput.text = _frame.ArcInSDisMM.ToString();
            _casFrameDisInput.text = _frame.ArcInSFrameDisMM.ToString();
        }


    }
}
