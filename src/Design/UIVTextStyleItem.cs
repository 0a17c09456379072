/*
 * Extends GButton for a "Design" list item, binding a loader and a text field at child indices 1
 * and 2 once the base button is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextStyleItem : GButton
	{
		public GLoader _img;
		public GTextField _txt;
		public const string URL = "ui://rsjfxzonmckkmcf";

		public static UIVTextStyleItem CreateInstance()
		{
			return (UIVTextStyleItem)UIPackage.CreateObject("Design", "VTextStyleItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_img = (GLoader)GetChildAt(1);
			_txt = (GTextField)GetChildAt(2);
		}
	}
}
