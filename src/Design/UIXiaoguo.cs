/*
 * Binds a button bar from the "Design" package: one controller and nine buttons taken from
 * children 0 to 8 in order, after base construction. Adding or reordering children in the
 * component shifts these indices and breaks the casts.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIXiaoguo : GComponent
	{
		public Controller _DesignCtr;
		public GButton _btnSeka;
		public GButton _btnDonghua;
		public GButton _btnFurniture;
		public GButton _btnVText;
		public GButton _btnScene;
		public GButton _btnSky;
		public GButton _btnCustomTexture;
		public GButton _btnSunLight;
		public GButton _btnGyo;
		public const string URL = "ui://rsjfxzonxxh0mgw";

		public static UIXiaoguo CreateInstance()
		{
			return (UIXiaoguo)UIPackage.CreateObject("Design", "Xiaoguo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 and child 0 are looked up in separate lists.
			_DesignCtr = GetControllerAt(0);
			_btnSeka = (GButton)GetChildAt(0);
			_btnDonghua = (GButton)GetChildAt(1);
			_btnFurniture = (GButton)GetChildAt(2);
			_btnVText = (GButton)GetChildAt(3);
			_btnScene = (GButton)GetChildAt(4);
			_btnSky = (GButton)GetChildAt(5);
			_btnCustomTexture = (GButton)GetChildAt(6);
			_btnSunLight = (GButton)GetChildAt(7);
			_btnGyo = (GButton)GetChildAt(8);
		}
	}
}
