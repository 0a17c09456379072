/*
 * Exposes a single list, child 1, of an environment panel. Child 0 is not bound, and the field is
 * null until ConstructFromXML runs.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIEnvironmentView : GComponent
	{
		public GList _list;
		public const string URL = "ui://rsjfxzonggiymbw";

		public static UIEnvironmentView CreateInstance()
		{
			return (UIEnvironmentView)UIPackage.CreateObject("Design", "EnvironmentView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_list = (GList)GetChildAt(1);
		}
	}
}
