/*
 * Drives the slide-in panel that edits one window leaf: its opening angle, its inward or outward
 * opening way, and its horizontal and vertical gap values. SetLeaf must run first; it stores the
 * leaf and snapshots its values, which Cancel restores and Submit reports as before-data. Slider
 * moves and direction buttons write straight into the leaf, and Refresh redraws the controls from
 * it. Submit parses the gaps, packs the before and after values into a UIAnyLeafParameter,
 * dispatches ClickSignal and slides the panel off-screen. Cancel restores the snapshot and slides
 * the panel off the same way.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCSHUIAnyLeafView : strange.extensions.mediation.impl.View
    {
        #region UI控件

        //角度文本
        public GameObject AngleTextObject;
        //角度设置
        public GameObject AngleValueObject;
        //确认
        public GameObject SubmitObject;
        //取消
        public GameObject CancelObject;

        /// <summary>
        /// The shared background panel, taken from VirtualSunHouseHelper in Init; Submit and Cancel
        /// deactivate it together with this panel once the slide-out tween completes.
        /// </summary>
        private GameObject backGround;

        //按钮样式开启方式
        /// <summary>
        /// 内开图片
        /// </summary>
        public Image InBtnImage;
        /// <summary>
        /// 外开图片
        /// </summary>
        public Image OutBtnImage;


        //内开图片组
        /// <summary>
        /// 内开组合图片
        /// </summary>
        public GameObject InGroup;
        /// <summary>
        /// 左边图片
        /// </summary>
        public Image InLeftImage;
        /// <summary>
        /// 右边图片
        /// </summary>
        public Image InRightImage;
        /// <summary>
        /// 左下图片
        /// </summary>
        public Image InLeftDownImage;
        /// <summary>
        /// 右下图片
        /// </summary>
        public Image InRightDownImage;
        /// <summary>
        /// 下部图片
        /// </summary>
        public Image InDownImage;
        /// <summary>
        /// 上部图片
        /// </summary>
        public Image InUpImage;


        //外开图片组
        /// <summary>
        /// 外开组合图片
        /// </summary>
        public GameObject OutGroup;
        /// <summary>
        /// 左边图片
        /// </summary>
        public Image OutLeftImage;
        /// <summary>
        /// 右边图片
        /// </summary>
        public Image OutRightImage;
        /// <summary>
        /// 左上图片
        /// </summary>
        public Image OutLeftUpImage;
        /// <summary>
        /// 右上图片
        /// </summary>
        public Image OutRightUpImage;
        /// <summary>
        /// 上部图片
        /// </summary>
        public Image OutUpImage;
        /// <summary>
        /// 下部图片
        /// </summary>
        public Image OutDownImage;

        //提示方式HGT  VGT
        public Button ClearGTBtn;
        /// <summary>
        /// Both gap fields hold text only; the leaf receives the values when Submit parses them.
        /// </summary>
        public InputField HGTInput;
        public InputField VGTInput;
        #endregion

        #region 私有控件

        /// <summary>
        /// 角度文本
        /// </summary>
        private Text _angleText;
        /// <summary>
        /// 角度值
        /// </summary>
        private Slider _angleValue;
        /// <summary>
        /// 提交按钮
        /// </summary>
        private Button _submitButton;
        /// <summary>
        /// 取消按钮
        /// </summary>
        private Button _cancelButtom;

        #endregion
        /// <summary>
        /// 操作的Leaf
        /// </summary>
        private AnyLeaf _leaf;

        /// <summary>
        /// 正在操作的窗扇开关方式
        /// </summary>
        private LeafOpenMethod _leafOpenMethod;


        /// <summary>
        /// Snapshot of the leaf's angle, opening way, join type and gaps taken in SetLeaf; Submit
        /// copies it into PreData and Cancel writes it back into the leaf.
        /// </summary>
        private LeafUIParameter leafParameter;



        /// <summary>
        /// 状态类型
        /// </summary>
        private SHCommandType type = SHCommandType.Update_AnyLeaf;
        /// <summary>
        /// Submit and Cancel set this flag, and OnEnable clears it when the panel is activated
        /// again. Submit returns early while it is set, so a repeated Return during the slide-out
        /// dispatches nothing.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Raised once for each Submit that passes the guard, carrying the filled parameter.
        /// </summary>
        public Signal<UIAnyLeafParameter> ClickSignal = new Signal<UIAnyLeafParameter>();

        #region 私有方法
        /// <summary>
        /// White leaves an Image's sprite untinted; selectColor tints the chosen opening-way button
        /// orange.
        /// </summary>
        private Color normalColor = new Color(1, 1, 1, 1);
        private Color selectColor = new Color(1, 0.5f, 0.3f, 1);

        private void Awake()
        {
            // Publishes this panel's GameObject through VirtualSunHouseHelper.ModiLeafObject when
            // Unity wakes the component.
            VirtualSunHouseHelper.ModiLeafObject = gameObject;
        }

        internal void Init()
        {
            // CCSHUIBackgroundView sets BackgroundPanel in its Awake and Init; if it is still null
            // here, the completion callbacks of Submit and Cancel fail on backGround.
            backGround = VirtualSunHouseHelper.BackgroundPanel;
            //获取组件
            _angleText = AngleTextObject.GetComponent<Text>();

            _angleValue = AngleValueObject.GetComponent<Slider>();
            if (_angleValue != null)
            {
                // The handler reads _leaf, so SetLeaf must run before the slider value can change.
                _angleValue.onValueChanged.AddListener((value) => { this.SliderValueChange(value); });
            }

            if (ClearGTBtn != null)
                ClearGTBtn.onClick.AddListener(OnClearGTButtonClick);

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

            // Parks the panel past the right screen edge and then deactivates it. Example: with
            // Screen.width 1920 and a sizeDelta.x of 400, the target X is 1920 + 200 + 10 = 2130.
            // The 0.01-second duration makes this almost immediate; Submit and Cancel tween to the
            // same target over 0.5 seconds.
            GetComponent<RectTransform>().DOMoveX(Screen.width + (GetComponent<RectTransform>().sizeDelta.x) * 0.5f + 10, 0.01f).
                OnComplete(() =>
                {
                    gameObject.SetActive(false);
                }
                );
        }

        /// <summary>
        /// slider滑动后更新leaf数据
        /// </summary>
        /// <param name="value"></param>
        private void SliderValueChange(float value)
        {
            // The cast truncates toward zero, so 45.7 is stored as 45. The model is rotated with
            // that stored integer before Refresh redraws the text.
            _leaf.Angle = (int)value;
            //立马操作
            VirtualSunHouseHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, _leaf.Angle);

            Refresh();       //刷新UI
        }




        /// <summary>
        /// Switches only between In and Out. Choosing In while the leaf opens outward resets it to
        /// InwardLeft, and choosing Out while it opens inward resets it to OutwardLeft. Any other
        /// text, the side already shown, or a leaf in the Fixed state leaves the leaf unchanged.
        /// _leafOpenMethod comes from the last refresh, and only RefreshOpenWay runs here, so the
        /// angle text and gap fields are not redrawn.
        /// </summary>
        public void DoOpenMethodChange(string _directionValue)
        {

            if (_directionValue.ToLower() == "In".ToLower())
            {
                if (_leafOpenMethod == LeafOpenMethod.Out)
                {
                    //跟换操作模式 
                    //操作方向换成左内 
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
                    RefreshOpenWay();
                }
                //否则不变
            }
            else if (_directionValue.ToLower() == "Out".ToLower())
            {
                if (_leafOpenMethod == LeafOpenMethod.In)
                {
                    //跟换操作模式 
                    //操作方向换成左外 
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;

                    RefreshOpenWay();
                }
                //否则不变
            }


        }

        /// <summary>
        /// Maps the pressed inward button name to a LeafOpenWay. Under the TORRIVO standard left
        /// and right are mirrored. For example, the InwardLeft button stores InwardRight. Up and
        /// down keep their names. An unknown name falls back to InwardLeft.
        /// </summary>
        public void DoInOpenChange(string _directionValue)
        {
            // Turns the slider component back on; Refresh below unlocks it, as InitOpenMethodPanel
            // sets interactable for the chosen opening.
            _angleValue.enabled = true;

            // Both sides are lower-cased, so the button name matches regardless of case; for
            // example "inwardleftdown" selects the InwardLeftDown branch.
            string s = _directionValue.ToLower();
            // The configured standard decides whether the name is stored as given or mirrored.
            // InitOpenWay applies the same mirror when it lights the images, so the lit image
            // matches the name pressed. For example, InwardLeft is stored as InwardRight, which
            // lights InLeftImage.
            if (SunHouseParaConfig.casementWindowsStandard == CasementWindowsStandard.TORRIVOStandard)
            {
                if (s == LeafOpenWay.InwardLeft.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardRight;
                }
                else if (s == LeafOpenWay.InwardRight.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
                }
                else if (s == LeafOpenWay.InwardDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardDown;
                }
                else if (s == LeafOpenWay.InwardUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardUp;
                }
                else if (s == LeafOpenWay.InwardLeftDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardRightDown;
                }
                else if (s == LeafOpenWay.InwardRightDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeftDown;
                }
                else
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
                }
            }
            else
            {
                if (s == LeafOpenWay.InwardLeft.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
                }
                else if (s == LeafOpenWay.InwardRight.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardRight;
                }
                else if (s == LeafOpenWay.InwardDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardDown;
                }
                else if (s == LeafOpenWay.InwardUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardUp;
                }
                else if (s == LeafOpenWay.InwardLeftDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeftDown;
                }
                else if (s == LeafOpenWay.InwardRightDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardRightDown;
                }
                else
                {
                    _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
                }
            }
            // Refresh recomputes _leafOpenMethod from the stored way, so the visible group and its
            // highlight follow the new value.
            Refresh();
        }

        /// <summary>
        /// The outward version of DoInOpenChange. Under TORRIVO, left/right and leftUp/rightUp are
        /// mirrored, while Up and Down keep their names. An unknown name falls back to OutwardLeft.
        /// </summary>
        public void DoOutOpenChange(string _directionValue)
        {
            _angleValue.enabled = true;

            string s = _directionValue.ToLower();
            if (SunHouseParaConfig.casementWindowsStandard == CasementWindowsStandard.TORRIVOStandard)
            {
                if (s == LeafOpenWay.OutwardLeft.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardRight;
                }
                else if (s == LeafOpenWay.OutwardRight.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
                }
                else if (s == LeafOpenWay.OutwardLeftUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardRightUp;
                }
                else if (s == LeafOpenWay.OutwardRightUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeftUp;
                }
                else if (s == LeafOpenWay.OutwardUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardUp;
                }
                else if (s == LeafOpenWay.OutwardDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardDown;
                }
                else
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
                }
            }
            else { 

                if (s == LeafOpenWay.OutwardLeft.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
                }
                else if (s == LeafOpenWay.OutwardRight.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardRight;
                }
                else if (s == LeafOpenWay.OutwardLeftUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeftUp;
                }
                else if (s == LeafOpenWay.OutwardRightUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardRightUp;
                }
                else if (s == LeafOpenWay.OutwardUp.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardUp;
                }
                else if (s == LeafOpenWay.OutwardDown.ToString().ToLower())
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardDown;
                }
                else
                {
                    _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
                }
            }
            Refresh();
        }


        /// <summary>
        /// Only the text changes here. The leaf gets the zeros when Submit parses them, and Cancel
        /// or any Refresh first puts the leaf's own values back into the fields.
        /// </summary>
        public void OnClearGTButtonClick()
        {
            HGTInput.text = "0";
            VGTInput.text = "0";
        }

        public void OnSubmitButtonClick()
        {

            // Returns when the panel is hidden or already closing, so the shared Return signal
            // neither submits a closed panel nor submits twice.
            if (!this.gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            // PreData carries the values captured by SetLeaf and CurrentData the live leaf values,
            // so one parameter holds both the before and after states.
            UIAnyLeafParameter parameter = new UIAnyLeafParameter();
            parameter.cmdType = this.type;
            parameter.GlassLeaf = _leaf;
            parameter.PreData.angle = leafParameter._angle;
            parameter.PreData.leafOpenWay = leafParameter._leafOpenWay;
            parameter.PreData.frameJoinType = leafParameter._frameJoinType;
            parameter.PreData.HGT = leafParameter._hgt;
            parameter.PreData.VGT = leafParameter._vgt;


            parameter.CurrentData.angle = _leaf.Angle;
            parameter.CurrentData.leafOpenWay = _leaf.LeafOpenWay;
            parameter.CurrentData.frameJoinType = _leaf.BarJoinType;

            // The gap values are written to the leaf only at submit time, after the before and
            // after angle data has been filled in. Empty or non-numeric text throws
            // FormatException before either is written, and in that case no signal is sent.
            int hgt = int.Parse(HGTInput.text), vgt = int.Parse(VGTInput.text);
            _leaf.HGT = hgt;
            _leaf.VGT = vgt;

            parameter.CurrentData.HGT = _leaf.HGT;
            parameter.CurrentData.VGT = _leaf.VGT;

            // -1 means the leaf was not found in GALSARENReleationMap. The comparison is by reference
            // equality. If several keys map to the same leaf, the last one wins.
            parameter.TargetID = -1;
            foreach (var keyValue in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                var glaSash = keyValue.Value as AnyLeaf;
                if (glaSash != null && glaSash == this._leaf)
                {
                    parameter.TargetID = keyValue.Key;
                }
            }

            _closing = true;
            ClickSignal.Dispatch(parameter);

            // Uses the same off-screen target as Init but takes 0.5 seconds. The background and
            // this panel are deactivated only when the tween completes, so the panel stays active
            // while it slides.
            GetComponent<RectTransform>().DOMoveX(Screen.width + (GetComponent<RectTransform>().sizeDelta.x) * 0.5f + 10, 0.5f).
                OnComplete(() =>
                {
                    backGround.SetActive(false);
                    gameObject.SetActive(false);
                }
                );
        }

        public void OnCancelButtonClick()
        {
            // Only activity is checked here, not _closing, so the restore below runs whenever the
            // panel is still active, including during either slide-out.
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;
            // Writes the SetLeaf snapshot back field by field, discarding every slider, direction
            // and gap edit made since then.
            _leaf.Angle = leafParameter._angle;
            _leaf.LeafOpenWay = leafParameter._leafOpenWay;
            _leaf.BarJoinType = leafParameter._frameJoinType;
            _leaf.HGT = leafParameter._hgt;
            _leaf.VGT = leafParameter._vgt;


            // ReCal runs on the restored values before Refresh redraws. Refresh then resets the
            // slider; if its value differs from the restored angle, onValueChanged runs
            // SliderValueChange, which rotates the model to that angle.
            _leaf.ReCal();
            Refresh();

            GetComponent<RectTransform>().DOMoveX(Screen.width + (GetComponent<RectTransform>().sizeDelta.x) * 0.5f + 10, 0.5f).
                OnComplete(() =>
                {
                    backGround.SetActive(false);
                    gameObject.SetActive(false);
                }
                );
        }



        /// <summary>
        /// 传入要操作叶子对象
        /// </summary>
        /// <param name="leaf"></param>
        public void SetLeaf(AnyLeaf leaf)
        {
            //获取数据
            _leaf = leaf;
            // The snapshot is taken only here, so calling SetLeaf again after edits makes those
            // edits the new baseline for Cancel and PreData. SetLeaf does not redraw; Refresh must
            // be called for the controls to show the leaf.
            leafParameter._angle = _leaf.Angle;
            leafParameter._leafOpenWay = _leaf.LeafOpenWay;
            leafParameter._frameJoinType = _leaf.BarJoinType;
            leafParameter._hgt = _leaf.HGT;
            leafParameter._vgt = _leaf.VGT;
        }

        /// <summary>
        /// 根据窗扇数据刷新UI
        /// </summary>
        public void Refresh()
        {
            //保证原型数据不为空
            if (_leaf == null)
                return;

            //刷新角度
            _angleText.text = _leaf.Angle.ToString();
            // Assigning a different value raises the slider's onValueChanged, which runs
            // SliderValueChange and a nested Refresh. That nested pass assigns the same value, so
            // it stops after one level.
            _angleValue.value = _leaf.Angle;

            // The leaf's gaps change only at Submit or Cancel. Any typed but unsubmitted gap is
            // therefore replaced on every Refresh, including after a slider move or a direction
            // change.
            HGTInput.text = _leaf.HGT.ToString();
            VGTInput.text = _leaf.VGT.ToString();
            //刷新窗格开长控件
            this.RefreshOpenWay();
        }

        /// <summary>
        /// 初始化窗扇开启方法   
        /// </summary>
        private void RefreshOpenWay()
        {
            //初始化窗格开长值
            InitOpenMethodValue();

            //初始化窗格开长界面
            InitOpenMethodPanel();

            //开启方式
            InitOpenWay();
        }
        /// <summary>
        /// 初始化窗格开长值
        /// </summary>
        private void InitOpenMethodValue()
        {
            // The six inward values give In, and the six outward values give Out. FixedLeft and
            // every other value end as Fixed. Example: OutwardRightUp matches the second list, so
            // the Out group is shown.
            if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown || _leaf.LeafOpenWay == LeafOpenWay.InwardUp ||
                   _leaf.LeafOpenWay == LeafOpenWay.InwardLeft || _leaf.LeafOpenWay == LeafOpenWay.InwardRight ||
                   _leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown || _leaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
            {
                //内开界面
                _leafOpenMethod = LeafOpenMethod.In;

            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeft || _leaf.LeafOpenWay == LeafOpenWay.OutwardDown ||
                _leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp || _leaf.LeafOpenWay == LeafOpenWay.OutwardRight ||
                   _leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp || _leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
            {//外开界面
                _leafOpenMethod = LeafOpenMethod.Out;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.FixedLeft)
            {
                _leafOpenMethod = LeafOpenMethod.Fixed;
            }
            else
            {
                _leafOpenMethod = LeafOpenMethod.Fixed;
            }
        }
        /// <summary>
        /// 初始化窗格开长界面值
        /// </summary>
        private void InitOpenMethodPanel()
        {
            //重置
            ResetInOutBtnImage();
            // ResetInOutBtnImage has just turned both buttons white, so at most one of them is
            // tinted afterwards; in the Fixed case neither is.
            if (_leafOpenMethod == LeafOpenMethod.In)
            {
                InGroup.SetActive(true);
                OutGroup.SetActive(false);
                _angleValue.interactable = true;

                InBtnImage.color = selectColor;
            }
            else if (_leafOpenMethod == LeafOpenMethod.Out)
            {
                InGroup.SetActive(false);
                OutGroup.SetActive(true);
                _angleValue.interactable = true;

                OutBtnImage.color = selectColor;
            }
            else if (_leafOpenMethod == LeafOpenMethod.Fixed)
            {
                _angleText.text = "0";
                // If the slider held a nonzero value, this assignment raises onValueChanged, and
                // SliderValueChange stores 0 as the leaf's angle. Example: a leaf at 30 that is
                // set to FixedLeft ends with Angle 0.
                _angleValue.value = 0;
                // The In and Out branches set interactable back to true for an opening leaf.
                _angleValue.interactable = false;
                VirtualSunHouseHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, 0);
                InGroup.SetActive(false);
                OutGroup.SetActive(false);
            }
            else
            {
                _angleText.text = "0";
                _angleValue.interactable = false;
                VirtualSunHouseHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, 0);
                InGroup.SetActive(false);
                OutGroup.SetActive(false);
            }
        }

        private void ResetInOutBtnImage()
        {
            InBtnImage.color = normalColor;
            OutBtnImage.color = normalColor;
        }

        private void ResetImageText(Image image)
        {
            Text _outBtnImage = image.gameObject.GetComponentInChildren<Text>();
            if (_outBtnImage != null)
            {
                _outBtnImage.color = Color.black;
            }
        }

        private void ResetInBtnGroupImage()
        {
            InLeftImage.color = normalColor;
            InRightImage.color = normalColor;
            InLeftDownImage.color = normalColor;
            InRightDownImage.color = normalColor;
            InDownImage.color = normalColor;
            InUpImage.color = normalColor;
        }
        private void ResetOutBtnGroupImage()
        {
            OutLeftImage.color = normalColor;
            OutRightImage.color = normalColor;
            OutLeftUpImage.color = normalColor;
            OutRightUpImage.color = normalColor;
            OutUpImage.color = normalColor;
            OutDownImage.color = normalColor;
        }

        /// <summary>
        /// 刷新当前窗格操作之下状态
        /// </summary>
        private void InitOpenWay()
        {
            // Under TORRIVO each left/right value lights the image on the opposite side, matching
            // the swap in DoInOpenChange and DoOutOpenChange.
            if (SunHouseParaConfig.casementWindowsStandard == CasementWindowsStandard.TORRIVOStandard)
            {
                // Each branch first clears its own six images. Then at most one check matches,
                // because the leaf holds a single value. A Fixed leaf changes neither group, and
                // InitOpenMethodPanel has already hidden both.
                if (_leafOpenMethod == LeafOpenMethod.In)
                {
                    ResetInBtnGroupImage();
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeft)
                    {
                        InRightImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardRight)
                    {
                        InLeftImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown)
                    {
                        InRightDownImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
                    {
                        InLeftDownImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown)
                    {
                        InDownImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardUp)
                    {
                        InUpImage.color = selectColor;
                    }
                }
                else if (_leafOpenMethod == LeafOpenMethod.Out)
                {
                    ResetOutBtnGroupImage();
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeft)
                    {
                        OutRightImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardRight)
                    {
                        OutLeftImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp)
                    {
                        OutRightUpImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp)
                    {
                        OutLeftUpImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
                    {
                        OutUpImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardDown)
                    {
                        OutDownImage.color = selectColor;
                    }
                }
            }
            else
            {
                // Here each value lights the image with the same name; for example OutwardLeftUp
                // lights OutLeftUpImage.
                if (_leafOpenMethod == LeafOpenMethod.In)
                {
                    ResetInBtnGroupImage();
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeft)
                    {
                        InLeftImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardRight)
                    {
                        InRightImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown)
                    {
                        InLeftDownImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
                    {
                        InRightDownImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown)
                    {
                        InDownImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.InwardUp)
                    {
                        InUpImage.color = selectColor;
                    }
                }
                else if (_leafOpenMethod == LeafOpenMethod.Out)
                {
                    ResetOutBtnGroupImage();
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeft)
                    {
                        OutLeftImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardRight)
                    {
                        OutRightImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp)
                    {
                        OutLeftUpImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp)
                    {
                        OutRightUpImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
                    {
                        OutUpImage.color = selectColor;
                    }
                    if (_leaf.LeafOpenWay == LeafOpenWay.OutwardDown)
                    {
                        OutDownImage.color = selectColor;
                    }
                }
            }
        }



        #endregion
    }
}
