// Stand-in for FairyGUI's UIPackage (the FairyGUI plug-in isn't in the repository).
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// A UI package: the components (and images) one package description lists, each by id and
    /// name. AddPackage reads the description from the resources ("UI/Login" reads UI/Login_fui).
    /// </summary>
    public class UIPackage
    {
        static readonly List<UIPackage> _packages = new List<UIPackage>();

        readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();

        UIPackage(string assetPath, XML xml)
        {
            this.assetPath = assetPath;
            id = xml.GetAttribute("id");
            name = xml.GetAttribute("name");
            foreach (XML node in xml.Elements())
            {
                PackageItem item = new PackageItem(this, node);
                _itemsById[item.id] = item;
                _itemsByName[item.name] = item;
            }
        }

        internal string id { get; private set; }

        internal string name { get; private set; }

        internal string assetPath { get; private set; }

        /// <summary>
        /// Adds the package at that resource path, once: adding it again returns the one already
        /// added. Throws when there is no such package.
        /// </summary>
        public static UIPackage AddPackage(string assetPath)
        {
            UIPackage pkg = _packages.Find(p => p.assetPath == assetPath);
            if (pkg != null)
                return pkg;
            TextAsset asset = Resources.Load<TextAsset>(assetPath + "_fui");
            if (asset == null)
                throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "'");
            pkg = new UIPackage(assetPath, new XML(asset.text));
            _packages.RemoveAll(p => p.id == pkg.id);
            _packages.Add(pkg);
            return pkg;
        }

        /// <summary>
        /// Removes the package of that id, name or resource path (an error is logged when there is
        /// none); objects made from it stay.
        /// </summary>
        public static void RemovePackage(string packageIdOrName)
        {
            int removed = _packages.RemoveAll(p => p.id == packageIdOrName || p.name == packageIdOrName
                || p.assetPath == packageIdOrName);
            if (removed == 0)
                Debug.LogError("FairyGUI: invalid package name or id: " + packageIdOrName);
        }

        internal static UIPackage GetByName(string name)
        {
            return _packages.Find(p => p.name == name);
        }

        /// <summary>
        /// Makes the component of that name from the package of that name; null (with an error
        /// logged) when the package isn't added or has no such component.
        /// </summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            if (pkg == null)
            {
                Debug.LogError("FairyGUI: package not found - " + pkgName);
                return null;
            }
            return pkg.CreateObject(resName);
        }

        /// <summary>
        /// The "ui://packageIdItemId" address of the item of that name in the package of that name
        /// (what a loader or an icon shows), or null when there is no such item.
        /// </summary>
        public static string GetItemURL(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            PackageItem item = pkg != null ? pkg.GetItemByName(resName) : null;
            return item != null ? "ui://" + pkg.id + item.id : null;
        }

        /// <summary>Makes the component at a "ui://packageIdItemId" address, or null.</summary>
        internal static GObject CreateObjectFromURL(string url)
        {
            PackageItem item = GetItemByURL(url);
            if (item == null)
            {
                Debug.LogError("FairyGUI: resource not found - " + url);
                return null;
            }
            return item.owner.CreateObject(item);
        }

        static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith("ui://"))
                return null;
            string rest = url.Substring(5);
            foreach (UIPackage pkg in _packages)
            {
                PackageItem item;
                if (pkg.id != null && rest.StartsWith(pkg.id)
                    && pkg._itemsById.TryGetValue(rest.Substring(pkg.id.Length), out item))
                    return item;
            }
            return null;
        }

        PackageItem GetItem(string itemId)
        {
            PackageItem item;
            return _itemsById.TryGetValue(itemId, out item) ? item : null;
        }

        PackageItem GetItemByName(string itemName)
        {
            PackageItem item;
            return _itemsByName.TryGetValue(itemName, out item) ? item : null;
        }

        GObject CreateObject(string resName)
        {
            PackageItem item = GetItemByName(resName);
            if (item == null)
            {
                Debug.LogError("FairyGUI: resource not found - " + resName + " in " + name);
                return null;
            }
            return CreateObject(item);
        }

        /// <summary>
        /// Makes the item's object, builds what its element lists, then lets the object read the
        /// element (ConstructFromXML), as the generated classes expect.
        /// </summary>
        internal GObject CreateObject(PackageItem item)
        {
            GObject obj = UIObjectFactory.NewObject(item);
            obj.packageItem = item;
            obj.name = item.name;
            obj.Setup(item.xml, this);
            GComponent com = obj as GComponent;
            if (com != null)
                com.ConstructFromXML(item.xml);
            return obj;
        }

        /// <summary>
        /// Makes a child from its element: a "Component" element refers to a component by item id
        /// (src, in this package); any other element names a plain
        /// object's type and may list that object's own children.
        /// </summary>
        internal static GObject CreateChild(UIPackage pkg, XML node)
        {
            GObject obj;
            if (node.name == "Component")
            {
                PackageItem item = pkg.GetItem(node.GetAttribute("src"));
                if (item == null)
                    throw new Exception("FairyGUI: no item " + node.GetAttribute("src") + " in " + pkg.name);
                obj = pkg.CreateObject(item);
            }
            else
            {
                obj = UIObjectFactory.NewObject(node.name);
                obj.Setup(node, pkg);
                GComponent com = obj as GComponent;
                if (com != null)
                    com.ConstructFromXML(node);
            }
            obj.name = node.GetAttribute("name", string.Empty);
            return obj;
        }
    }
}
