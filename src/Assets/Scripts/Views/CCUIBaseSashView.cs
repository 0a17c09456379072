/*
 * Drives the sash-configuration panel. Init loads prefabs, caches UI components from the
 * inspector-assigned objects and wires the slider, buttons and four toggle groups to handlers. The
 * open-method toggles choose between the inward and outward direction panels. The direction
 * toggles set the ScreenLeaf's LeafOpenWay, call ReCal, copy the value onto _baseSash and call
 * Refresh. Both _baseSash and _leaf are shared state, and _baseSash must be assigned before any
 * toggle handler runs, since each handler reads it first.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public partial class CCUIBaseSashView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Strange signal that carries a UIBaseSashParameter payload to whoever subscribes.
        /// </summary>
        public Signal<UIBaseSashParameter> ClickSignal = new Signal<UIBaseSashParameter>();
        private CommandType type = CommandType.Update_Sash;
        /// <summary>
        /// Assigned in the inspector; Init reads the UI components off these objects.
        /// </summary>
        public GameObject SashCountTextObject;
        public GameObject SashCountValueObject;
        public GameObject SashOpenButtonObject;
        public GameObject SashOpenObject;
        public GameObject SashOpenWayObject;
        public GameObject SashOpenGroup;
        public GameObject FrameJoinTypeGroupObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BackGround;
        public GameObject OpenGroupObject;
        public GameObject InOpenObject;
        public GameObject OutOpenObject;
        public GameObject InOpenGroupObject;
        public GameObject OutOpenGroupObject;
        public Button PlayBtn;
        /// <summary>
        /// Cached components, filled by Init from the matching public objects.
        /// </summary>
        private Text _sashCountText;
        private Slider _sashCountValue;
        private Image _sashOpenWay;
        private Button _submitButton;
        private Button _cancelButtom;
        private Button _sashOpenButton;
        /// <summary>
        /// Sash model that the handlers read the path type and element list from, and write the
        /// chosen leaf open way back into.
        /// </summary>
        private BaseSash _baseSash;
        private UIBaseSashParaDetile baseSashParameter;
        /// <summary>
        /// ScreenLeaf whose open way the direction toggles edit. SetLeafUI clears and re-finds it,
        /// and the handlers look it up again when it is null.
        /// </summary>
        private ScreenLeaf _leaf;
        /// <summary>
        /// Prefabs are loaded once in Init through Resources.Load; each field is null if its path
        /// is not found.
        /// </summary>
        private UnityEngine.Object _barPrefab;
        private UnityEngine.Object _GlassSashLeafPrefab;
        private UnityEngine.Object _ScreenSashLeafPrefab;
        private UnityEngine.Object _sashOpenWayPrefab;
        private UnityEngine.Object _screenLeafPrefab;

        /// <summary>
        /// Must run once before the user interacts with the panel; each call adds listeners again,
        /// so a second call would fire every handler twice.
        /// </summary>
        internal void Init()
        {
            _barPrefab = Resources.Load("Prefab/Bar", typeof(GameObject));
            _GlassSashLeafPrefab = Resources.Load("Prefab/GlassSashLeaf", typeof(GameObject));
            _ScreenSashLeafPrefab = Resources.Load("Prefab/ScreenSashLeaf", typeof(GameObject));
            _sashOpenWayPrefab = Resources.Load("Prefab/UI/SashOpenWay", typeof(GameObject));
            _screenLeafPrefab = Resources.Load("Prefab/ScreenLeaf", typeof(GameObject));
            this._sashCountText = SashCountTextObject.GetComponent<Text>();
            this._sashCountValue = SashCountValueObject.GetComponent<Slider>();

            // GetComponent returns null when the component is absent, so the listener is only
            // attached when the component exists.
            if (this._sashCountValue != null)
                this._sashCountValue.onValueChanged.AddListener((value) => { SliderValueChange(value); });

            this._submitButton = SubmitObject.GetComponent<Button>();

            if (this._submitButton != null)
                this._submitButton.onClick.AddListener(() => { this.OnSubmitButtonClick(); });

            PlayBtn.onClick.AddListener(() => DoPlayAnimation());
            this._cancelButtom = CancelObject.GetComponent<Button>();

            if (this._cancelButtom != null)
                this._cancelButtom.onClick.AddListener(() => { this.OnCancelButtonClick(); });

            this._sashOpenButton = SashOpenButtonObject.GetComponent<Button>();

            if (this._sashOpenButton != null)
                this._sashOpenButton.onClick.AddListener(() => this.OnOpenSash());

            this._sashOpenWay = SashOpenObject.GetComponent<Image>();

            var frameTypeToggles = FrameJoinTypeGroupObject.GetComponentsInChildren<Toggle>();
            // Each lambda captures its own item, because C# 5 and later give foreach a fresh
            // variable per iteration, so the handler receives the toggle that actually changed.
            foreach (var item in frameTypeToggles)
            {
                item.onValueChanged.AddListener((isOn) => { this.DoFrameTypeJoin(isOn, item.gameObject); });
            }

            var openGroupToggles = OpenGroupObject.GetComponentsInChildren<Toggle>();
            foreach (var item in openGroupToggles)
            {
                item.onValueChanged.AddListener((isOn) => { this.DoOpenMethodChange(isOn, item.gameObject); });
            }

            var InGroupToggles = InOpenObject.GetComponentsInChildren<Toggle>();
            foreach (var item in InGroupToggles)
            {
                item.onValueChanged.AddListener((isOn) => { this.DoInOpenChange(isOn, item.gameObject); });
            }

            var OutGroupToggles = OutOpenObject.GetComponentsInChildren<Toggle>();
            foreach (var item in OutGroupToggles)
            {
                item.onValueChanged.AddListener((isOn) => { this.DoOutOpenChange(isOn, item.gameObject); });
            }

            // The panel starts with the open-way image object and all leaf controls hidden.
            SashOpenWayObject.SetActive(false);
            SetLeafUIActive(false);
        }

        /// <summary>
        /// Grouped toggles also fire with false for the one being switched off, so only the newly
        /// selected toggle is handled.
        /// </summary>
        private void DoOpenMethodChange(bool value, GameObject obj)
        {
            if (value == false) return;
            // Only these two path types carry a screen leaf. The first element whose leaf TypeName
            // is "ScreenLeaf" is taken when none is cached yet.
            if (_baseSash._pathWayType == "00-11-201" || _baseSash._pathWayType == "01-10-200")
            {
                if (this._leaf == null)
                {
                    this._leaf = _baseSash._sashElementList.Where(x => x._sashLeaf.TypeName == "ScreenLeaf").FirstOrDefault()._sashLeaf as ScreenLeaf;
                }

            }

            // The toggle name picks the panel: "In" shows the inward directions, "Out" shows the
            // outward ones, and any other name hides both.
            if (obj.name == "In")
            {
                InOpenObject.SetActive(true);
                OutOpenObject.SetActive(false);
                // Clearing the previous direction forces a fresh pick. Each toggle turned off here
                // calls DoInOpenChange with false, which returns at once.
                foreach (var item in InOpenGroupObject.GetComponentsInChildren<Toggle>())
                {
                    if (item.isOn == true)
                    {
                        item.isOn = false;
                    }
                }
            }
            else if (obj.name == "Out")
            {
                InOpenObject.SetActive(false);
                OutOpenObject.SetActive(true);
                foreach (var item in OutOpenGroupObject.GetComponentsInChildren<Toggle>())
                {
                    item.isOn = false;
                }
            }
            else
            {
                InOpenObject.SetActive(false);
                OutOpenObject.SetActive(false);
            }
        }

        /// <summary>
        /// Maps the toggle name to an inward LeafOpenWay; for example "DownOpen" gives InwardDown.
        /// Any unlisted name falls back to InwardLeft.
        /// </summary>
        private void DoInOpenChange(bool isOn, GameObject gameObject)
        {
            if (isOn == false) return;
            if (_baseSash._pathWayType == "00-11-201" || _baseSash._pathWayType == "01-10-200")
            {
                if (this._leaf == null)
                {
                    this._leaf = _baseSash._sashElementList.Where(x => x._sashLeaf.TypeName == "ScreenLeaf").FirstOrDefault()._sashLeaf as ScreenLeaf;
                }

            }

            if (gameObject.name == "LeftOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.InwardLeft;
            else if (gameObject.name == "RightOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.InwardRight;
            else if (gameObject.name == "DownOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.InwardDown;
            else if (gameObject.name == "LeftDownOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.InwardLeftDown;
            else if (gameObject.name == "RightDownOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.InwardRightDown;
            else
                this._leaf.LeafOpenWay = LeafOpenWay.InwardLeft;

            // ReCal runs on the leaf after its open way changes, and before the value is copied to
            // _baseSash and Refresh redraws the sash.
            this._leaf.ReCal();
            _baseSash._leafOpenWay = _leaf.LeafOpenWay;
            Refresh();

        }

        /// <summary>
        /// Mirror of DoInOpenChange for outward opening, using Up variants where the inward set
        /// uses Down. Unlisted names fall back to OutwardLeft.
        /// </summary>
        private void DoOutOpenChange(bool isOn, GameObject gameObject)
        {
            if (isOn == false) return;
            if (_baseSash._pathWayType == "00-11-201" || _baseSash._pathWayType == "01-10-200")
            {
                if (this._leaf == null)
                {
                    this._leaf = _baseSash._sashElementList.Where(x => x._sashLeaf.TypeName == "ScreenLeaf").FirstOrDefault()._sashLeaf as ScreenLeaf;
                }

            }

            if (gameObject.name == "LeftOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;
            else if (gameObject.name == "RightOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.OutwardRight;
            else if (gameObject.name == "UpOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.OutwardUp;
            else if (gameObject.name == "LeftUpOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.OutwardLeftUp;
            else if (gameObject.name == "RightUpOpen")
                this._leaf.LeafOpenWay = LeafOpenWay.OutwardRightUp;
            else
                this._leaf.LeafOpenWay = LeafOpenWay.OutwardLeft;

            // Same order as the inward case: ReCal, then copy to _baseSash, then Refresh.
            this._leaf.ReCal();
            _baseSash._leafOpenWay = _leaf.LeafOpenWay;
            Refresh();
        }

        /// <summary>
        /// Set Leaf UI
        /// </summary>
        private void SetLeafUI(string name)
        {
            // Resetting _leaf keeps a leaf from an earlier sash from being reused. The handlers'
            // lookup depends on it being null for sashes without a screen leaf.
            _leaf = null;
            if (name == "00-11-201" || name == "01-10-200")
            {
                SetLeafUIActive(true);
                this._leaf = _baseSash._sashElementList.Where(x => x._sashLeaf.TypeName == "ScreenLeaf").FirstOrDefault()._sashLeaf as ScreenLeaf;
            }
            else
            {
                SetLeafUIActive(false);
            }
        }

        /// <summary>
        /// Set Leaf UI Active
        /// </summary>
        private void SetLeafUIActive(bool bActive)
        {
            // The open-method group and both direction panels are shown or hidden together.
            // DoOpenMethodChange later narrows this down to the selected panel.
            OpenGroupObject.SetActive(bActive);
            InOpenObject.SetActive(bActive);
            OutOpenObject.SetActive(bActive);
        }
    }
}
