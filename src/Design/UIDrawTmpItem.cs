/*
 * A button item whose only bound child is the name text at index 0, set after the base button is
 * constructed.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDrawTmpItem : GButton
	{
		public GTextField _txtName;
		public const string URL = "ui://rsjfxzonqjc23r";

		public static UIDrawTmpItem CreateInstance()
		{
			return (UIDrawTmpItem)UIPackage.CreateObject("Design", "DrawTmpItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_txtName = (GTextField)GetChildAt(0);
		}
	}
}
