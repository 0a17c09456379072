// Stand-in for FairyGUI's PackageItem (the FairyGUI plug-in isn't in the repository).
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>
    /// One item of a package (a component or an image): its id, its name and the element
    /// describing it.
    /// </summary>
    internal class PackageItem
    {
        internal PackageItem(UIPackage owner, XML xml)
        {
            this.owner = owner;
            this.xml = xml;
            type = xml.name;
            id = xml.GetAttribute("id");
            name = xml.GetAttribute("name");
            extension = xml.GetAttribute("extension");
        }

        internal UIPackage owner { get; private set; }

        /// <summary>"component" or "image".</summary>
        internal string type { get; private set; }

        internal string id { get; private set; }

        internal string name { get; private set; }

        /// <summary>The kind of component (Button, Label, ScrollBar), or null for a plain one.</summary>
        internal string extension { get; private set; }

        internal XML xml { get; private set; }
    }
}
