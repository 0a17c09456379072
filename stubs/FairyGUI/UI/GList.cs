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
        readonly Dictionary<string, Queue<GObject>> _pool = new Dictionary<string, Queue<GObject>>();
        int _numItems;
        int _selectedIndex = -1;
        EventListener _onClickItem;

        public GList()
        {
            scrollPane = new ScrollPane();
        }

        /// <summary>The "ui://" URL of the component items are made from.</summary>
        internal string defaultItem { get; private set; }

        public ListItemRenderer itemRenderer { get; set; }

        bool isVirtual;

        /// <summary>Fired when an item is clicked, with the item as the data.</summary>
        public EventListener onClickItem
        {
            get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); }
        }

        public void SetVirtual()
        {
            isVirtual = true;
        }

        /// <summary>
        /// Makes the list hold that many items, taking new ones from the pool and returning the
        /// extra ones to it, then renders each.
        /// </summary>
        public int numItems
        {
            get { return isVirtual ? _numItems : numChildren; }
            set
            {
                if (value < 0)
                    value = 0;
                _numItems = value;
                int count = numChildren;
                if (value < count)
                    RemoveChildrenToPool(value, -1);
                else
                {
                    for (int i = count; i < value; i++)
                        AddItemFromPool(null);
                }
                if (_selectedIndex >= value)
                    _selectedIndex = -1;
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

        // 对象池

        /// <summary>An object of that item (the default item when url is null), from the pool if it has one.</summary>
        GObject GetFromPool(string url)
        {
            if (string.IsNullOrEmpty(url))
                url = defaultItem;
            Queue<GObject> queue;
            if (url != null && _pool.TryGetValue(url, out queue) && queue.Count > 0)
                return queue.Dequeue();
            GObject obj = string.IsNullOrEmpty(url) ? new GButton() : UIPackage.CreateObjectFromURL(url);
            if (obj == null)
                throw new System.InvalidOperationException("GList " + name + ": no item " + url);
            return obj;
        }

        void ReturnToPool(GObject obj)
        {
            string url = obj.resourceURL ?? defaultItem ?? string.Empty;
            Queue<GObject> queue;
            if (!_pool.TryGetValue(url, out queue))
                _pool[url] = queue = new Queue<GObject>();
            queue.Enqueue(obj);
        }

        GObject AddItemFromPool(string url)
        {
            return AddChild(GetFromPool(url));
        }

        void RemoveChildToPool(GObject child)
        {
            RemoveChild(child);
            ReturnToPool(child);
        }

        void RemoveChildrenToPool(int beginIndex, int endIndex)
        {
            if (endIndex < 0 || endIndex >= numChildren)
                endIndex = numChildren - 1;
            for (int i = beginIndex; i <= endIndex; ++i)
                RemoveChildToPool(GetChildAt(beginIndex));
        }

        // 选择

        /// <summary>The selected item's index (-1: none). Selecting a button item selects it and unselects the others.</summary>
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value >= 0 && value < numChildren ? value : -1;
                for (int i = 0; i < numChildren; i++)
                {
                    GButton button = GetChildAt(i) as GButton;
                    if (button != null)
                        button.selected = i == _selectedIndex;
                }
            }
        }

        // 子对象

        /// <summary>A child added to the list becomes an item: clicking it selects it and fires onClickItem.</summary>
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
            GObject item = (GObject)context.sender;
            selectedIndex = GetChildIndex(item);
            onClickItem.Call(item);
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
            foreach (Queue<GObject> queue in _pool.Values)
            {
                foreach (GObject obj in queue)
                    obj.Dispose();
            }
            _pool.Clear();
            if (scrollPane.footer != null)
                scrollPane.footer.Dispose();
            base.Dispose();
        }
    }
}
