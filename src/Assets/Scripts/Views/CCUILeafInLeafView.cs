/*
 * Edits the open method, opening way, opening angle and frame join type of one LeafInLeaf through
 * a slide-in panel. Init wires the slider, the two buttons and five groups of toggles to handlers
 * that write straight into the leaf, call ReCal and then Refresh, which pushes the leaf's values
 * back onto the controls. SetLeaf must be called while the panel is active so it can snapshot the
 * leaf's starting values. Cancel restores that snapshot, while submit sends the snapshot and the
 * current values together through ClickSignal. Both end by sliding the panel off screen and
 * deactivating it and its background.
 */
using DG.Tweening;
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUILeafInLeafView : View
    {
        public GameObject AngleTextObject;
        public GameObject AngleValueObject;

        public GameObject OpenGroupObject;
        public GameObject LDDoubleOutRoot;
        public GameObject DDDoubleInRoot;
        public GameObject DDInOutRoot;
        public GameObject LDDoubleOutGroup;
        public GameObject DDDoubleInGroup;
        public GameObject DDInOutGroup;

        public GameObject FrameJoinTypeGroupObject;

        public GameObject SubmitObject;
        public GameObject CancelObject;

        public GameObject BackGround;
        private Text _angleText;
        private Slider _angleValue;
        private Button _submitButton;
        private Button _cancelButtom;

        /// <summary>
        /// Command type stamped on every parameter that submit dispatches.
        /// </summary>
        private CommandType type = CommandType.Update_GlassLeafInLeaf;
        /// <summary>
        /// Set when submit or cancel starts the closing slide, and cleared by OnEnable so a
        /// reopened panel accepts input again; submit checks it to ignore a second request during
        /// the half-second slide.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }
        /// <summary>
        /// The leaf being edited; it stays null until SetLeaf runs while the panel is active, and
        /// Refresh does nothing until then.
        /// </summary>
        private LeafInLeaf _leafInLeaf = null;
        public Signal<UILeafInLeafParameter> ClickSignal = new Signal<UILeafInLeafParameter>();
        /// <summary>
        /// Snapshot of the leaf's values taken in SetLeaf, used as the undo state on cancel and as
        /// PreData on submit.
        /// </summary>
        private LeafInLeafUIParameter leafInLeafParameter;

        /// <summary>
        /// Caches the components and adds every listener, so it should run once before the panel is
        /// used; each further call adds another set of listeners to the same UnityEvents.
        /// </summary>
        internal void Init()
        {
            _angleText = AngleTextObject.GetComponent<Text>();
            _angleValue = AngleValueObject.GetComponent<Slider>();
            if (_angleValue != null)
            {
                _angleValue.onValueChanged.AddListener((value) =>
                {
                    SliderValueChange(value);
                });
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

            // element is declared inside the loop so each lambda captures its own toggle; the
            // handlers tell options apart by that GameObject's name, so renaming a toggle in the
            // scene changes which option it selects.
            Toggle[] toggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                Toggle element = toggles[i];
                element.onValueChanged.AddListener((isOn) =>
                {
                    DoOpenMethodChange(isOn, element.gameObject);
                });
            }

            Toggle[] outOpenToggles = LDDoubleOutRoot.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < outOpenToggles.Length; i++)
            {
                Toggle element = outOpenToggles[i];
                element.onValueChanged.AddListener((isOn) =>
                {
                    DoOutOpenChange(isOn, element.gameObject);
                });
            }

            Toggle[] inOpenToggles = DDDoubleInRoot.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < inOpenToggles.Length; i++)
            {
                Toggle element = inOpenToggles[i];
                element.onValueChanged.AddListener((isOn) =>
                {
                    DoInOpenChange(isOn, element.gameObject);
                });
            }

            Toggle[] inOutOpenToggles = DDInOutRoot.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < inOutOpenToggles.Length; i++)
            {
                Toggle element = inOutOpenToggles[i];
                element.onValueChanged.AddListener((isOn) =>
                {
                    DoInOutOpenChange(isOn, element.gameObject);
                });
            }

            Toggle[] frameJoinToggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < frameJoinToggles.Length; i++)
            {
                Toggle element = frameJoinToggles[i];
                element.onValueChanged.AddListener((isOn) =>
                {
                    DoFrameTypeJoin(isOn, element.gameObject);
                });
            }
        }

        private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
        {
            // A toggle being switched off also raises onValueChanged; returning here lets only the
            // toggle being turned on change the leaf.
            if (!isOn)
            {
                return;
            }

            // Any name other than the three known ones falls back to Straight45.
            if (gameObject.name == "Straight45")
            {
                _leafInLeaf._frameJoinType = BarJoinType.Straight45;
            }
            else if (gameObject.name == "StraightH")
            {
                _leafInLeaf._frameJoinType = BarJoinType.StraightH;
            }
            else if (gameObject.name == "StraightV")
            {
                _leafInLeaf._frameJoinType = BarJoinType.StraightV;
            }
            else
            {
                _leafInLeaf._frameJoinType = BarJoinType.Straight45;
            }

            _leafInLeaf.ReCal();
            Refresh();
        }

        private void DoInOpenChange(bool isOn, GameObject gameObject)
        {
            if (!isOn)
            {
                return;
            }

            // Picking a way turns back on the slider component that DoOpenMethodChange turned off
            // when the method changed.
            _angleValue.enabled = true;
            // A toggle with neither name leaves LeafOpenWay as it was, but ReCal and Refresh still
            // run.
            if (gameObject.name == "LeftDownOpen")
            {
                _leafInLeaf.LeafOpenWay = LeafOpenWay.InwardLeftDown;
            }

            if (gameObject.name == "RightDownOpen")
            {
                _leafInLeaf.LeafOpenWay = LeafOpenWay.InwardRightDown;
            }

            _leafInLeaf.ReCal();

            Refresh();
        }

        private void DoInOutOpenChange(bool isOn, GameObject gameObject)
        {
            if (!isOn)
            {
                return;
            }

            _angleValue.enabled = true;
            if (gameObject.name == "LeftOpen")
            {
                _leafInLeaf.LeafOpenWay = LeafOpenWay.InwardLeft;
            }

            if (gameObject.name == "RightOpen")
            {
                _leafInLeaf.LeafOpenWay = LeafOpenWay.InwardRight;
            }

            _leafInLeaf.ReCal();

            Refresh();
        }

        private void DoOutOpenChange(bool isOn, GameObject gameObject)
        {
            if (!isOn)
            {
                return;
            }

            _angleValue.enabled = true;
            // The same LeftOpen and RightOpen names are used under DDInOutRoot; which root the
            // toggle was found under in Init decides whether they mean outward or inward.
            if (gameObject.name == "LeftOpen")
            {
                _leafInLeaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
            }

            if (gameObject.name == "RightOpen")
            {
                _leafInLeaf.LeafOpenWay = LeafOpenWay.OutwardRight;
            }

            _leafInLeaf.ReCal();

            Refresh();
        }

        private void SliderValueChange(float value)
        {
            // The slider's float is truncated, e.g. 37.8 becomes 37, and the rotation is applied
            // directly to the leaf's attached object without a ReCal.
            _leafInLeaf.Angle = (int)value;
            VirtualCCHelper.SetLeafRotation(_leafInLeaf.AttachObject, _leafInLeaf.LeafOpenWay, _leafInLeaf.Angle);
            Refresh();
        }


        private void DoOpenMethodChange(bool value, GameObject obj)
        {
            if (!value)
            {
                return;
            }

            // Choosing a method shows only its own sub-panel, turns the slider component off and
            // clears that sub-panel's way toggles, so the user picks a way next. The method is
            // stored on the leaf, but ReCal and Refresh are not called here.
            if (obj.name == "DDDoubleIn")
            {
                _leafInLeaf.LeafInLeafOpenMethod = LeafInLeafOpenMethod.DDDoubleIn;
                _angleValue.enabled = false;
                DDDoubleInRoot.SetActive(true);
                DDInOutRoot.SetActive(false);
                LDDoubleOutRoot.SetActive(false);
                _angleValue.interactable = true;
                var toggles = DDDoubleInGroup.GetComponentsInChildren<Toggle>();
                foreach (var toggle in toggles)
                {
                    // Only toggles that are on are switched off; the end state matches the
                    // unconditional loops of the other two branches.
                    if (toggle.isOn)
                    {
                        toggle.isOn = false;
                    }
                }
            }
            else if (obj.name == "LDDoubleOut")
            {
                _leafInLeaf.LeafInLeafOpenMethod = LeafInLeafOpenMethod.LDDoubleOut;
                _angleValue.enabled = false;
                DDDoubleInRoot.SetActive(false);
                DDInOutRoot.SetActive(false);
                LDDoubleOutRoot.SetActive(true);
                _angleValue.interactable = true;

                var toggles = LDDoubleOutGroup.GetComponentsInChildren<Toggle>();
                foreach (var toggle in toggles)
                {
                    toggle.isOn = false;
                }
            }
            else if (obj.name == "DDInOut")
            {
                _leafInLeaf.LeafInLeafOpenMethod = LeafInLeafOpenMethod.DDInOut;
                _angleValue.enabled = false;
                DDDoubleInRoot.SetActive(false);
                DDInOutRoot.SetActive(true);
                LDDoubleOutRoot.SetActive(false);
                _angleValue.interactable = true;

                var toggles = DDInOutGroup.GetComponentsInChildren<Toggle>();
                foreach (var toggle in toggles)
                {
                    toggle.isOn = false;
                }
            }
        }

        private void InitOpenWayPanel()
        {
            // Method comes before way: turning a method toggle on here can fire
            // DoOpenMethodChange, which clears the way toggles, and InitOpenWay then sets the
            // right one again.
            InitOpenMethodPanel();
            InitOpenWay();
        }

        private void InitOpenMethodPanel()
        {
            if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.DDDoubleIn)
            {
                DDDoubleInRoot.SetActive(true);
                DDInOutRoot.SetActive(false);
                LDDoubleOutRoot.SetActive(false);
            }
            else if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.LDDoubleOut)
            {
                DDDoubleInRoot.SetActive(false);
                DDInOutRoot.SetActive(false);
                LDDoubleOutRoot.SetActive(true);
            }
            else if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.DDInOut)
            {
                DDDoubleInRoot.SetActive(false);
                DDInOutRoot.SetActive(true);
                LDDoubleOutRoot.SetActive(false);
            }

            var toggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var toggle in toggles)
            {
                // Toggles that do not match the stored method are left as they are rather than
                // switched off.
                bool check = false;
                if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.LDDoubleOut)
                {
                    check = toggle.gameObject.name == "LDDoubleOut" ? true : false;
                }
                else if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.DDDoubleIn)
                {
                    check = toggle.gameObject.name == "DDDoubleIn" ? true : false;
                }
                else if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.DDInOut)
                {
                    check = toggle.gameObject.name == "DDInOut" ? true : false;
                }

                if (check)
                {
                    toggle.isOn = true;
                }
            }
        }

        private void InitOpenWay()
        {
            // Each branch turns on only the toggle named for the stored way and switches off the
            // rest of that group; a way that does not belong to the stored method leaves the
            // toggles unchanged.
            if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.LDDoubleOut)
            {
                if (_leafInLeaf.LeafOpenWay == LeafOpenWay.OutwardLeft)
                {
                    var toggles = LDDoubleOutGroup.GetComponentsInChildren<Toggle>();
                    foreach (var toggle in toggles)
                    {
                        toggle.isOn = toggle.gameObject.name == "LeftOpen" ? true : false;
                    }
                }
                else if (_leafInLeaf.LeafOpenWay == LeafOpenWay.OutwardRight)
                {
                    var toggles = LDDoubleOutGroup.GetComponentsInChildren<Toggle>();
                    foreach (var toggle in toggles)
                    {
                        toggle.isOn = toggle.gameObject.name == "RightOpen" ? true : false;
                    }
                }
            }
            else if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.DDInOut)
            {
                if (_leafInLeaf.LeafOpenWay == LeafOpenWay.InwardLeft)
                {
                    var toggles = DDInOutGroup.GetComponentsInChildren<Toggle>();
                    foreach (var toggle in toggles)
                    {
                        toggle.isOn = toggle.gameObject.name == "LeftOpen" ? true : false;
                    }
                }

                if (_leafInLeaf.LeafOpenWay == LeafOpenWay.InwardRight)
                {
                    var toggles = DDInOutGroup.GetComponentsInChildren<Toggle>();
                    foreach (var toggle in toggles)
                    {
                        toggle.isOn = toggle.gameObject.name == "RightOpen" ? true : false;
                    }
                }
            }
            else if (_leafInLeaf.LeafInLeafOpenMethod == LeafInLeafOpenMethod.DDDoubleIn)
            {
                if (_leafInLeaf.LeafOpenWay == LeafOpenWay.InwardLeftDown)
                {
                    var toggles = DDDoubleInGroup.GetComponentsInChildren<Toggle>();
                    foreach (var toggle in toggles)
                    {
                        toggle.isOn = toggle.gameObject.name == "LeftDownOpen" ? true : false;
                    }
                }

                if (_leafInLeaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
                {
                    var toggles = DDDoubleInGroup.GetComponentsInChildren<Toggle>();
                    foreach (var toggle in toggles)
                    {
                        toggle.isOn = toggle.gameObject.name == "RightDownOpen" ? true : false;
                    }
                }
            }
        }

        private void InitFrameType()
        {
            var toggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var toggle in toggles)
            {
                // Toggles are matched by name, and any toggle with an unknown name is switched
                // off.
                if (toggle.gameObject.name == "Straight45")
                {
                    toggle.isOn = _leafInLeaf._frameJoinType == BarJoinType.Straight45 ? true : false;
                }
                else if (toggle.gameObject.name == "StraightH")
                {
                    toggle.isOn = _leafInLeaf._frameJoinType == BarJoinType.StraightH ? true : false;
                }
                else if (toggle.gameObject.name == "StraightV")
                {
                    toggle.isOn = _leafInLeaf._frameJoinType == BarJoinType.StraightV ? true : false;
                }
                else
                {
                    toggle.isOn = false;
                }
            }
        }

        void Update()
        {
        }


        public void OnSubmitButtonClick()
        {
            // Ignored while the panel is hidden or already sliding out, so a return signal
            // arriving during the close does not dispatch a second time.
            if (!this.gameObject.activeInHierarchy || _closing)
            {
                return;
            }

            UILeafInLeafParameter item = new UILeafInLeafParameter();
            item.type = type;
            item.LeafInLeaf = this._leafInLeaf;

            // PreData carries the values captured by SetLeaf and CurrentData the leaf's values
            // now, so the receiver gets both states of the edit.
            item.PreData._leafInLeafOpenMethod = leafInLeafParameter._leafInLeafOpenMethod;
            item.PreData._angle = leafInLeafParameter._angle;
            item.PreData._leafOpenWay = leafInLeafParameter._leafOpenWay;
            item.PreData._frameJoinType = leafInLeafParameter._frameJoinType;

            item.CurrentData._leafInLeafOpenMethod = _leafInLeaf.LeafInLeafOpenMethod;
            item.CurrentData._angle = _leafInLeaf.Angle;
            item.CurrentData._leafOpenWay = _leafInLeaf.LeafOpenWay;
            item.CurrentData._frameJoinType = _leafInLeaf._frameJoinType;

            // TargetID becomes the key whose ReleationMap value is this same LeafInLeaf instance;
            // it stays -1 when none matches, and if several match, the last one enumerated wins.
            item.TargetID = -1;
            foreach (var entry in VirtualCCHelper.ReleationMap)
            {
                LeafInLeaf es = entry.Value as LeafInLeaf;
                if (es != null)
                {
                    if (es == _leafInLeaf)
                    {
                        item.TargetID = entry.Key;
                    }
                }
            }

            // _closing is set before the dispatch, so a submit triggered again from inside a
            // listener returns early.
            _closing = true;
            ClickSignal.Dispatch(item);

            RectTransform t = GetComponent<RectTransform>();
            // Slides the panel until its centre lies half its width plus 10 pixels past the right
            // screen edge, e.g. Screen.width 1920 and a width of 400 give x 2130, over 0.5
            // seconds; the background and panel are deactivated only once the tween completes.
            t.DOMoveX(Screen.width + t.sizeDelta.x * 0.5f + 10, 0.5f).
                OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    this.gameObject.SetActive(false);
                });
        }

        public void OnCancelButtonClick()
        {
            // Only the active state is checked here, not _closing.
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }
            _closing = true;

            // Writes the snapshot from SetLeaf back into the leaf, then recalculates and refreshes
            // the controls so they show the restored values.
            _leafInLeaf.Angle = leafInLeafParameter._angle;
            _leafInLeaf.LeafOpenWay = leafInLeafParameter._leafOpenWay;
            _leafInLeaf.LeafInLeafOpenMethod = leafInLeafParameter._leafInLeafOpenMethod;
            _leafInLeaf._frameJoinType = leafInLeafParameter._frameJoinType;

            _leafInLeaf.ReCal();
            //恢复默认值
            Refresh();
            RectTransform t = GetComponent<RectTransform>();
            t.DOMoveX(Screen.width + t.sizeDelta.x * 0.5f + 10, 0.5f).
                OnComplete(
                () =>
                {
                    BackGround.SetActive(false);
                    this.gameObject.SetActive(false);
                });
        }


        public void SetLeaf(LeafInLeaf leaf)
        {
            // Ignored while the panel is inactive, so the panel has to be activated before the
            // leaf is assigned; otherwise the previous leaf and snapshot stay in place.
            if (!this.gameObject.activeInHierarchy)
            {
                return;
            }

            _leafInLeaf = leaf;
            // The snapshot taken here is what cancel restores and what submit reports as PreData.
            leafInLeafParameter._angle = _leafInLeaf.Angle;
            leafInLeafParameter._leafOpenWay = _leafInLeaf.LeafOpenWay;
            leafInLeafParameter._leafInLeafOpenMethod = _leafInLeaf.LeafInLeafOpenMethod;
            leafInLeafParameter._frameJoinType = _leafInLeaf._frameJoinType;
        }


        public void Refresh()
        {
            // Calls made before SetLeaf has assigned a leaf do nothing.
            if (_leafInLeaf == null)
            {
                return;
            }
            _angleText.text = _leafInLeaf.Angle.ToString();
            // Setting the slider's value raises onValueChanged when it differs, which re-enters
            // SliderValueChange and Refresh; the nested pass assigns the same value, so it goes no
            // deeper.
            _angleValue.value = _leafInLeaf.Angle;
            InitOpenWayPanel();
            InitFrameType();
        }
    }
}
