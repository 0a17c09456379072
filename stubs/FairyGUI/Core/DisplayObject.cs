// Stand-in for FairyGUI's DisplayObject (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// The scene side of a UI object: a GameObject whose transform sits under its container's, so
    /// the UI tree shows in the hierarchy under the Stage object. Nothing is drawn.
    /// </summary>
    public class DisplayObject : EventDispatcher
    {
        readonly GameObject _gameObject;
        readonly bool _ownsGameObject;

        internal DisplayObject()
        {
            _gameObject = new GameObject(GetType().Name);
            // A UI object outlives scene loads, as the Stage it is shown on does.
            Object.DontDestroyOnLoad(_gameObject);
            _ownsGameObject = true;
        }

        /// <summary>Wraps a GameObject someone else owns (a UIPanel's); disposing leaves it alive.</summary>
        internal DisplayObject(GameObject gameObject)
        {
            _gameObject = gameObject;
            _ownsGameObject = false;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        /// <summary>The UI object this display object shows, if any.</summary>
        internal GObject gOwner { get; set; }

        internal Container parent { get; set; }

        internal string name
        {
            get { return _gameObject != null ? _gameObject.name : null; }
            set
            {
                if (_gameObject != null)
                    _gameObject.name = value;
            }
        }

        internal bool isDisposed { get; private set; }

        internal void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            if (parent != null)
                parent.RemoveChild(this);
            if (Stage.inst.touchTarget == this)
                Stage.inst.touchTarget = null;
            if (_ownsGameObject && _gameObject != null)
                Object.Destroy(_gameObject);
        }
    }
}
