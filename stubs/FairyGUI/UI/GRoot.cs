// Stand-in for FairyGUI's GRoot (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// The top component every view is added to, screen-sized, its GameObject under the Stage's.
    /// </summary>
    public class GRoot : GComponent
    {
        static GRoot _inst;

        public GRoot()
        {
            name = "GRoot";
            gameObjectName = "GRoot";
        }

        public static GRoot inst
        {
            get
            {
                if (_inst == null || _inst.isDisposed || _inst.displayObject.gameObject == null)
                {
                    _inst = new GRoot();
                    Stage.inst.AddChild(_inst.displayObject);
                    _inst.SetSize(Screen.width, Screen.height);
                }
                return _inst;
            }
        }

        /// <summary>The UI object under the pointer, or null.</summary>
        public GObject touchTarget
        {
            get
            {
                DisplayObject target = Stage.inst.touchTarget;
                return target != null ? target.gOwner : null;
            }
        }
    }
}
