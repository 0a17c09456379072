// Stand-in for FairyGUI's Stage (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// The root of every UI object, owning the GameObject named "Stage" that the views are added
    /// to as components. If the start made that object, the stage takes it; otherwise it makes it.
    /// It keeps the object under the pointer (touchTarget) and the focused object.
    /// </summary>
    public class Stage : Container
    {
        static Stage _inst;

        DisplayObject _focused;

        Stage(GameObject gameObject) : base(gameObject)
        {
        }

        public static Stage inst
        {
            get
            {
                if (_inst == null || _inst.gameObject == null)
                {
                    GameObject go = GameObject.Find("Stage");
                    if (go == null)
                    {
                        go = new GameObject("Stage");
                        Object.DontDestroyOnLoad(go);
                    }
                    _inst = new Stage(go);
                }
                return _inst;
            }
        }

        /// <summary>Whether the pointer is over a UI object (so 3D input should leave it alone).</summary>
        public static bool isTouchOnUI
        {
            get { return _inst != null && _inst.touchTarget != null; }
        }

        /// <summary>The UI object under the pointer, or null when the pointer is over the scene.</summary>
        public DisplayObject touchTarget { get; internal set; }

        internal DisplayObject focus
        {
            get { return _focused; }
        }

        /// <summary>Moves the focus; the text input losing it gets onFocusOut, the one taking it onFocusIn.</summary>
        internal void SetFocus(DisplayObject newFocus)
        {
            if (_focused == newFocus)
                return;
            DisplayObject old = _focused;
            _focused = newFocus;
            GTextInput oldInput = old != null ? old.gOwner as GTextInput : null;
            if (oldInput != null)
                oldInput.onFocusOut.Call();
            GTextInput newInput = newFocus != null ? newFocus.gOwner as GTextInput : null;
            if (newInput != null)
                newInput.onFocusIn.Call();
        }
    }
}
