/*
 * Extends GButton for a "Design" template item and binds a loader and a text field at child
 * indices 1 and 2 after the base button is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIXCTmpItem : GButton
	{
		public GLoader _img;
		public GTextField _txt;
		public const string URL = "ui://rsjfxzonedbxmde";

		public static UIXCTmpItem CreateInstance()
		{
			return (UIXCTmpItem)UIPackage.CreateObject("Design", "XCTmpItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_img = (GLoader)GetChildAt(1);
			_txt = (GTextField)GetChildAt(2);
		}
	}
}
