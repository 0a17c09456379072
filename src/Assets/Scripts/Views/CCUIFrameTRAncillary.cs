/*
 * Pairs a smaller FrameTR edit panel with a mediator wired the same way as the full one: it runs
 * Init, forwards ClickSignal to MS_CommandCtr, and maps MS_BackgroundClicked and MS_Return to
 * cancel and submit. Refresh fills the width, height and triangle-height inputs. Then, by the name
 * of VirtualCCHelper.CurrentGameObject, it shows and focuses just one of them. Submit keeps the
 * frame's join type, wall height, P1 and bar-info modes, takes only the new P2 and triangle height
 * from the inputs, and then dispatches and slides out as the full panel does.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameTRAncillaryMediator : Mediator
    {
        [CCInject]
        public CCUIFrameTRAncillaryView ccUIFrameTRAncillaryView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIFrameTRAncillaryView.Init();
            ccUIFrameTRAncillaryView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameTRAncillaryView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameTRAncillaryView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameTRParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }


    public class CCUIFrameTRAncillaryView : View
    {
        public GameObject WidthInputObject;
        public GameObject HeightInputObject;
        public GameObject TRHeightInputObject;



        public GameObject SubmitObject;
        public GameObject CancelObject;

        private InputField _widthInput;
        private InputField _heightInput;
        private InputField _trHeightInput;

        private Button _submitButton;
        private Button _cancelButtom;
        private FrameTR _frameTR;

        private CommandType type = CommandType.Update_FrameTR;
        /// <summary>
        /// Reset on enable and set once submit or cancel starts, so a repeated submit during the
        /// slide-out is ignored.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIFrameTRParameter> ClickSignal = new Signal<UIFrameTRParameter>();
        public GameObject BackGround;



        internal void Init()
        {
            // The InputFields are found under the assigned objects, so Init must run before
            // Refresh or a submit can use them.
            _widthInput = WidthInputObject.GetComponentInChildren<InputField>();
            _heightInput = HeightInputObject.GetComponentInChildren<InputField>();
            _trHeightInput = TRHeightInputObject.GetComponentInChildren<InputField>();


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




        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            UIFrameTRParameter uIFrameTRData = new UIFrameTRParameter();
            uIFrameTRData.type = type ;
            uIFrameTRData.FrameTR = _frameTR;

            uIFrameTRData.PreData.BarJonType =_frameTR.FrameBarJoinType;
            uIFrameTRData.PreData.WallHeightMM = _frameTR.WallHeightMM;
            uIFrameTRData.PreData.P1MM = _frameTR.P1MM;
            uIFrameTRData.PreData.P2MM = _frameTR.P2MM;
            uIFrameTRData.PreData.TRHeightMM = _frameTR.TriagnelHeightMM;
            uIFrameTRData.PreData.hBarInfoModeEnum = _frameTR.HBarInfoMode;
            uIFrameTRData.PreData.vBarInfoModeEnum = _frameTR.VBarInfoMode;


            //更新信息
            uIFrameTRData.CurrentData.BarJonType = _frameTR.FrameBarJoinType;
            uIFrameTRData.CurrentData.WallHeightMM = _frameTR.WallHeightMM;
            uIFrameTRData.CurrentData.P1MM = _frameTR.P1MM;
            // All three inputs are parsed even though Refresh shows only one. The hidden ones
            // submit the text Refresh wrote through RoundMM, so P2 can differ from the frame's by
            // that rounding. Non-numeric text makes float.Parse throw before _closing is set,
            // which leaves the panel open.
            uIFrameTRData.CurrentData.P2MM = uIFrameTRData.CurrentData.P1MM +
                                                 new Vector2(
                                                     (float.Parse(_widthInput.text)),
                                                     (float.Parse(_heightInput.text)));

            uIFrameTRData.CurrentData.TRHeightMM = float.Parse(_trHeightInput.text);
            uIFrameTRData.CurrentData.hBarInfoModeEnum = _frameTR.HBarInfoMode;
            uIFrameTRData.CurrentData.vBarInfoModeEnum = _frameTR.VBarInfoMode;



            //发送消息
            uIFrameTRData.TargetID = -1;
            // TargetID stays -1 unless a FrameTR entry in ReleationMap matches; the last matching
            // key wins.
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "FrameTR")
                {
                    var ttarget = item.Value as FrameTR;
                    if (ttarget != null && ttarget == _frameTR)
                    {
                        uIFrameTRData.TargetID = item.Key;
                    }
                }
            }


            _closing = true;
            ClickSignal.Dispatch(uIFrameTRData);

            // The target x lies past the right screen edge, at Screen.width plus half the panel
            // width plus 10; after 0.5 seconds the callback hides the background and the panel.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(
                delegate
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }


        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            // No signal is sent on cancel; setting _closing stops a submit from MS_Return while
            // the panel slides out.
            _closing = true;
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(
                delegate
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }


        /// <summary>
        /// Stores the frame only; Refresh has to follow to fill the inputs.
        /// </summary>
        public void SetFrame(FrameTR frame)
        {
            _frameTR = frame;
        }

        public void Refresh()
        {
            if (_frameTR == null)
            {
                return;
            }
            _widthInput.text = VirtualCCHelper.RoundMM(_frameTR.WidthMM).ToString(VirtualCCHelper.MMAccuracy);
            _heightInput.text = VirtualCCHelper.RoundMM(_frameTR.HeightMM).ToString(VirtualCCHelper.MMAccuracy);
            _trHeightInput.text = VirtualCCHelper.RoundMM(_frameTR.TriagnelHeightMM).ToString(VirtualCCHelper.MMAccuracy);

            // FrameHDownValue shows the width input, FrameVRightValue the height input and
            // FrameTopHeightValue the triangle-height input, each focused so typing goes straight
            // in. Any other name leaves the inputs' visibility as it was.
            if (VirtualCCHelper.CurrentGameObject.name == "FrameHDownValue")
            {
                TRHeightInputObject.SetActive(false);
                HeightInputObject.SetActive(false);
                WidthInputObject.SetActive(true);

                _widthInput.ActivateInputField();
            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameVRightValue")
            {
                TRHeightInputObject.SetActive(false);
                HeightInputObject.SetActive(true);
                WidthInputObject.SetActive(false);
                _heightInput.ActivateInputField();
            }
            else if (VirtualCCHelper.CurrentGameObject.name == "FrameTopHeightValue")
            {
                TRHeightInputObject.SetActive(true);
                HeightInputObject.SetActive(false);
                WidthInputObject.SetActive(false);
                _trHeightInput.ActivateInputField();
            }
        }
    }
}
