/*
 * Holds the title, the delete button and two nested slider blocks of a panel. They are assigned by
 * child index after the base class builds the children.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDownpipeAttributeView : GComponent
	{
		public GTextField _attributeTitle;
		public GButton _btnDelete;
		public UIdownpipeRotate _downpipeRotate;
		public UIdownpipeOffset _downpipeOffset;
		public const string URL = "ui://rsjfxzong0ocme6";

		public static UIDownpipeAttributeView CreateInstance()
		{
			return (UIDownpipeAttributeView)UIPackage.CreateObject("Design", "DownpipeAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_attributeTitle = (GTextField)GetChildAt(0);
			_btnDelete = (GButton)GetChildAt(1);
			// These casts throw unless the nested children were created as UIdownpipeRotate and
			// UIdownpipeOffset.
			_downpipeRotate = (UIdownpipeRotate)GetChildAt(2);
			_downpipeOffset = (UIdownpipeOffset)GetChildAt(3);
		}
	}
}
