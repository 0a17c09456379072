/*
 * Drives a slide-in panel that edits one Leaf: whether it opens in, out or stays fixed, which way
 * it opens, its open angle and its bar join type. Init wires the slider, the two buttons and four
 * toggle groups once. SetLeaf snapshots the leaf's angle, open way and join type into
 * leafParameter, and Refresh then copies the leaf's current values into the widgets. Each widget
 * change writes straight into the shared _leaf and refreshes the panel, so edits take effect live.
 * Submit dispatches ClickSignal with the snapshot and the edited values, Cancel writes the
 * snapshot back, and both then slide the panel off-screen and hide it.
 */
using Assets.Scripts.Comm;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace Assets.Scripts.Views
{
    public class CCUILeafView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Widgets cached by Init from the public GameObjects below.
        /// </summary>
        private Text _angleText;
        private Slider _angleValue;
        private Button _submitButton;
        private Button _cancelButtom;
        /// <summary>
        /// Init reads these references with GetComponent, so each must be set before Init runs.
        /// </summary>
        public GameObject AngleTextObject;
        public GameObject AngleValueObject;
        public GameObject OpenGroupObject;
        public GameObject InOpenObject;
        public GameObject OutOpenObject;
        public GameObject InOpenGroupObject;
        public GameObject OutOpenGroupObject;
        public GameObject FrameJoinTypeGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BackGround;

        /// <summary>
        /// The leaf being edited; every change is written into this object directly, and the panel
        /// keeps no separate working copy.
        /// </summary>
        private Leaf _leaf;
        /// <summary>
        /// Derived from _leaf.LeafOpenWay by InitOpenMethodValue, or set by the In/Out/Fixed
        /// toggles; it decides which direction group is shown.
        /// </summary>
        private LeafOpenMethod _leafOpenMethod;
        /// <summary>
        /// Values captured by SetLeaf: sent as PreData on submit and written back into the leaf on
        /// cancel.
        /// </summary>
        private LeafUIParameter leafParameter;
        /// <summary>
        /// Command type stamped on every submitted UIGlassLeafParameter.
        /// </summary>
        private CommandType type = CommandType.Update_GlassLeaf;
        /// <summary>
        /// Set when submit or cancel starts the slide-out, so a second submit during the animation
        /// is ignored; OnEnable clears it when the panel is shown again.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        /// <summary>
        /// Dispatched once for each accepted submit, carrying the leaf's values before and after
        /// editing.
        /// </summary>
        public strange.extensions.signal.impl.Signal<UIGlassLeafParameter> ClickSignal = new strange.extensions.signal.impl.Signal<UIGlassLeafParameter>();

        /// <summary>
        /// Each call adds another set of listeners, so calling it twice would make every change run
        /// twice.
        /// </summary>
        internal void Init()
        {
            _angleText = AngleTextObject.GetComponent<Text>();
            _angleValue = AngleValueObject.GetComponent<Slider>();
            if (_angleValue != null)
            {
                // Refresh assigns the slider's value, and a changed value comes back through this
                // handler; the loop ends once the slider already holds the leaf's whole-number
                // angle.
                _angleValue.onValueChanged.AddListener((float value) =>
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
            var toggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                // item is declared inside the loop body, so each handler captures its own toggle;
                // toggles is reassigned for the next group, which is why the handlers do not index
                // it.
                var item = toggles[i];
                item.onValueChanged.AddListener((bool isOn) =>
                {
                    DoOpenMethodChange(isOn, item.gameObject);
                });
            }

            toggles = InOpenObject.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                var item = toggles[i];
                item.onValueChanged.AddListener((bool isOn) =>
                {
                    DoInOpenChange(isOn, item.gameObject);
                });
            }

            toggles = OutOpenObject.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                var item = toggles[i];
                item.onValueChanged.AddListener((bool isOn) =>
                {
                    DoOutOpenChange(isOn, item.gameObject);
                });
            }
            toggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                var item = toggles[i];
                item.onValueChanged.AddListener((bool isOn) =>
                {
                    DoFrameTypeJoin(isOn, item.gameObject);
                });
            }
        }

        /// <summary>
        /// Sets the join type from the toggle's object name, recalculates the leaf and refreshes
        /// the panel; any unrecognised name falls back to Straight45.
        /// </summary>
        private void DoFrameTypeJoin(bool isOn, GameObject gameObject)
        {
            // Every toggle change calls this, including a toggle turning off; only the toggle
            // being switched on chooses the join type.
            if (!isOn)
                return;

            if (gameObject.name == "Straight45")
            {
                _leaf.BarJoinType = BarJoinType.Straight45;
            }
            else if (gameObject.name == "StraightH")
            {
                _leaf.BarJoinType = BarJoinType.StraightH;
            }
            else if (gameObject.name == "StraightV")
            {
                _leaf.BarJoinType = BarJoinType.StraightV;
            }
            else
            {
                _leaf.BarJoinType = BarJoinType.Straight45;
            }
            _leaf.ReCal();
            Refresh();
        }

        /// <summary>
        /// Maps an inward direction toggle to an open way by object name; the same names in the
        /// outward group map to outward ways, and an unknown name falls back to InwardLeft.
        /// </summary>
        private void DoInOpenChange(bool isOn, GameObject gameObject)
        {
            if (!isOn)
                return;

            // Re-enables the slider that DoOpenMethodChange disabled, so the angle becomes
            // editable only once a direction is chosen.
            _angleValue.enabled = true;
            if (gameObject.name == "LeftOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
            }
            else if (gameObject.name == "RightOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.InwardRight;
            }
            else if (gameObject.name == "DownOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.InwardDown;
            }
            else if (gameObject.name == "LeftDownOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.InwardLeftDown;
            }
            else if (gameObject.name == "RightDownOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.InwardRightDown;
            }
            else
            {
                _leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
            }
            _leaf.ReCal();
            Refresh();
        }

        /// <summary>
        /// Outward counterpart of DoInOpenChange; an unknown name falls back to OutwardLeft.
        /// </summary>
        private void DoOutOpenChange(bool isOn, GameObject gameObject)
        {
            if (!isOn)
                return;

            _angleValue.enabled = true;
            if (gameObject.name == "LeftOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
            }
            else if (gameObject.name == "RightOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.OutwardRight;
            }
            else if (gameObject.name == "UpOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.OutwardUp;
            }
            else if (gameObject.name == "LeftUpOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.OutwardLeftUp;
            }
            else if (gameObject.name == "RightUpOpen")
            {
                _leaf.LeafOpenWay = LeafOpenWay.OutwardRightUp;
            }
            else
            {
                _leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
            }
            _leaf.ReCal();
            Refresh();
        }

        /// <summary>
        /// The angle is truncated to a whole number, e.g. 37.8 becomes 37. Only the attached object
        /// is rotated; the leaf is not recalculated.
        /// </summary>
        private void SliderValueChange(float value)
        {
            this._leaf.Angle = (int)value;
            VirtualCCHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, _leaf.Angle);
            Refresh();
        }

        /// <summary>
        /// Switching to In or Out shows the matching direction group and clears its choice; the
        /// leaf's open way stays unchanged until a direction toggle fires. Fixed clears the open
        /// way, rotates the leaf to 0 and recalculates it.
        /// </summary>
        private void DoOpenMethodChange(bool value, GameObject obj)
        {
            if (value == false)
                return;
            if (obj.name == "In")
            {
                _leafOpenMethod = LeafOpenMethod.In;
                // Disabling the slider component blocks angle edits until a direction is picked.
                // interactable is restored here because choosing Fixed clears it.
                _angleValue.enabled = false;
                InOpenObject.SetActive(true);
                OutOpenObject.SetActive(false);
                _angleValue.interactable = true;
                // Turning these toggles off calls DoInOpenChange with false, which returns at
                // once, so clearing them does not change the leaf.
                var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                foreach (var item in toggles)
                {
                    if (item.isOn == true)
                        item.isOn = false;
                }
            }
            else if (obj.name == "Out")
            {
                _leafOpenMethod = LeafOpenMethod.Out;
                _angleValue.enabled = false;
                InOpenObject.SetActive(false);
                OutOpenObject.SetActive(true);
                _angleValue.interactable = true;
                var toggles = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                foreach (var item in toggles)
                    item.isOn = false;
            }
            else if (obj.name == "Fixed")
            {
                // The Fixed choice clears the open way and zeroes the shown angle and the rotation
                // before recalculating the leaf.
                _leafOpenMethod = LeafOpenMethod.Fixed;
                _leaf.LeafOpenWay = LeafOpenWay.None;
                this.InOpenObject.SetActive(false);
                this.OutOpenObject.SetActive(false);
                _angleText.text = "0";
                _angleValue.interactable = false;
                VirtualCCHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, 0);
                _leaf.ReCal();
                Refresh();
            }
            else
            {
                // An unrecognised toggle name is treated as Fixed for the panel only; the leaf
                // itself is not changed.
                _leafOpenMethod = LeafOpenMethod.Fixed;
                this.InOpenObject.SetActive(false);
                this.OutOpenObject.SetActive(false);
            }
        }
        /// <summary>
        /// The order matters: the open method is derived first because both the panel visibility
        /// and the direction toggles read it.
        /// </summary>
        private void InitOpenWayPanel()
        {
            InitOpenMethodValue();
            InitOpenMethodPanel();
            InitOpenWay();
        }

        /// <summary>
        /// Any inward way maps to In and any outward way to Out, e.g. OutwardLeftUp gives Out; None
        /// and any other value give Fixed.
        /// </summary>
        private void InitOpenMethodValue()
        {
            if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown ||
                _leaf.LeafOpenWay == LeafOpenWay.InwardLeft ||
                _leaf.LeafOpenWay == LeafOpenWay.InwardRight ||
                _leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown ||
                _leaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
            {
                _leafOpenMethod = LeafOpenMethod.In;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeft ||
                _leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp ||
                _leaf.LeafOpenWay == LeafOpenWay.OutwardRight ||
                _leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp ||
                _leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
            {
                _leafOpenMethod = LeafOpenMethod.Out;
            }
            else if (_leaf.LeafOpenWay == LeafOpenWay.None)
            {
                _leafOpenMethod = LeafOpenMethod.Fixed;
            }
            else
            {
                _leafOpenMethod = LeafOpenMethod.Fixed;
            }
        }

        /// <summary>
        /// For Fixed, zeroing the slider and the rotation keeps the panel matching a leaf that does
        /// not open.
        /// </summary>
        private void InitOpenMethodPanel()
        {
            if (this._leafOpenMethod == LeafOpenMethod.In)
            {
                InOpenObject.SetActive(true);
                OutOpenObject.SetActive(false);
            }
            else if (this._leafOpenMethod == LeafOpenMethod.Out)
            {
                InOpenObject.SetActive(false);
                OutOpenObject.SetActive(true);
            }
            else if (this._leafOpenMethod == LeafOpenMethod.Fixed)
            {
                this._angleText.text = "0";
                this._angleValue.value = 0;
                _angleValue.interactable = false;
                VirtualCCHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, 0);
                InOpenObject.SetActive(false);
                OutOpenObject.SetActive(false);
            }
            else
            {
                this._angleText.text = "0";
                _angleValue.interactable = false;
                VirtualCCHelper.SetLeafRotation(_leaf.AttachObject, _leaf.LeafOpenWay, 0);
                InOpenObject.SetActive(false);
                OutOpenObject.SetActive(false);
            }

            // Selects the toggle named after the current method; an In or Out method leaves the
            // Fixed toggle alone.
            var toggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var item in toggles)
            {
                bool isOn = false;
                if (this._leafOpenMethod == LeafOpenMethod.In)
                {
                    isOn = item.gameObject.name == "In" ? true : false;
                }
                else if (this._leafOpenMethod == LeafOpenMethod.Out)
                {
                    isOn = item.gameObject.name == "Out" ? true : false;
                }
                else if (this._leafOpenMethod == LeafOpenMethod.Fixed)
                {
                    isOn = item.gameObject.name == "Fixed" ? true : false;
                }
                else
                {
                    isOn = item.gameObject.name == "Fixed" ? true : false;
                }
                // Only the matching toggle is set. If it was off, setting it fires
                // DoOpenMethodChange, which clears the direction toggles before InitOpenWay
                // reselects the leaf's direction.
                if (isOn)
                    item.isOn = true;
            }
        }

        /// <summary>
        /// In the group for the current method, the toggle named after the leaf's open way is
        /// switched on and every other toggle is switched off. At most one branch matches, because
        /// the method was derived from the same open way. For Fixed, both groups are cleared.
        /// </summary>
        private void InitOpenWay()
        {
            if (this._leafOpenMethod == LeafOpenMethod.In)
            {
                if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeft)
                {
                    var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "LeftOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.InwardRight)
                {
                    var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "RightOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.InwardLeftDown)
                {
                    var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "LeftDownOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.InwardRightDown)
                {
                    var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "RightDownOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.InwardDown)
                {
                    var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "DownOpen" ? true : false);
                    }
                }
            }
            else if (this._leafOpenMethod == LeafOpenMethod.Out)
            {
                if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeft)
                {
                    var toggles = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "LeftOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.OutwardRight)
                {
                    var toggles = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "RightOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.OutwardLeftUp)
                {
                    var toggles = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "LeftUpOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp)
                {
                    var toggles = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "RightUpOpen" ? true : false);
                    }
                }
                if (_leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
                {
                    var toggles = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                    foreach (var item in toggles)
                    {
                        item.isOn = (item.gameObject.name == "UpOpen" ? true : false);
                    }
                }
            }
            else
            {
                var toggles = InOpenGroupObject.GetComponentsInChildren<Toggle>();
                foreach (var item in toggles)
                {
                    item.isOn = false;
                }
                var toggles2 = OutOpenGroupObject.GetComponentsInChildren<Toggle>();
                foreach (var item in toggles2)
                {
                    item.isOn = false;
                }
            }

        }

        /// <summary>
        /// Each recognised toggle is on only when it names the leaf's join type; a toggle with any
        /// other name is switched off.
        /// </summary>
        private void InitFrameType()
        {
            var toggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var item in toggles)
            {
                if (item.gameObject.name == "Straight45")
                {
                    item.isOn = (_leaf.BarJoinType == BarJoinType.Straight45 ? true : false);
                }
                else if (item.gameObject.name == "StraightH")
                {
                    item.isOn = (_leaf.BarJoinType == BarJoinType.StraightH ? true : false);
                }
                else if (item.gameObject.name == "StraightV")
                {
                    item.isOn = (_leaf.BarJoinType == BarJoinType.StraightV ? true : false);
                }
                else
                {
                    item.isOn = false;
                }
            }
        }

        private void Update()
        {
        }

        public void OnSubmitButtonClick()
        {
            // Ignored while the panel is hidden or already closing.
            if (!this.gameObject.activeInHierarchy || _closing)
                return;

            // PreData holds the values from when SetLeaf ran, and CurrentData holds the leaf's
            // values as edited.
            UIGlassLeafParameter data = new UIGlassLeafParameter();
            data.type = type;
            data.GlassLeaf = _leaf;
            data.PreData._angle = leafParameter._angle;
            data.PreData._leafOpenWay = leafParameter._leafOpenWay;
            data.PreData._frameJoinType = leafParameter._frameJoinType;

            data.CurrentData._angle = _leaf.Angle;
            data.CurrentData._leafOpenWay = _leaf.LeafOpenWay;
            data.CurrentData._frameJoinType = _leaf.BarJoinType;

            // TargetID stays -1 when no entry in ReleationMap holds this leaf. Entries are
            // compared with ==; if several keys map to the leaf, the last one visited wins.
            data.TargetID = -1;
            foreach (var item in VirtualCCHelper.ReleationMap)
            {
                var leaf = item.Value as Leaf;
                if (leaf != null)
                {
                    if (leaf == _leaf)
                        data.TargetID = item.Key;
                }
            }
            // Set before dispatching, so a submit that arrives while listeners run or while the
            // panel slides out returns early.
            _closing = true;
            this.ClickSignal.Dispatch(data);
            // Moves the panel's x position to Screen.width plus half its width plus 10 over 0.5 s.
            // For example, with a width of 1920 and sizeDelta.x of 400 the target is 2130, which
            // puts the left edge 10 px past the screen edge if the pivot is centred. The
            // background and panel are hidden once the move ends.
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x*0.5f + 10, 0.5f).OnComplete(() =>
              {
                  BackGround.SetActive(false);
                  this.gameObject.SetActive(false);
              });
        }
        /// <summary>
        /// Writes the snapshot back into the leaf, recalculates it and refreshes the panel, then
        /// slides out as submit does; no signal is dispatched.
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!this.gameObject.activeInHierarchy)
                return;
            _closing = true;

            _leaf.Angle = leafParameter._angle;
            _leaf.LeafOpenWay = leafParameter._leafOpenWay;
            _leaf.BarJoinType = leafParameter._frameJoinType;
            _leaf.ReCal();
            Refresh();
            GetComponent<RectTransform>().DOMoveX(Screen.width + GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                BackGround.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Stores the leaf and snapshots the values that cancel restores. It does not touch the
        /// widgets, so call Refresh afterwards to show them.
        /// </summary>
        public void SetLeaf(Leaf leaf)
        {
            this._leaf = leaf;
            leafParameter._angle = _leaf.Angle;
            leafParameter._leafOpenWay = _leaf.LeafOpenWay;
            leafParameter._frameJoinType = _leaf.BarJoinType;
        }

        /// <summary>
        /// Does nothing until SetLeaf has supplied a leaf. Assigning the slider value may fire
        /// SliderValueChange, and setting toggles may fire their handlers, so one refresh can run
        /// further refreshes.
        /// </summary>
        public void Refresh()
        {
            if (_leaf == null)
            {
                return;
            }
            this._angleText.text = this._leaf.Angle.ToString();
            this._angleValue.value = this._leaf.Angle;
            InitOpenWayPanel();
            InitFrameType();
        }
    }
}
