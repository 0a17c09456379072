// Stand-in for FairyGUI's GComponent (the FairyGUI plug-in isn't in the repository).
using System;
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>
    /// A UI object holding children (by index and by name), controllers and transitions, as its
    /// package element lists them.
    /// </summary>
    public class GComponent : GObject
    {
        readonly List<GObject> _children = new List<GObject>();
        readonly List<Controller> _controllers = new List<Controller>();
        readonly List<Transition> _transitions = new List<Transition>();

        public GComponent()
        {
        }

        protected override DisplayObject CreateDisplayObject()
        {
            return new Container();
        }

        public Container container
        {
            get { return (Container)displayObject; }
        }

        /// <summary>The scrolling of the component; only lists have one here.</summary>
        public ScrollPane scrollPane { get; internal set; }

        public int numChildren
        {
            get { return _children.Count; }
        }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, _children.Count);
        }

        /// <summary>Adds it at that index, taking it from its old parent first.</summary>
        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (child == null)
                throw new ArgumentNullException("child");
            if (index < 0 || index > _children.Count)
                throw new ArgumentOutOfRangeException("index", "Invalid child index: " + index + ">" + _children.Count);
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            if (child.parent != null)
                child.parent.RemoveChild(child);
            // In this stub the child is inserted exactly at the given index whatever its
            // sortingOrder. FairyGUI instead places a child with a nonzero sortingOrder by that
            // order, and keeps other children ahead of the sorted ones.
            _children.Insert(index, child);
            child.parent = this;
            container.AddChildAt(child.displayObject, index);
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            int i = _children.IndexOf(child);
            if (i != -1)
                RemoveChildAt(i, false);
            return child;
        }

        internal virtual GObject RemoveChildAt(int index, bool dispose)
        {
            if (index < 0 || index >= _children.Count)
                throw new ArgumentOutOfRangeException("index", "Invalid child index: " + index + ">" + _children.Count);
            GObject child = _children[index];
            _children.RemoveAt(index);
            child.parent = null;
            container.RemoveChild(child.displayObject);
            if (dispose)
                child.Dispose();
            return child;
        }

        public GObject GetChildAt(int index)
        {
            if (index < 0 || index >= _children.Count)
                throw new ArgumentOutOfRangeException("index", "Invalid child index: " + index + ">" + _children.Count);
            return _children[index];
        }

        /// <summary>The first child of that name, or null.</summary>
        public GObject GetChild(string name)
        {
            foreach (GObject child in _children)
            {
                if (child.name == name)
                    return child;
            }
            return null;
        }

        public int GetChildIndex(GObject child)
        {
            return _children.IndexOf(child);
        }

        void SetChildIndex(GObject child, int index)
        {
            int old = _children.IndexOf(child);
            if (old == -1)
                throw new ArgumentException("Not a child of this container");
            if (index < 0)
                index = 0;
            else if (index >= _children.Count)
                index = _children.Count - 1;
            if (old == index)
                return;
            _children.RemoveAt(old);
            _children.Insert(index, child);
            container.AddChildAt(child.displayObject, index);
        }

        public Controller GetControllerAt(int index)
        {
            return _controllers[index];
        }

        /// <summary>The controller of that name, or null.</summary>
        public Controller GetController(string name)
        {
            foreach (Controller c in _controllers)
            {
                if (c.name == name)
                    return c;
            }
            return null;
        }

        public Transition GetTransitionAt(int index)
        {
            return _transitions[index];
        }

        /// <summary>
        /// Called once the children, controllers and transitions are in place, with the package
        /// element they came from. Generated classes override it to take their children by index.
        /// </summary>
        public virtual void ConstructFromXML(XML xml)
        {
        }

        /// <summary>Builds the controllers, transitions and children the element lists.</summary>
        internal override void Setup(XML xml, UIPackage pkg)
        {
            base.Setup(xml, pkg);
            foreach (XML node in xml.Elements())
            {
                switch (node.name)
                {
                    case "controller":
                        string pages = node.GetAttribute("pages", string.Empty);
                        Controller c = new Controller(node.GetAttribute("name", string.Empty),
                            pages.Length == 0 ? new string[0] : pages.Split(','));
                        _controllers.Add(c);
                        break;
                    case "transition":
                        _transitions.Add(new Transition(node.GetAttribute("name", string.Empty)));
                        break;
                    default:
                        AddChild(UIPackage.CreateChild(pkg, node));
                        break;
                }
            }
        }

        /// <summary>Disposes the children with it.</summary>
        public override void Dispose()
        {
            if (isDisposed)
                return;
            for (int i = _children.Count - 1; i >= 0; --i)
                _children[i].Dispose();
            base.Dispose();
        }
    }
}
