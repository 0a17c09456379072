/*
 * Keyboard shortcut view with no UI panel of its own that polls the keyboard every frame and
 * drives the shared UndoRedoManager singleton. Pressing Z undoes and R redoes, each only while the
 * manager reports operations of that kind, and each successful step is followed by a
 * ShortcutsEvent so other parts of the app can react.
 */
using System;
using FairyGUI;
using UnityEngine;
using strange.extensions.pool.api;
using UndoMethods;
using UnityEngine.UI;

namespace Assets.Scripts.App.Module.Shortcuts
{
    class ShortcutsView : BaseView
    {
        protected override GComponent GetUIInstance()
        {
            return null;
        }

        /// <summary>
        /// Returning false keeps this view out of the base class's close-all handling, so shortcuts
        /// keep working.
        /// </summary>
        public override bool CloseWhenCloseAll()
        {
            return false;
        }

       /// <summary>
       /// Both checks run in the same frame, so pressing Z and R together performs an undo followed
       /// by a redo.
       /// </summary>
       void Update()
        {
            if (Input.GetKeyDown(KeyCode.Z) && UndoRedoManager.Instance().HasUndoOperations)
            {
                Debug.Log("undo............");
                UndoRedoManager.Instance().Undo();
                App.Core.App.Dispatch(new ShortcutsEvent(ShortcutsEvent.Type.Undo));
            }
            if (Input.GetKeyDown(KeyCode.R) && UndoRedoManager.Instance().HasRedoOperations)
            {
                Debug.Log("redo...........");
                UndoRedoManager.Instance().Redo();
                App.Core.App.Dispatch(new ShortcutsEvent(ShortcutsEvent.Type.Redo));
            }

        }
    }
}
