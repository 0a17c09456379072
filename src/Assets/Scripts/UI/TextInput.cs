/*
 * Wraps a FairyGUI text input, the "title" child of a UIPanel, exposing its text, editable flag
 * and submit/focus callbacks. Awake scales and centres the panel, hooks the input's events and
 * leaves it read-only. Focusable enables editing and saves the current text, so OnFocusOut can
 * restore it if the field is left blank. Submitting runs OnSubmit and then moves focus away.
 */
using System;
using Assets.Scripts.App.Core;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class TextInput : MonoBehaviour
    {
        public UnityEngine.Object Data;
        public UIPanel Panel;
        private string TmpString;
        private static EventCallback1 _cachedCallback;

        /// <summary>
        /// Awake installs this when OnSubmit is still null, so the submit handler never calls a
        /// null delegate.
        /// </summary>
        private readonly EventCallback1 DefaultCallback = context =>
        {
            Debug.Log("DefaultCallback");
        };

        private int _taskId = -1;

        public TextInput()
        {
        }

        public GTextInput GetTextInput()
        {
            return Panel.ui.GetChild("title").asTextInput;
        }

        public string Text
        {
            get { return GetTextInput().text; }
            set
            {
                // Skips the write when the text is unchanged; a null value compares unequal and is
                // still assigned.
                if (!GetTextInput().text.Equals(value))
                {
                    GetTextInput().text = value;
                }
            }
        }

        void Awake()
        {
            if (null == OnSubmit)
            {
                OnSubmit = DefaultCallback;
            }

            // OnSubmit is read when the event fires, so assigning it after Awake still takes
            // effect.
            EventCallback1 cb1 = (evt =>
            {
                OnSubmit(evt);
                FocusOut();
            });

            // 改为 0.005 缩放比
            const float scaleratio = 0.005f;

            Panel.ui.SetScale(scaleratio, scaleratio);
            // Subtracts half the actual size so the panel's centre sits at the origin; an actual
            // width of 2 gives x = -1.
            Panel.ui.position = new Vector3(-(Panel.ui.actualWidth/2), -(Panel.ui.actualHeight/2));

            GetTextInput().onSubmit.Add(cb1);
            GetTextInput().onFocusOut.Add(OnFocusOut);
            GetTextInput().onFocusIn.Add(OnFocusIn);
            // Stays read-only until Focusable enables editing.
            IsEditable = false;
        }

        public void FocusOut(bool showbg = false)
        {
            // Requests focus on the separate "txtfocus" field to draw focus away from the input.
            Panel.ui.GetChild("txtfocus").asTextField.RequestFocus();
        }

        private void OnFocusIn(EventContext context)
        {
            Debug.Log("onfocusin " + IsEditable);
            if (IsEditable)
            {
                SelectAll(true);
            }
            if (onFocusIn != null)
            {
                onFocusIn(context);
            }
        }

        private void OnFocusOut(EventContext context)
        {
            // Restores the text saved by Focusable when the field is left empty or
            // whitespace-only.
            if (Text.Trim().Length == 0)
            {
                Text = TmpString;
            }
            if (onFocusOut != null)
            {
                onFocusOut(context);
            }
            ShowBg(false);
        }

        public static TextInput Create()
        {
            var obj = UnityEngine.Resources.Load("Prefab/EditText") as GameObject;
            var ins = Instantiate(obj) as GameObject;
            return ins.GetComponentInChildren<TextInput>();
        }

        public void SetLayer(int layer)
        {
            ShowBg();
            var trans = GetComponentsInChildren<Transform>();
            foreach (var child in trans)
            {
                child.gameObject.layer = layer;
            }
            ShowBg(false);
        }

        public bool IsEditable
        {
            get { return GetTextInput().editable; }
            set { GetTextInput().editable = value; }
        }

        public EventCallback1 OnSubmit { get; set; }

        public EventCallback1 onFocusOut { get; set; }

        public EventCallback1 onFocusIn { get; set; }

        public void Focusable(bool selectAll = true)
        {
            IsEditable = true;
            GetTextInput().RequestFocus();
            if (selectAll)
            {
                GetTextInput().SetSelection(0, Text.Length);
            }
            Debug.Log("select at 0 - " + Text.Length);
            // Saved so OnFocusOut can put it back if the user clears the field.
            TmpString = Text;
            ShowBg(selectAll);
        }

        public void SelectAll(bool showBg = false)
        {
            // Only the latest task id is kept, so OnDestroy can cancel only the most recent
            // pending selection.
            _taskId = App.Core.App.Schedule.ScheduleOnce(20, () =>
            {
                GetTextInput().SetSelection(0, Text.Length);
                ShowBg(showBg);
            });
        }

        public void ShowBg(bool visible = true)
        {
            Panel.ui.GetChild("n2").visible = visible;
        }

        private void OnDestroy()
        {
            // -1 means SelectAll never scheduled a task.
            if (_taskId == -1)
            {
                return;
            }
            App.Core.App.Schedule.Remove(_taskId);
        }
    }

}
