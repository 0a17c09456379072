// Stand-in for FairyGUI's GObject (the FairyGUI plug-in isn't in the repository).
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// A UI object: its name, geometry, state flags, parent, user data and events. Its display
    /// object carries the GameObject it shows as.
    /// </summary>
    public class GObject : EventDispatcher
    {
        string _name = string.Empty;
        float _x, _y, _z;
        float _width, _height;
        float _sourceHeight;
        float _scaleX = 1, _scaleY = 1;
        bool _visible = true;
        bool _enabled = true;
        int _sortingOrder;

        readonly List<KeyValuePair<GObject, RelationType>> _dependents = new List<KeyValuePair<GObject, RelationType>>();
        readonly List<GObject> _relationTargets = new List<GObject>();

        EventListener _onClick;
        EventListener _onKeyDown;

        public GObject()
        {
            displayObject = CreateDisplayObject();
            displayObject.gOwner = this;
        }

        /// <summary>The display object this kind of object shows as.</summary>
        protected virtual DisplayObject CreateDisplayObject()
        {
            return new DisplayObject();
        }

        public DisplayObject displayObject { get; private set; }

        public GComponent parent { get; internal set; }

        internal PackageItem packageItem { get; set; }

        public string name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        public string gameObjectName
        {
            get { return displayObject.name; }
            set { displayObject.name = value; }
        }

        internal bool isDisposed { get; private set; }

        public Vector3 position
        {
            get { return new Vector3(_x, _y, _z); }
            set { SetPosition(value.x, value.y, value.z); }
        }

        public void SetPosition(float xv, float yv, float zv)
        {
            _x = xv;
            _y = yv;
            _z = zv;
        }

        public float width
        {
            get { return _width; }
            set { SetSize(value, _height); }
        }

        public float height
        {
            get { return _height; }
            set { SetSize(_width, value); }
        }

        public float sourceHeight
        {
            get { return _sourceHeight; }
        }

        /// <summary>The size after scaling.</summary>
        public float actualWidth
        {
            get { return _width * _scaleX; }
        }

        public float actualHeight
        {
            get { return _height * _scaleY; }
        }

        /// <summary>Resizes it; the objects related to it by size change as much.</summary>
        public void SetSize(float wv, float hv)
        {
            if (wv < 0)
                wv = 0;
            if (hv < 0)
                hv = 0;
            float dw = wv - _width;
            float dh = hv - _height;
            if (dw == 0 && dh == 0)
                return;
            _width = wv;
            _height = hv;
            foreach (KeyValuePair<GObject, RelationType> pair in _dependents.ToArray())
            {
                GObject dependent = pair.Key;
                dependent.SetSize(dependent._width + dw, dependent._height + dh);
            }
        }

        /// <summary>Sets the size it was made with, which is also its current size.</summary>
        internal void SetSourceSize(float wv, float hv)
        {
            _sourceHeight = hv;
            SetSize(wv, hv);
        }

        public void SetScale(float sx, float sy)
        {
            _scaleX = sx;
            _scaleY = sy;
        }

        /// <summary>Covers the whole screen.</summary>
        public void MakeFullScreen()
        {
            SetSize(GRoot.inst.width, GRoot.inst.height);
        }

        /// <summary>From now on its size follows the target's size changes.</summary>
        public void AddRelation(GObject target, RelationType relationType)
        {
            if (target == null || target == this)
                return;
            target._dependents.Add(new KeyValuePair<GObject, RelationType>(this, relationType));
            _relationTargets.Add(target);
        }

        public bool visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>A disabled object is shown grayed and takes no touches.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value < 0 ? 0 : value; }
        }

        /// <summary>The text it shows; plain objects show none.</summary>
        public virtual string text
        {
            get { return null; }
            set { }
        }

        /// <summary>The icon's URL; plain objects have none.</summary>
        public virtual string icon
        {
            get { return null; }
            set { }
        }

        public EventListener onClick
        {
            get { return _onClick ?? (_onClick = new EventListener(this, "onClick")); }
        }

        internal EventListener onKeyDown
        {
            get { return _onKeyDown ?? (_onKeyDown = new EventListener(this, "onKeyDown")); }
        }

        /// <summary>Gives it the keyboard focus.</summary>
        public void RequestFocus()
        {
            Stage.inst.SetFocus(displayObject);
        }

        internal void RemoveFromParent()
        {
            if (parent != null)
                parent.RemoveChild(this);
        }

        /// <summary>
        /// Removes it from its parent and ends its relations; its GameObject is destroyed.
        /// </summary>
        public virtual void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            RemoveFromParent();
            foreach (GObject target in _relationTargets)
                target._dependents.RemoveAll(p => p.Key == this);
            _relationTargets.Clear();
            foreach (KeyValuePair<GObject, RelationType> pair in _dependents)
                pair.Key._relationTargets.Remove(this);
            _dependents.Clear();
            if (Stage.inst.focus == displayObject)
                Stage.inst.SetFocus(null);
            displayObject.Dispose();
        }

        /// <summary>
        /// Reads what the package element says about this object itself (its size); components
        /// build their children from it.
        /// </summary>
        internal virtual void Setup(XML xml, UIPackage pkg)
        {
            if (xml.HasAttribute("width") || xml.HasAttribute("height"))
                SetSourceSize(xml.GetAttributeFloat("width", _width), xml.GetAttributeFloat("height", _height));
        }

        public GButton asButton { get { return this as GButton; } }
        public GLabel asLabel { get { return this as GLabel; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GTextInput asTextInput { get { return this as GTextInput; } }
    }
}
