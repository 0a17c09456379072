/*
 * Binds a confirm button at child 1 and a height input at child 2 once the base component is
 * built. Child 0 is left unbound.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIHeightView : GComponent
	{
		public GButton _btnConfirm;
		public UIInputmm _txtHeight;
		public const string URL = "ui://rsjfxzond6n458";

		public static UIHeightView CreateInstance()
		{
			return (UIHeightView)UIPackage.CreateObject("Design", "HeightView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_btnConfirm = (GButton)GetChildAt(1);
			_txtHeight = (UIInputmm)GetChildAt(2);
		}
	}
}
