/*
 * Provides a slide-out panel that edits a JoinBar's length and the height of its bottom edge.
 * Refresh fills the two inputs from the bar; submit turns them into new corner points, packs old
 * and new points into a UIJoinBarParameter, dispatches it on ClickSignal and slides the panel off
 * screen. Init must run before Refresh, and SetJoinBar before both Refresh and submit.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIJoinBarView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// 高度输入框
        /// </summary>
        public GameObject HeightInputObject;
        /// <summary>
        /// 墙高度输入框
        /// </summary>
        public GameObject WallHeightInputObject;
        /// <summary>
        /// 确认按钮
        /// </summary>
        public GameObject SubmitObject;
        /// <summary>
        /// 取消按钮
        /// </summary>
        public GameObject CancelObject;
        /// <summary>
        /// 高度输入框
        /// </summary>
        private InputField _heightInput;
        /// <summary>
        /// 墙高度输入框
        /// </summary>
        private InputField _wallHeightInput;
        /// <summary>
        /// 确认按钮
        /// </summary>
        private Button _submitButton;
        /// <summary>
        /// 取消按钮
        /// </summary>
        private Button _cancelButtom;

        public GameObject BackGround;

        JoinBar joinBar;
        /// <summary>
        /// 类型
        /// </summary>
        CommandType type = CommandType.Update_JoinBar;
        /// <summary>
        /// Set when submit or cancel starts the slide-out so a repeated submit returns at the
        /// guard; cleared by OnEnable on the next show.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public Signal<UIJoinBarParameter> ClickSignal = new Signal<UIJoinBarParameter>();

        /// <summary>
        /// A click listener is added only when the holder object itself has a Button component.
        /// </summary>
        internal void Init()
        {            
            _heightInput = this.HeightInputObject.GetComponentInChildren<InputField>();
            _wallHeightInput = this.WallHeightInputObject.GetComponentInChildren<InputField>();          

            _submitButton = this.SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }

            _cancelButtom = this.CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
            {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }
        }

        /// <summary>
        /// 确认点击事件
        /// </summary>
        public void OnSubmitButtonClick()
        {
            if (!gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            UIJoinBarParameter parameter = new UIJoinBarParameter();
            parameter.type = type;
            parameter.TargetJoinBar = joinBar;
            parameter.PreData.P1MM = joinBar.P1MM;
            parameter.PreData.P2MM = joinBar.P2MM;            
            // Vertical bars keep x, use the fixed JoinBarWidthMM across and the length along y;
            // horizontal bars take the length along x. Example: P1 x 300, wall 800, length 1200
            // gives (300, 800) to (300 + JoinBarWidthMM, 2000) vertically, or (300, 800) to (1500,
            // 800 + JoinBarWidthMM) horizontally. A bar that is neither leaves CurrentData points
            // unassigned here.
            if (joinBar.IsVertical())
            {
                // Both inputs must parse as floats; otherwise float.Parse throws before _closing
                // is set, so nothing is dispatched and the panel stays open.
                parameter.CurrentData.P1MM = new Vector2(joinBar.P1MM.x, float.Parse(_wallHeightInput.text));
                parameter.CurrentData.P2MM = new Vector2(joinBar.P1MM.x + VirtualCCHelper.JoinBarWidthMM, float.Parse(_wallHeightInput.text) + float.Parse(_heightInput.text));
            }
            else if (joinBar.IsHorizontal())
            {
                parameter.CurrentData.P1MM = new Vector2(joinBar.P1MM.x, float.Parse(_wallHeightInput.text));
                parameter.CurrentData.P2MM = new Vector2(joinBar.P1MM.x + float.Parse(_heightInput.text), float.Parse(_wallHeightInput.text) + VirtualCCHelper.JoinBarWidthMM);
            }

            // Stays -1 when no map entry holds this bar; with no break, the last matching key
            // enumerated wins.
            parameter.TargetID = -1;
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                var target = item.Value as JoinBar;
                if (target != null && target == joinBar)
                {
                    parameter.TargetID = item.Key;
                }
            }

            _closing = true;
            ClickSignal.Dispatch(parameter);

            //运动动画            
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }


        /// <summary>
        /// 取消点击事件
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            // Nothing is dispatched; _closing is not checked first, so a cancel during a slide-out
            // starts another tween to the same target.
            _closing = true;

            //运动动画            
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10f, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        public void SetJoinBar(JoinBar _joinBar)
        {
            joinBar = _joinBar;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            if (joinBar == null)
            {
                return;
            }
            
            // The height input holds the bar's rounded length and the wall height input holds
            // P1.y, matching how submit rebuilds the points from them.
            _heightInput.text = VirtualCCHelper.RoundMM(joinBar.LengthMM).ToString(VirtualCCHelper.MMAccuracy);          
            
            _wallHeightInput.text = joinBar.P1MM.y.ToString();
        }


    }
}
