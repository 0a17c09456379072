// Stand-in for FairyGUI's Container (the FairyGUI plug-in isn't in the repository).
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// A display object holding others; their transforms are parented to its GameObject in the
    /// same order. The render settings are kept but nothing is rendered.
    /// </summary>
    public class Container : DisplayObject
    {
        readonly List<DisplayObject> _children = new List<DisplayObject>();

        public RenderMode renderMode;
        public Camera renderCamera;
        public bool fairyBatching;

        internal Container()
        {
        }

        internal Container(GameObject gameObject) : base(gameObject)
        {
        }

        internal DisplayObject AddChild(DisplayObject child)
        {
            return AddChildAt(child, _children.Count);
        }

        internal DisplayObject AddChildAt(DisplayObject child, int index)
        {
            if (child.parent != null)
                child.parent.RemoveChild(child);
            if (index < 0 || index > _children.Count)
                index = _children.Count;
            _children.Insert(index, child);
            child.parent = this;
            if (child.gameObject != null && gameObject != null)
            {
                Transform t = child.gameObject.transform;
                t.SetParent(gameObject.transform, false);
                if (index < _children.Count - 1)
                    t.SetSiblingIndex(index);
                else
                    t.SetAsLastSibling();
            }
            return child;
        }

        internal DisplayObject RemoveChild(DisplayObject child)
        {
            if (_children.Remove(child))
            {
                child.parent = null;
                if (child.gameObject != null && !child.isDisposed)
                    child.gameObject.transform.SetParent(null, false);
            }
            return child;
        }

    }
}
