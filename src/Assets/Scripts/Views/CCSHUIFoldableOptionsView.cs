/*
 * Dialog that reads a left and a right leaf count and reports them through the OnOptionsChanged
 * event as a two-element array, with index 0 for left and index 1 for right. Init must run before
 * the buttons work, because it resolves the input fields and attaches the click listeners. Cancel
 * hides the shared background panel and the dialog at once, with no slide animation.
 */
using Assets.Scripts.Comm;
using System;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Views {
    public class CCSHUIFoldableOptionsView : strange.extensions.mediation.impl.View {

        public GameObject LeftLeafsCountInputObject;
        public GameObject RightLeafsCountInputObject;
        public GameObject SubmitObject;
        public GameObject CancelObject;
        public GameObject BackGround;

        private InputField _leftLeafsCountInput;
        private InputField _rightLeafsCountInput;

        private Button _submitButton;
        private Button _cancelButtom;

        public event Action<int[]> OnOptionsChanged;

        private void Awake() {
            VirtualSunHouseHelper.FoldableOptionsObject = gameObject;
        }

        internal void Init() {
            // The public BackGround field is overwritten here with the helper's shared background
            // panel, so any value assigned in the Inspector is replaced.
            BackGround = VirtualSunHouseHelper.BackgroundPanel;

            _leftLeafsCountInput = LeftLeafsCountInputObject.GetComponent<InputField>();
            _rightLeafsCountInput = RightLeafsCountInputObject.GetComponent<InputField>();

            _submitButton = SubmitObject.GetComponent<Button>();
            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_submitButton != null) {
                _submitButton.onClick.AddListener(OnSubmitButtonClick);
            }
            if (_cancelButtom != null) {
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
            }

        }

        public void OnSubmitButtonClick() {
            if (!gameObject.activeInHierarchy) {
                return;
            }

            int[] optionsArray = new int[2];
            // Both fields must hold integer text; Int32.Parse rejects anything else, including an
            // empty field.
            optionsArray[0] = Int32.Parse(_leftLeafsCountInput.text);
            optionsArray[1] = Int32.Parse(_rightLeafsCountInput.text);

            OnOptionsChanged(optionsArray);
        }

        public void OnCancelButtonClick(){
            BackGround.SetActive(false);
            gameObject.SetActive(false);
        }

    }
}
