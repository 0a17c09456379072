/*
 * Binds a "Design" item with a loader and a close button, cast from child indices 1 and 2 once the
 * base has created the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIWindowsItem : GComponent
	{
		public GLoader _img;
		public GButton _btnClose;
		public const string URL = "ui://rsjfxzonlcyxmc9";

		public static UIWindowsItem CreateInstance()
		{
			return (UIWindowsItem)UIPackage.CreateObject("Design", "WindowsItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_img = (GLoader)GetChildAt(1);
			_btnClose = (GButton)GetChildAt(2);
		}
	}
}
