/*
 * Edits which of a Wall's four sides (up, down, left, right) are attached and reports the change
 * as an update command. SetWall only stores the wall; Refresh copies its four flags into paired
 * Yes/No toggles. Submit reads the flags back from the four toggle groups and sends the wall's
 * current flags as PreData and the toggled ones as CurrentData, along with the wall's key from
 * VirtualCCHelper.ReleationMap. It then slides the panel off the right edge and hides it with
 * BackGround.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIWallView : strange.extensions.mediation.impl.View
    {
        public GameObject UpGroup;

        public GameObject DownGroup;

        public GameObject LeftGroup;

        public GameObject RightGroup;

        public GameObject SubmitObject;

        public GameObject CancelObject;

        public GameObject BackGround;

        private Button _submitButton;

        private Button _cancelButtom;
        
        private Wall _wall;

        public Toggle UpYesToggle;
        public Toggle DownYesToggle;
        public Toggle LeftYesToggle;
        public Toggle RightYesToggle;

        public Toggle UpNoToggle;
        public Toggle DownNoToggle;
        public Toggle LeftNoToggle;
        public Toggle RightNoToggle;

        private CommandType type = CommandType.Update_Wall;
        /// <summary>
        /// Blocks repeated submits while the panel slides out. OnEnable clears it for the next
        /// showing.
        /// </summary>
        private bool _closing;
        private void OnEnable()
        {
            _closing = false;
        }

        public strange.extensions.signal.impl.Signal<UIWallParameter> ClickSignal = new strange.extensions.signal.impl.Signal<UIWallParameter>();

        /// <summary>
        /// Adds listeners on each call, so calling it twice doubles the work of every click.
        /// </summary>
        internal void Init()
        {
            _submitButton = SubmitObject.GetComponent<Button>();
            if (_submitButton != null)
                _submitButton.onClick.AddListener(OnSubmitButtonClick);

            _cancelButtom = CancelObject.GetComponent<Button>();
            if (_cancelButtom != null)
                _cancelButtom.onClick.AddListener(OnCancelButtonClick);
        }

        #region public API

        /// <summary>
        /// Requires SetWall to have been called first, since the PreData lines read _wall directly.
        /// </summary>
        private void OnSubmitButtonClick()
        {
            if (_closing)
                return;
            bool upAttach = false;
            bool downAttach = false;
            bool leftAttach = false;
            bool rightAttach = false;
            // A side counts as attached only when its switched-on toggle is named exactly "Yes".
            // If a group has no active toggle, the side stays false. Each group is expected to
            // hold the Yes/No pair that Refresh sets.
            foreach (var toggle in UpGroup.GetComponent<ToggleGroup>().ActiveToggles())
            {
                if (toggle.isOn)
                {
                    upAttach = toggle.name == "Yes" ? true : false;
                }
            }
            foreach (var toggle in DownGroup.GetComponent<ToggleGroup>().ActiveToggles())
            {
                if (toggle.isOn)
                {
                    downAttach = toggle.name == "Yes" ? true : false;
                }
            }
            foreach (var toggle in LeftGroup.GetComponent<ToggleGroup>().ActiveToggles())
            {
                if (toggle.isOn)
                {
                    leftAttach = toggle.name == "Yes" ? true : false;
                }
            }
            foreach (var toggle in RightGroup.GetComponent<ToggleGroup>().ActiveToggles())
            {
                if (toggle.isOn)
                {
                    rightAttach = toggle.name == "Yes" ? true : false;
                }
            }

            UIWallParameter parameter = new UIWallParameter();
            parameter.type = type;
            parameter.Wall = _wall;
            // PreData comes from the wall's live flags, so an unchanged side gives equal Pre and
            // Current values. For example, UpAttach true leaves Yes on, which reads back as
            // upAttach true.
            parameter.PreData._upAttach = _wall.UpAttach;
            parameter.PreData._downAttach = _wall.DownAttach;
            parameter.PreData._leftAttach = _wall.LeftAttach;
            parameter.PreData._rightAttach = _wall.RightAttach;
            parameter.CurrentData._upAttach = upAttach;
            parameter.CurrentData._downAttach = downAttach;
            parameter.CurrentData._leftAttach = leftAttach;
            parameter.CurrentData._rightAttach = rightAttach;
            parameter.TargetID = -1;
            // TargetID stays -1 if no entry holds this wall. If several entries match, the last
            // one enumerated wins.
            foreach (var keyvalue in VirtualCCHelper.ReleationMap)
            {
                var targetWall = keyvalue.Value as Wall;
                if (targetWall != null)
                {
                    if (targetWall == _wall)
                    {
                        parameter.TargetID = keyvalue.Key;
                    }
                }
            }

            _closing = true;
            ClickSignal.Dispatch(parameter);

            var pRectTransform = GetComponent<RectTransform>();
            // The x target is Screen.width plus half the panel width plus 10, so the panel ends
            // fully off-screen to the right.
            pRectTransform.DOMoveX((Screen.width + pRectTransform.sizeDelta.x * 0.5f + 10), 0.5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }

        /// <summary>
        /// Discards edits by re-syncing the toggles from the wall. No command is sent.
        /// </summary>
        private void OnCancelButtonClick()
        {
            _closing = true;
            Refresh();

            var pRectTransform = GetComponent<RectTransform>();
            pRectTransform.DOMoveX((Screen.width + pRectTransform.sizeDelta.x * 0.5f + 10), 0.5f)
                .OnComplete(() =>
                {
                    BackGround.SetActive(false);
                    gameObject.SetActive(false);
                });
        }

        /// <summary>
        /// Does not update the toggles; call Refresh afterwards to show the wall's flags.
        /// </summary>
        public void SetWall(Wall wall)
        {
            _wall = wall;
        }

        public void Refresh()
        {
            if (_wall == null)
                return;

            // Each side's Yes and No toggles get opposite values, so each pair shows one choice,
            // which matches how submit reads them back.
            UpYesToggle.isOn = _wall.UpAttach ? true : false;
            DownYesToggle.isOn = _wall.DownAttach ? true : false;
            LeftYesToggle.isOn = _wall.LeftAttach ? true : false;
            RightYesToggle.isOn = _wall.RightAttach ? true : false;

            UpNoToggle.isOn = _wall.UpAttach ? false : true;
            DownNoToggle.isOn = _wall.DownAttach ? false : true;
            LeftNoToggle.isOn = _wall.LeftAttach ? false : true;
            RightNoToggle.isOn = _wall.RightAttach ? false : true;
        }
        #endregion
    }
}
