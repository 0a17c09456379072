/*
 * A popup component that exposes the list at child 1, bound after base construction. Child 0 is
 * skipped.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIfontColorComb_popup : GComponent
	{
		public GList _list;
		public const string URL = "ui://rsjfxzoneb08mgq";

		public static UIfontColorComb_popup CreateInstance()
		{
			return (UIfontColorComb_popup)UIPackage.CreateObject("Design", "fontColorComb_popup");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The cast throws InvalidCastException if child 1 is not a GList.
			_list = (GList)GetChildAt(1);
		}
	}
}
