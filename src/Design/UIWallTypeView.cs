/*
 * Binds a "Design" panel with three buttons taken from child indices 1 to 3 after base
 * construction; child 0 is left unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIWallTypeView : GComponent
	{
		public GButton _btnZhuanqiang;
		public GButton _btnDls;
		public GButton _btnQiqiang;
		public const string URL = "ui://rsjfxzoni7dt64";

		public static UIWallTypeView CreateInstance()
		{
			return (UIWallTypeView)UIPackage.CreateObject("Design", "WallTypeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_btnZhuanqiang = (GButton)GetChildAt(1);
			_btnDls = (GButton)GetChildAt(2);
			_btnQiqiang = (GButton)GetChildAt(3);
		}
	}
}
