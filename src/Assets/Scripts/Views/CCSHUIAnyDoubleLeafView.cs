/*
 * Side panel for editing a double leaf: its opening angle, open direction, frame join type and two
 * gap values. SetDoubleLeaf stores the leaf and snapshots its values. Refresh pushes the leaf's
 * state into the slider, angle text, gap fields, In/Out highlight and join toggles. The slider,
 * direction and toggle handlers write straight to the leaf, recalculate it and refresh, so the
 * model changes live while the panel is open. Submit dispatches ClickSignal with the snapshot as
 * PreData and the leaf's values as CurrentData, and cancel restores the snapshot. Both then set
 * _closing and slide the panel off to the right before hiding it and the shared background.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Views
{
    public class CCSHUIAnyDoubleLeafView : strange.extensions.mediation.impl.View
    {

        /// <summary>
        /// 显示开启角度的文本
        /// </summary>
        public GameObject AngleTextObject;

        /// <summary>
        /// 显示开启角度的值
        /// </summary>
        public GameObject AngleValueObject;

        /// <summary>
        /// Parent whose child Toggles are told apart by GameObject name: Straight45, StraightH and
        /// StraightV.
        /// </summary>
        public GameObject FrameJoinTypeGroupObject;

        public GameObject SubmitObject;
        public GameObject CancelObject;
        /// <summary>
        /// Shared background panel taken from the helper in Init; it is hidden together with this
        /// panel when submit or cancel finishes sliding out.
        /// </summary>
        private GameObject backGround;

        public Image InImage;
        public Image OutImage;

        /// <summary>
        /// Gap fields. Their text is parsed as integers only on submit, and Refresh overwrites
        /// whatever is typed with the leaf's values.
        /// </summary>
        public InputField HGT;
        public InputField VGT;
        public Button ClearGTButton;

        private Text _angleText;
        private Slider _angleValue;
        private Button _submitButton;
        private Button _cancelButtom;
        /// <summary>
        /// Leaf being edited, set by SetDoubleLeaf. The slider, toggle, direction, submit and
        /// cancel handlers all dereference it, so SetDoubleLeaf must run before any of them.
        /// </summary>
        private AnyDoubleLeaf _doubleLeaf;

        /// <summary>
        /// Wires up the controls and parks the panel off-screen. The parking tween lasts 0.01 s and
        /// deactivates the GameObject when it completes, so the panel starts hidden.
        /// </summary>
        internal void Init()
        {
            backGround = VirtualSunHouseHelper.BackgroundPanel;
            _angleText = AngleTextObject.GetComponent<Text>();
            _angleValue = AngleValueObject.GetComponent<Slider>();
            if (_angleValue != null)
            {
                _angleValue.onValueChanged.AddListener((value) =>
                {
                    SliderValueChange(value);
                });
            }
            if (ClearGTButton != null)
            {
                ClearGTButton.onClick.AddListener(OnClearGTButtonClick);
            }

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

            //框料接头
            Toggle[] tts = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            // Copying tts[i] into t inside the loop body gives each lambda its own toggle.
            // Capturing the loop counter instead would make every handler see its value after the
            // loop ends.
            for (int i = 0; i < tts.Length; i++)
            {
                Toggle t = tts[i];
                t.onValueChanged.AddListener((isOn) =>
                {
                    DoFrameTypeJoin(isOn, t.gameObject);
                });
            }

            // The target x is Screen.width plus half the panel width plus 10. For example, 1920 +
            // 400 * 0.5 + 10 = 2130, which places a centred panel wholly past the right edge.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        }

        private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
        {
            // Only the toggle that turns on acts here; the off event from the toggle losing its
            // selection is dropped. Unknown toggle names fall back to Straight45.
            if (isOn == false) return;

            if (gameObject.name == "Straight45")
            {
                _doubleLeaf.BarJoinType = BarJoinType.Straight45;
            }
            else if (gameObject.name == "StraightH")
            {
                _doubleLeaf.BarJoinType = BarJoinType.StraightH;
            }
            else if (gameObject.name == "StraightV")
            {
                _doubleLeaf.BarJoinType = BarJoinType.StraightV;
            }
            else
            {
                _doubleLeaf.BarJoinType = BarJoinType.Straight45;
            }
            _doubleLeaf.ReCal();
            Refresh();
        }

        private void SliderValueChange(float value)
        {
            // The slider float is truncated to a whole degree. Refresh then writes that integer
            // back to the slider, which raises onValueChanged once more when the two differ. For
            // example, 30.6 becomes 30, the echo call sets 30 again, and it stops because the
            // value no longer changes.
            _doubleLeaf.Angle = (int)value;
            UpdateRotation();

            Refresh();
        }

        private void UpdateRotation()
        {
            VirtualSunHouseHelper.SetLeafRotation(_doubleLeaf.LeftLeaf.AttachObject, _doubleLeaf.LeftLeaf.LeafOpenWay, _doubleLeaf.Angle);
            VirtualSunHouseHelper.SetLeafRotation(_doubleLeaf.RightLeaf.AttachObject, _doubleLeaf.RightLeaf.LeafOpenWay, _doubleLeaf.Angle);
        }


        /// <summary>
        /// Command type stamped on every parameter this panel submits.
        /// </summary>
        private SHCommandType type = SHCommandType.Update_AnyDoubleLeaf;
        /// <summary>
        /// True from submit or cancel until the panel is enabled again.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }
        public Signal<UIAnyDoubleLeafParameter> ClickSignal = new Signal<UIAnyDoubleLeafParameter>();

        /// <summary>
        /// Index 0 selects In and any other value selects Out; the method also re-enables the angle
        /// slider. The new rotation is applied before ReCal, and Refresh applies it again through
        /// RefrenceOpenMethodPanel.
        /// </summary>
        public void DoOpenMethodChange(int directionValue)
        {
            _angleValue.interactable = true;
            //开窗方式
            if (directionValue == 0)
            {
                _doubleLeaf.OpenMethod = LeafOpenMethod.In;
            }
            else
            {
                _doubleLeaf.OpenMethod = LeafOpenMethod.Out;
            }
            UpdateRotation();
            _doubleLeaf.ReCal();
            Refresh();
        }

        /// <summary>
        /// Reapplies both leaves' rotation, resets both option images to white, then tints the
        /// chosen one orange. Anything other than In counts as Out.
        /// </summary>
        private void RefrenceOpenMethodPanel()
        {
            UpdateRotation();
            // 刷新窗户开启方式
            ResetInOutImage();
            if (_doubleLeaf.OpenMethod == LeafOpenMethod.In)
            {
                InImage.color = new Color(1, 0.50f, 0.30f);
            }
            else
            {
                OutImage.color = new Color(1, 0.50f, 0.30f);
            }
        }

        /// <summary>
        /// 刷新窗户开启方式
        /// </summary>
        private void ResetInOutImage()
        {
            InImage.color = new Color(1, 1, 1, 1);
            OutImage.color = new Color(1, 1, 1, 1);
        }

        /// <summary>
        /// 初始化框料接头类型
        /// </summary>
        private void InitFrameType()
        {
            // Turns on only the toggle whose name matches BarJoinType and turns the rest off,
            // including toggles with other names. Turning a toggle on fires DoFrameTypeJoin only
            // if its state actually changes, and that call sets the same join type again.
            Toggle[] tts = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            foreach (Toggle t in tts)
            {
                if (t.gameObject.name == "Straight45")
                {
                    t.isOn = _doubleLeaf.BarJoinType == BarJoinType.Straight45 ? true : false;
                }
                else if (t.gameObject.name == "StraightH")
                {
                    t.isOn = _doubleLeaf.BarJoinType == BarJoinType.StraightH ? true : false;
                }
                else if (t.gameObject.name == "StraightV")
                {
                    t.isOn = _doubleLeaf.BarJoinType == BarJoinType.StraightV ? true : false;
                }
                else
                {
                    //默认
                    t.isOn = false;
                }
            }
        }

        /// <summary>
        /// Only the field text changes here; the leaf keeps its old gaps until submit parses these
        /// fields.
        /// </summary>
        public void OnClearGTButtonClick()
        {
            this.HGT.text = "0";
            this.VGT.text = "0";
        }

        public void OnSubmitButtonClick()
        {
            // _closing blocks a second submit while the 0.5 s slide-out runs. OnEnable clears it
            // when the panel is shown again.
            if (!gameObject.activeInHierarchy || _closing)
                return;

            // PreData comes from the snapshot taken in SetDoubleLeaf, and CurrentData comes from
            // the leaf as edited.
            UIAnyDoubleLeafParameter doubleLeafParameter = new UIAnyDoubleLeafParameter();
            doubleLeafParameter.cmdType = this.type;
            doubleLeafParameter.DoubleLeaf = this._doubleLeaf;
            doubleLeafParameter.PreData.angle = this.doubleLeafParameter._angle;
            doubleLeafParameter.PreData.leafOpenMethod = this.doubleLeafParameter._leafOpenMethod;
            doubleLeafParameter.PreData.frameJoinType = this.doubleLeafParameter._frameJoinType;
            doubleLeafParameter.PreData.HGT = this.doubleLeafParameter.HGT;
            doubleLeafParameter.PreData.VGT = this.doubleLeafParameter.VGT;

            doubleLeafParameter.CurrentData.angle = this._doubleLeaf.Angle;
            doubleLeafParameter.CurrentData.leafOpenMethod = this._doubleLeaf.OpenMethod;
            doubleLeafParameter.CurrentData.frameJoinType = this._doubleLeaf.BarJoinType;

            // The gap fields are written to the leaf only on submit. int.Parse throws if a field
            // is empty or not an integer, before either is written.
            int hgt = int.Parse(HGT.text), vgt = int.Parse(VGT.text);
            _doubleLeaf.HGT = hgt;
            _doubleLeaf.VGT = vgt;
            doubleLeafParameter.CurrentData.HGT = this._doubleLeaf.HGT;
            doubleLeafParameter.CurrentData.VGT = this._doubleLeaf.VGT;
            doubleLeafParameter.TargetID = VirtualSunHouseHelper.GetTargetID(_doubleLeaf);

            _closing = true;
            // The signal is dispatched before the slide-out tween starts.
            this.ClickSignal.Dispatch(doubleLeafParameter);

            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                backGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        public void OnCancelButtonClick()
        {
            // Unlike submit, this does not check _closing. It does set it, so a submit during the
            // slide-out is ignored.
            if (!gameObject.activeInHierarchy)
                return;
            _closing = true;

            // Only angle, direction and join type are rolled back. The gaps are never written to
            // the leaf before submit, and Refresh resets the gap fields from the leaf.
            _doubleLeaf.Angle = doubleLeafParameter._angle;
            _doubleLeaf.OpenMethod = doubleLeafParameter._leafOpenMethod;
            _doubleLeaf.BarJoinType = doubleLeafParameter._frameJoinType;
            _doubleLeaf.ReCal();
            Refresh();
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                backGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Must be called before the panel is used. It stores the leaf and snapshots its angle,
        /// direction, join type and gaps for PreData and cancel.
        /// </summary>
        public void SetDoubleLeaf(AnyDoubleLeaf leaf)
        {
            _doubleLeaf = leaf;

            this.doubleLeafParameter._angle = _doubleLeaf.Angle;
            this.doubleLeafParameter._leafOpenMethod = _doubleLeaf.OpenMethod;
            this.doubleLeafParameter._frameJoinType = _doubleLeaf.BarJoinType;
            this.doubleLeafParameter.HGT = _doubleLeaf.HGT;
            this.doubleLeafParameter.VGT = _doubleLeaf.VGT;
        }

        public void Refresh()
        {
            // Returns without touching any control until SetDoubleLeaf has supplied a leaf.
            if (_doubleLeaf == null)
                return;
            _angleText.text = _doubleLeaf.Angle.ToString();
            _angleValue.value = _doubleLeaf.Angle;
            HGT.text = _doubleLeaf.HGT.ToString();
            VGT.text = _doubleLeaf.VGT.ToString();
            RefrenceOpenMethodPanel();
            InitFrameType();
        }

        /// <summary>
        /// 开启机构用于判断是否更改数值
        /// </summary>
        private DoubleLeafUIParameter doubleLeafParameter;

        /// <summary>
        /// Publishes this panel's GameObject on the helper's static ModiDoubleLeafObject when Unity
        /// wakes the component.
        /// </summary>
        private void Awake()
        {
            VirtualSunHouseHelper.ModiDoubleLeafObject = this.gameObject;
        }
    }
}
