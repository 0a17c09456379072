// Stand-in for FairyGUI's UIObjectFactory (the FairyGUI plug-in isn't in the repository).
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    /// <summary>
    /// Makes the objects of package items: the class registered for an item's URL, else the class
    /// its kind calls for.
    /// </summary>
    public class UIObjectFactory
    {
        static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();

        /// <summary>Components of the item at url are made as that class (the last registration wins).</summary>
        public static void SetPackageItemExtension(string url, Type type)
        {
            if (url == null)
                throw new ArgumentNullException("url");
            _extensions[url] = type;
        }

        internal static GObject NewObject(PackageItem item)
        {
            Type type;
            if (_extensions.TryGetValue("ui://" + item.owner.id + item.id, out type))
                return (GObject)Activator.CreateInstance(type);
            if (item.type == "image")
                return new GImage();
            switch (item.extension)
            {
                case "Button":
                    return new GButton();
                case "Label":
                    return new GLabel();
                case "ScrollBar":
                    return new GScrollBar();
                default:
                    return new GComponent();
            }
        }

        /// <summary>A plain object of the type a package element names (GButton, GTextField, ...).</summary>
        internal static GObject NewObject(string typeName)
        {
            switch (typeName)
            {
                case "GButton": return new GButton();
                case "GLabel": return new GLabel();
                case "GComboBox": return new GComboBox();
                case "GSlider": return new GSlider();
                case "GList": return new GList();
                case "GTextField": return new GTextField();
                case "GTextInput": return new GTextInput();
                case "GLoader": return new GLoader();
                case "GGraph": return new GGraph();
                case "GImage": return new GImage();
                case "GGroup": return new GGroup();
                default:
                    throw new ArgumentException("FairyGUI: unknown object type '" + typeName + "'");
            }
        }
    }
}
