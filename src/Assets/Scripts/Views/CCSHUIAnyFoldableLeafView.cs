/*
 * Side panel for choosing whether a foldable leaf group opens in or out. SetLeaf stores the group
 * and records its direction twice, as a working value and as the original. DoOpenMethodChange
 * writes the choice to the group at once and recalculates it. Submit sends ClickSignal with the
 * original as PreData, the choice as CurrentData and the group's key in the helper's map, while
 * cancel writes the original back. Both close by sliding the panel off to the right, then hiding
 * it and the shared background.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Views
{
    public class CCSHUIAnyFoldableLeafView : strange.extensions.mediation.impl.View
    {
        public GameObject SubmitObject;
        public GameObject CancelObject;
        private GameObject background;

        public Image InBtnImage;
        public Image OutBtnImage;

        private Button _submitButton;
        private Button _cancelButtom;
        /// <summary>
        /// Group being edited, set by SetLeaf. Submit, cancel and DoOpenMethodChange all
        /// dereference it, so SetLeaf must run first.
        /// </summary>
        private AnyFoldableLeafGroup _leaf;
        private LeafOpenMethod _leafOpenMethod; 
        /// <summary>
        /// Direction the group had at SetLeaf time; it is sent as PreData on submit and restored by
        /// cancel.
        /// </summary>
        private LeafOpenMethod _originalOpenMethod;

        internal void Init()
        {
            background =  VirtualSunHouseHelper.BackgroundPanel;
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

            // Parks the panel past the right edge in 0.01 s and deactivates it, so the panel
            // starts hidden.
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.01f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        }

        private SHCommandType type = SHCommandType.Update_AnyFoldableLeaf;
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }
        public Signal<UIAnyFoldableLeafParameter> ClickSignal = new Signal<UIAnyFoldableLeafParameter>();

        /// <summary>
        /// 窗开启方式："In"内开，"Out"外开
        /// </summary>
        public void DoOpenMethodChange(string _directionValue)
        {

            // The comparison ignores case, so "OUT" selects Out. An unrecognised string keeps the
            // previous choice, yet the group is still reassigned and recalculated.
            if (_directionValue.ToLower() == "In".ToLower())
            {
                _leafOpenMethod = LeafOpenMethod.In;
            }
            else if (_directionValue.ToLower() == "Out".ToLower())
            {
                _leafOpenMethod = LeafOpenMethod.Out;
            }

            _leaf.OpenMethod = _leafOpenMethod;
            _leaf.ReCal();
            refreshOptionsStyle();
        }

        Color normalColor = new Color(1, 1, 1, 1);

        Color selectColor = new Color(1, 0.50f, 0.30f);

        /// <summary>
        /// Both images go back to the normal colour first, then the chosen one is tinted. Any
        /// method other than In highlights Out.
        /// </summary>
        public void refreshOptionsStyle()
        {
            InBtnImage.color = normalColor;
            OutBtnImage.color = normalColor;

            if (_leafOpenMethod == LeafOpenMethod.In)
            {
                InBtnImage.color = selectColor;
            }
            else
            {
                OutBtnImage.color = selectColor;
            }
        }

        public void OnSubmitButtonClick()
        {
            // _closing blocks repeat submits during the 0.5 s slide-out and is cleared by
            // OnEnable.
            if (!gameObject.activeInHierarchy || _closing)
                return;

            UIAnyFoldableLeafParameter folderParameter = new UIAnyFoldableLeafParameter();
            folderParameter.cmdType = type;
            folderParameter.GlassLeaf = _leaf;
            // PreData holds the direction the leaf had when the panel was opened.
            folderParameter.CurrentData.leafOpenMethod = _leafOpenMethod;
            folderParameter.PreData.leafOpenMethod = _originalOpenMethod;
            // TargetID stays -1 when the group is not in GALSARENReleationMap. The loop does not
            // break, so if the group sits under several keys, the last one enumerated wins.
            folderParameter.TargetID = -1;
            foreach (KeyValuePair<int, GALSARENBase> pair in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if (pair.Value is AnyFoldableLeafGroup && (AnyFoldableLeafGroup)pair.Value == _leaf)
                {
                    folderParameter.TargetID = pair.Key;
                }
            }

            _closing = true;
            this.ClickSignal.Dispatch(folderParameter);

            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                background.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Restores the leaf's original direction and slides the panel away.
        /// </summary>
        public void OnCancelButtonClick()
        {
            if (!gameObject.activeInHierarchy)
                return;
            // Cancel does not check _closing, but setting it here makes a submit during the
            // slide-out return early.
            _closing = true;
            _leafOpenMethod = _originalOpenMethod;
            _leaf.OpenMethod = _originalOpenMethod;
            _leaf.ReCal();
            this.GetComponent<RectTransform>().DOMoveX(Screen.width + this.GetComponent<RectTransform>().sizeDelta.x * 0.5f + 10, 0.5f).OnComplete(() =>
            {
                background.SetActive(false);
                this.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// The working and original directions both start from the group, so submitting without a
        /// change sends equal PreData and CurrentData.
        /// </summary>
        public void SetLeaf(AnyFoldableLeafGroup leaf)
        {
            _leaf = leaf;
            _leafOpenMethod = _leaf.OpenMethod;
            _originalOpenMethod = _leaf.OpenMethod;

            refreshOptionsStyle();
        }

        /// <summary>
        /// Publishes this panel's GameObject on the helper's static ModiFoldableLeafObject when
        /// Unity wakes the component.
        /// </summary>
        private void Awake()
        {
            VirtualSunHouseHelper.ModiFoldableLeafObject = this.gameObject;
        }
    }
}
