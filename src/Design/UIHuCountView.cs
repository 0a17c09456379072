/*
 * Binds a count input at child 1 and a create button at child 2 after base construction. Child 0
 * has no field.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIHuCountView : GComponent
	{
		public UIInputmm _txtCount;
		public GButton _btnCreate;
		public const string URL = "ui://rsjfxzony2a762";

		public static UIHuCountView CreateInstance()
		{
			return (UIHuCountView)UIPackage.CreateObject("Design", "HuCountView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_txtCount = (UIInputmm)GetChildAt(1);
			_btnCreate = (GButton)GetChildAt(2);
		}
	}
}
