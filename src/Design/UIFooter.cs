/*
 * Exposes the component's first controller and first transition but binds no children. Both fields
 * are set only after the base class constructs from XML.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFooter : GComponent
	{
		public Controller _c1;
		public Transition _t0;
		public const string URL = "ui://rsjfxzonlc8xmdm";

		public static UIFooter CreateInstance()
		{
			return (UIFooter)UIPackage.CreateObject("Design", "Footer");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_c1 = GetControllerAt(0);
			_t0 = GetTransitionAt(0);
		}
	}
}
