/*
 * Binds a "Design" label with one controller, a title field at child 2 and a text input at child
 * 4; children 0, 1 and 3 are not bound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIYaoxianInputmm : GLabel
	{
		public Controller _nameCtr;
		public GTextField _Title;
		public GTextInput _input;
		public const string URL = "ui://rsjfxzonizztmat";

		public static UIYaoxianInputmm CreateInstance()
		{
			return (UIYaoxianInputmm)UIPackage.CreateObject("Design", "YaoxianInputmm");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_nameCtr = GetControllerAt(0);
			_Title = (GTextField)GetChildAt(2);
			_input = (GTextInput)GetChildAt(4);
		}
	}
}
