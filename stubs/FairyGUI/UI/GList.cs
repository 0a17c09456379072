// Stand-in for FairyGUI's GList (the FairyGUI plug-in isn't in the repository).
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>Fills in the list's item at index.</summary>
    public delegate void ListItemRenderer(int index, GObject item);

    /// <summary>
    /// A list of items made from its default item and kept in a pool for reuse. Setting numItems
    /// makes that many items and has itemRenderer fill each in. There is no viewport here, so a
    /// virtual list renders every item, each child being the item of the same index.
    /// </summary>
    public class GList : GComponent
    {
        readonly Queue<GObject> _pool = new Queue<GObject>();
        int _numItems;
        bool _isVirtual;
        EventListener _onClickItem;

        public GList()
        {
            scrollPane = new ScrollPane();
        }

        /// <summary>The "ui://" URL of the component items are made from (a plain button when there is none).</summary>
        internal string defaultItem { get; private set; }

        public ListItemRenderer itemRenderer { get; set; }

        /// <summary>Fired when an item is clicked, with the item as the data.</summary>
        public EventListener onClickItem
        {
            get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); }
        }

        public void SetVirtual()
        {
            _isVirtual = true;
        }

        /// <summary>
        /// Makes the list hold that many items, taking new ones from the pool and returning the
        /// extra ones to it, then renders each.
        /// </summary>
        public int numItems
        {
            get { return _isVirtual ? _numItems : numChildren; }
            set
            {
                if (value < 0)
                    value = 0;
                _numItems = value;
                while (numChildren > value)
                {
                    GObject extra = GetChildAt(numChildren - 1);
                    RemoveChild(extra);
                    _pool.Enqueue(extra);
                }
                while (numChildren < value)
                    AddChild(_pool.Count > 0 ? _pool.Dequeue() : NewItem());
                if (itemRenderer != null)
                {
                    for (int i = 0; i < value; i++)
                        itemRenderer(i, GetChildAt(i));
                }
            }
        }

        /// <summary>Renders every item again.</summary>
        public void RefreshVirtualList()
        {
            numItems = _numItems;
        }

        GObject NewItem()
        {
            if (defaultItem == null)
                return new GButton();
            GObject item = UIPackage.CreateObjectFromURL(defaultItem);
            if (item == null)
                throw new System.InvalidOperationException("GList " + name + ": no item " + defaultItem);
            return item;
        }

        /// <summary>A child added to the list becomes an item: clicking it fires onClickItem.</summary>
        public override GObject AddChildAt(GObject child, int index)
        {
            bool isNew = child.parent != this;
            base.AddChildAt(child, index);
            if (isNew)
                child.onClick.ownCallback += OnClickItem;
            return child;
        }

        internal override GObject RemoveChildAt(int index, bool dispose)
        {
            GObject child = base.RemoveChildAt(index, dispose);
            child.onClick.ownCallback -= OnClickItem;
            return child;
        }

        void OnClickItem(EventContext context)
        {
            onClickItem.Call(context.sender);
        }

        /// <summary>Reads the default item and the footer's component; items listed inline are added as children.</summary>
        internal override void Setup(XML xml, UIPackage pkg)
        {
            base.Setup(xml, pkg);
            defaultItem = xml.GetAttribute("defaultItem", defaultItem);
            string footer = xml.GetAttribute("footer");
            if (footer != null)
                scrollPane.footer = (GComponent)UIPackage.CreateObjectFromURL(footer);
        }

        public override void Dispose()
        {
            if (isDisposed)
                return;
            foreach (GObject item in _pool)
                item.Dispose();
            _pool.Clear();
            if (scrollPane.footer != null)
                scrollPane.footer.Dispose();
            base.Dispose();
        }
    }
}
