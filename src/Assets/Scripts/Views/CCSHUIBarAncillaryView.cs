/*
 * Holds two slide-in panels for editing a frame's dimension label. The bar panel lets the user
 * pick which bounding bar to move (up, down, left or right) and type a new span. It then builds
 * before/after endpoint pairs for the bars the frame returns and dispatches them on ClickSignal.
 * The value panel edits one named property of the frame's parameter object through reflection, and
 * dispatches its old and new objects. Each panel needs Init, then its setter (SetBar or SetInfo),
 * then Refresh before a submit, and each slides off-screen on submit or cancel while hiding the
 * shared background panel.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views {

    /// <summary>
    /// 对面框架，滑条视图类
    /// </summary>
    public class CCSHUIBarAncillaryView : strange.extensions.mediation.impl.View {
        /// <summary>
        /// The children of PosGroupObject are the direction toggles, matched by the names BarUp,
        /// BarDown, BarLeft and BarRight in Refresh and DoValueChange.
        /// </summary>
        public GameObject PosGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BarValueObject;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// 最小慢条
        /// </summary>
        private MullionBar minBar;

        /// <summary>
        /// 最大慢条
        /// </summary>
        private MullionBar maxBar;

        /// <summary>
        /// 标签所附着的慢条
        /// </summary>
        private MullionBar attachBar;

        /// <summary>
        /// 标签
        /// </summary>
        private AnyInfoLabel anyInfoLabel;

        /// <summary>
        /// 标签所属的框架
        /// </summary>
        private FrameBase frame;

        /// <summary>
        /// 指令类型
        /// </summary>
        private SHCommandType type = SHCommandType.Update_AnyBarList;
        /// <summary>
        /// Set once submit or cancel starts the slide-out, so a second submit during the 0.5 s
        /// tween does nothing; OnEnable clears it each time the panel is shown again.
        /// </summary>
        private bool _closing;
        private void OnEnable() {
            _closing = false;
        }

        /// <summary>
        /// 输入框
        /// </summary>
        private InputField _barValueInput;

        /// <summary>
        /// 原值
        /// </summary>
        private float barValuePre;

        /// <summary>
        /// 用于屏蔽当前窗体的面板
        /// </summary>
        private GameObject backGround;

        private RefBarPos oriRefBarPos;

        /// <summary>
        /// 单选按钮组变化后，当前的参考对象
        /// </summary>
        private RefBarPos refBarPos;

        /// <summary>
        /// 调节点击
        /// </summary>
        public Signal<UIAnyBarListParameter> ClickSignal = new Signal<UIAnyBarListParameter>();

        public CCSHUIBarAncillaryView() {
        }

        private void Awake() {
            // Stores this panel's GameObject in a static field of VirtualSunHouseHelper, so other
            // code can show it without holding this view.
            VirtualSunHouseHelper.ModiBarAncillaryObject = this.gameObject;//对面框架标签
        }

        /// <summary>
        /// 初始化
        /// </summary>
        internal void Init() {
            // The background panel is shared through VirtualSunHouseHelper and is deactivated
            // again when this panel finishes closing.
            backGround = VirtualSunHouseHelper.BackgroundPanel;

            // Refresh and submit both read this input field, so Init has to run before either of
            // them.
            _barValueInput = BarValueObject.GetComponent<InputField>();
            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null) {
                _submitButton.onClick.AddListener(this.OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null) {
                _cancelButtom.onClick.AddListener(this.OnCancelButtonClick);
            }

            // Every active Toggle under this panel reports to DoValueChange; that handler ignores
            // false, so only a toggle being switched on has an effect.
            Toggle[] ts = this.GetComponentsInChildren<Toggle>();
            foreach (Toggle item in ts) {
                item.onValueChanged.AddListener(this.DoValueChange);
            }

            // Parks the panel off the right edge: the target X is the screen width plus half the
            // panel width plus 10, e.g. 1920 + 400 × 0.5 + 10 = 2130 for a 400-wide panel, which
            // hides it fully if its pivot is centred; the 0.01 s tween then deactivates it.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f).OnComplete(() => {
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 提交按钮
        /// </summary>
        public void OnSubmitButtonClick() {
            // Returns early while the panel is hidden or already closing, so repeated clicks
            // during the slide-out dispatch nothing.
            if (!this.gameObject.activeInHierarchy || _closing) return;

            List<AnyBarItem> barList = new List<AnyBarItem>();
            // Asks the frame for the bars tied to attachBar, which Refresh or DoValueChange chose;
            // a null list aborts without closing the panel.
            List<MullionBar> mullionBarList = frame.GetMullionBarList(attachBar);
            if (mullionBarList == null) {
                return;
            }
            mullionBarList.ForEach(item => {
                AnyBarItem barItem = new AnyBarItem(item, VirtualSunHouseHelper.GetTargetID(item));
                Vector2d v1 = Vector2d.zero;
                Vector2d v2 = Vector2d.zero;
                // The typed millimetre value is scaled by 0.001 to the scale of
                // anyInfoLabel.ValueM; its difference from the label's current value is the shift
                // applied to every bar in the list.
                double value = float.Parse(this._barValueInput.text) * 0.001f;
                if (attachBar.BarType == AnyBarType.Horizental) {
                    if (attachBar == minBar) {
                        // Example: with ValueM 1.2 and an entry of 1000 (1.0), a bar at y 0.5
                        // becomes 0.5 + (1.2 − 1.0) = 0.7 when minBar is attached, while the
                        // maxBar branch gives 0.5 − 0.2 = 0.3; the two sides move in opposite
                        // directions for the same change.
                        value = item.P1M.y + (anyInfoLabel.ValueM - value);
                    }
                    else if (attachBar == maxBar) {
                        value = item.P1M.y - (anyInfoLabel.ValueM - value);
                    }
                    // Only the bar's fixed coordinate changes; each end keeps its own x, and both
                    // points pass through attachBar.OwnFrame.TransAbsoluteToVector.
                    v1 = attachBar.OwnFrame.TransAbsoluteToVector(new Vector2d(item.P1M.x, value));
                    v2 = attachBar.OwnFrame.TransAbsoluteToVector(new Vector2d(item.P2M.x, value));
                }
                else if (attachBar.BarType == AnyBarType.Vertical) {
                    if (attachBar == minBar) {
                        // Same rule on x for vertical bars: minBar adds the difference and maxBar
                        // subtracts it, while each end keeps its own y.
                        value = item.P1M.x + (anyInfoLabel.ValueM - value);
                    }
                    else if (attachBar == maxBar) {
                        value = item.P1M.x - (anyInfoLabel.ValueM - value);
                    }
                    v1 = attachBar.OwnFrame.TransAbsoluteToVector(new Vector2d(value, item.P1M.y));
                    v2 = attachBar.OwnFrame.TransAbsoluteToVector(new Vector2d(value, item.P2M.y));
                }
                // PreData keeps the bar's current endpoints and CurrentData the moved ones, so the
                // receiver gets both states of every bar; for a bar type that is neither
                // horizontal nor vertical, both new points stay Vector2d.zero.
                barItem.PreData.P1Vector = item.P1MVector;
                barItem.PreData.P2Vector = item.P2MVector;
                barItem.CurrentData.P1Vector = v1;
                barItem.CurrentData.P2Vector = v2;
                barList.Add(barItem);
            });

            UIAnyBarListParameter parameter = new UIAnyBarListParameter();
            parameter.cmdType = type;
            parameter.AnyBarList = barList;
            // _closing is set before the dispatch, so a listener that calls back into submit
            // synchronously hits the guard and returns.
            _closing = true;
            ClickSignal.Dispatch(parameter);
            // Slides out over 0.5 s; the shared background and this panel are deactivated only
            // when the tween completes.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                this.backGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        public void OnCancelButtonClick() {
            // Cancel dispatches nothing and leaves the frame unchanged; it only slides the panel
            // away.
            if (!this.gameObject.activeInHierarchy) return;
            _closing = true;
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                this.backGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// At least one bar must be non-null: the frame comes from minBar when it is present,
        /// otherwise from _maxBar. attachBar is chosen later, in Refresh.
        /// </summary>
        public void SetBar(MullionBar _minBar, MullionBar _maxBar, AnyInfoLabel _anyInfoLabel) {
            this.minBar = _minBar;
            this.maxBar = _maxBar;
            this.anyInfoLabel = _anyInfoLabel;
            this.frame = minBar != null ? minBar.OwnFrame : _maxBar.OwnFrame;
        }

        /// <summary>
        /// 界面刷新
        /// </summary>
        public void Refresh() {
            // Enables only the direction toggles whose bar exists with the right orientation: Up
            // and Right use maxBar, Down and Left use minBar, Up and Down need a horizontal bar,
            // and Left and Right need a vertical one. Each match is switched on and becomes
            // attachBar, so the last match in child order wins; switching isOn on raises
            // onValueChanged, which runs DoValueChange. Example: a horizontal minBar and maxBar
            // enable BarUp and BarDown.
            foreach (Transform t in this.PosGroupObject.transform) {
                Toggle toggle = t.GetComponent<Toggle>();
                if (toggle == null) continue;
                switch (t.name) {
                    case "BarUp":
                        if (maxBar == null) {
                            toggle.interactable = false;
                        }
                        else {
                            switch (maxBar.BarType) {
                                case AnyBarType.Horizental:
                                    toggle.interactable = true;
                                    toggle.isOn = true;
                                    this.attachBar = maxBar;
                                    break;
                                default:
                                    toggle.interactable = false;
                                    break;
                            }
                        }
                        break;
                    case "BarDown":
                        if (minBar == null) {
                            toggle.interactable = false;
                        }
                        else {
                            switch (minBar.BarType) {
                                case AnyBarType.Horizental:
                                    toggle.interactable = true;
                                    toggle.isOn = true;
                                    this.attachBar = minBar;
                                    break;
                                default:
                                    toggle.interactable = false;
                                    break;
                            }
                        }
                        break;
                    case "BarLeft":
                        if (minBar == null) {
                            toggle.interactable = false;
                        }
                        else {
                            switch (minBar.BarType) {
                                case AnyBarType.Vertical:
                                    toggle.interactable = true;
                                    toggle.isOn = true;
                                    this.attachBar = minBar;
                                    break;
                                default:
                                    toggle.interactable = false;
                                    break;
                            }
                        }
                        break;
                    case "BarRight":
                        if (maxBar == null) {
                            toggle.interactable = false;
                        }
                        else {
                            switch (maxBar.BarType) {
                                case AnyBarType.Vertical:
                                    toggle.interactable = true;
                                    toggle.isOn = true;
                                    this.attachBar = maxBar;
                                    break;
                                default:
                                    toggle.interactable = false;
                                    break;
                            }
                        }
                        break;
                    default:
                        toggle.interactable = false;
                        break;
                }
            }
            // The input starts from the label's ValueMM, formatted with the shared accuracy
            // string, and gets focus so typing can begin at once.
            this._barValueInput.text = anyInfoLabel.ValueMM.ToString(VirtualSunHouseHelper.MMAccuracy);//设置当前框架标签值
            this._barValueInput.ActivateInputField();
        }

        /// <summary>
        /// Reacts only to a toggle turning on, then rescans every toggle, and the last one found on
        /// decides refBarPos and attachBar with the same side-to-bar mapping as Refresh. A checked
        /// toggle with any other name sets refBarPos to Null but keeps attachBar.
        /// </summary>
        public void DoValueChange(bool check) {
            if (!check) return;
            foreach (Transform t in this.PosGroupObject.transform) {
                Toggle toggle = t.GetComponent<Toggle>();
                if (toggle != null && toggle.isOn) {
                    switch (t.name) {
                        case "BarUp":
                            this.refBarPos = RefBarPos.Up;
                            attachBar = maxBar;
                            break;
                        case "BarDown":
                            this.refBarPos = RefBarPos.Down;
                            attachBar = minBar;
                            break;
                        case "BarLeft":
                            this.refBarPos = RefBarPos.Left;
                            attachBar = minBar;
                            break;
                        case "BarRight":
                            this.refBarPos = RefBarPos.Right;
                            attachBar = maxBar;
                            break;
                        default:
                            refBarPos = RefBarPos.Null;
                            break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// 对面框架，控制板视图类
    /// </summary>
    public class CCSHUIFrameValueView : strange.extensions.mediation.impl.View {
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject ValueObject;

        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// 标签
        /// </summary>
        private AnyInfoLabel anyInfoLabel;

        /// <summary>
        /// 标签所属的框架
        /// </summary>
        private FrameBase frame;

        /// <summary>
        /// 指令类型
        /// </summary>
        private SHCommandType type = SHCommandType.Update_AnyFrameValue;
        /// <summary>
        /// Same closing guard as the bar panel: set when a slide-out starts, cleared in OnEnable.
        /// </summary>
        private bool _closing;
        private void OnEnable() {
            _closing = false;
        }

        /// <summary>
        /// Name of the frame parameter property being edited, taken from the label's ValueName in
        /// SetInfo; submit and Refresh look the property up by this exact name.
        /// </summary>
        private string paraName;

        /// <summary>
        /// 输入框
        /// </summary>
        private InputField _ValueInput;

        public Text InfoText;
        /// <summary>
        /// 用于屏蔽当前窗体的面板
        /// </summary>
        private GameObject backGround;

        /// <summary>
        /// Carries the before/after frame parameter built on submit.
        /// </summary>
        public Signal<UIAnyFrameParameter> ClickSignal = new Signal<UIAnyFrameParameter>();

        public CCSHUIFrameValueView() {
        }

        private void Awake() {
            // Publishes this panel's GameObject through VirtualSunHouseHelper, as the bar panel
            // does.
            VirtualSunHouseHelper.ModiFrameValueObject = this.gameObject;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        internal void Init() {
            backGround = VirtualSunHouseHelper.BackgroundPanel;

            _ValueInput = ValueObject.GetComponent<InputField>();
            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null) {
                _submitButton.onClick.AddListener(this.OnSubmitButtonClick);
            }

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null) {
                _cancelButtom.onClick.AddListener(this.OnCancelButtonClick);
            }

            // Same off-screen parking as the bar panel, ending with the panel deactivated.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f).OnComplete(() => {
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 提交按钮
        /// </summary>
        public void OnSubmitButtonClick() {
            if (!this.gameObject.activeInHierarchy || _closing) return;

            // Both new objects come from the runtime type's constructor that takes one argument,
            // fed the frame's current parameter; currentData is left as created and postData
            // receives the edit.
            AnyFrameParameter preData = anyInfoLabel.OwnFrame.AnyFrameParameter;
            AnyFrameParameter currentData = (AnyFrameParameter)Activator.CreateInstance(preData.GetType(), new object[] { preData });
            AnyFrameParameter postData = (AnyFrameParameter)Activator.CreateInstance(preData.GetType(), new object[] { preData });
            // Picks the first public property of the parameter's runtime type whose name equals
            // paraName.
            var propertys = anyInfoLabel.OwnFrame.AnyFrameParameter.GetType().GetProperties().Where(item => item.Name == paraName).ToList().FirstOrDefault();
            // The millimetre entry is scaled by 0.001, e.g. 2500 becomes 2.5, and written into
            // postData through reflection.
            float value = float.Parse(this._ValueInput.text) * 0.001f;

            propertys.SetValue(postData, value, null);

            UIAnyFrameParameter parameter = new UIAnyFrameParameter();
            parameter.cmdType = type;
            // The dispatched parameter carries the frame, its target ID and the before/after
            // parameter objects, with cmdType Update_AnyFrameValue.
            parameter.TargetID = VirtualSunHouseHelper.GetTargetID(frame);
            parameter.Frame = frame;
            parameter.PreData = currentData;
            parameter.CurrentData = postData;
            // Set before the dispatch for the same reason as in the bar panel, so a re-entrant
            // submit returns early.
            _closing = true;
            ClickSignal.Dispatch(parameter);
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                this.backGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        public void OnCancelButtonClick() {
            if (!this.gameObject.activeInHierarchy) return;
            _closing = true;
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() => {
                this.backGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Must run before Refresh or submit, because it fixes the label, its frame and the
        /// property name those methods rely on.
        /// </summary>
        public void SetInfo(AnyInfoLabel _anyInfoLabel) {
            this.anyInfoLabel = _anyInfoLabel;
            this.frame = _anyInfoLabel.OwnFrame;
            this.paraName = _anyInfoLabel.ValueName;
            Debug.Log("paraName:" + paraName);
        }

        /// <summary>
        /// 界面刷新
        /// </summary>
        public void Refresh() {
            // Reads the named property and multiplies it by 1000 for display, e.g. 2.5 shows as
            // 2500. The caption uses the property's DescriptionAttribute text, or the default text
            // when none is declared, followed by "(mm):".
            var propertys = anyInfoLabel.OwnFrame.AnyFrameParameter.GetType().GetProperties().Where(item => item.Name == paraName).ToList().FirstOrDefault();
            double value = (double)propertys.GetValue(anyInfoLabel.OwnFrame.AnyFrameParameter, null) * 1000;
            string desc = "尺寸";
            var des = (System.ComponentModel.DescriptionAttribute[])propertys.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (des != null && des.Length > 0) {
                desc = des[0].Description;
            }
            this.InfoText.text = desc + "(mm):";
            this._ValueInput.text = value.ToString(VirtualSunHouseHelper.MMAccuracy);//设置当前框架标签值
            this._ValueInput.ActivateInputField();
        }
    }
}
