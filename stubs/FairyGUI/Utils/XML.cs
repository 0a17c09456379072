// Stand-in for FairyGUI's FairyGUI.Utils.XML (the FairyGUI plug-in isn't in the repository).
using System.Collections.Generic;
using System.Xml.Linq;

namespace FairyGUI.Utils
{
    /// <summary>
    /// One element of a package description: the element a component was built from is what its
    /// ConstructFromXML gets.
    /// </summary>
    public class XML
    {
        readonly XElement _element;

        internal XML(string text)
        {
            _element = XElement.Parse(text);
        }

        internal XML(XElement element)
        {
            _element = element;
        }

        internal string name
        {
            get { return _element.Name.LocalName; }
        }

        internal bool HasAttribute(string attrName)
        {
            return _element.Attribute(attrName) != null;
        }

        internal string GetAttribute(string attrName)
        {
            return GetAttribute(attrName, null);
        }

        internal string GetAttribute(string attrName, string defValue)
        {
            XAttribute attr = _element.Attribute(attrName);
            return attr != null ? attr.Value : defValue;
        }

        internal float GetAttributeFloat(string attrName, float defValue = 0)
        {
            float value;
            string text = GetAttribute(attrName);
            return text != null && float.TryParse(text, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defValue;
        }

        /// <summary>The child elements, in document order.</summary>
        internal List<XML> Elements()
        {
            List<XML> list = new List<XML>();
            foreach (XElement child in _element.Elements())
                list.Add(new XML(child));
            return list;
        }
    }
}
