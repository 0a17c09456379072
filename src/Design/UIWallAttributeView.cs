/*
 * Binds a wall attribute panel from the "Design" package, casting four buttons and two
 * UIAttributeInput fields from the child list by index after the base call.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIWallAttributeView : GComponent
	{
		public GButton _btnDeleteWall;
		public GButton _btnOutsideWall;
		public GButton _btnInsideWall;
		public GButton _btnChangeWallSize;
		public UIAttributeInput _txtWallHeight;
		public UIAttributeInput _txtWallThick;
		public const string URL = "ui://rsjfxzonq7bi4u";

		public static UIWallAttributeView CreateInstance()
		{
			return (UIWallAttributeView)UIPackage.CreateObject("Design", "WallAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_btnDeleteWall = (GButton)GetChildAt(1);
			_btnOutsideWall = (GButton)GetChildAt(2);
			_btnInsideWall = (GButton)GetChildAt(3);
			// Indices 4 and 5 are skipped; the remaining bound children follow at 6 to 8.
			_btnChangeWallSize = (GButton)GetChildAt(6);
			_txtWallHeight = (UIAttributeInput)GetChildAt(7);
			_txtWallThick = (UIAttributeInput)GetChildAt(8);
		}
	}
}
