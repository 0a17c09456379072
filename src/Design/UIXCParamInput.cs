/*
 * Binds a labelled input from the "Design" package with the same controllers and children as
 * UIStairsParamInput: two controllers, a text input at child 2 and text fields at 3 and 4.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIXCParamInput : GLabel
	{
		public Controller _qianzhuiCtr;
		public Controller _houzhuiCtr;
		public GTextInput _input;
		public GTextField _qianzhui;
		public GTextField _houzhui;
		public const string URL = "ui://rsjfxzonedbxmdg";

		public static UIXCParamInput CreateInstance()
		{
			return (UIXCParamInput)UIPackage.CreateObject("Design", "XCParamInput");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers and children are read from independent lists, so the order of these
			// lookups does not matter.
			_qianzhuiCtr = GetControllerAt(0);
			_houzhuiCtr = GetControllerAt(1);
			_input = (GTextInput)GetChildAt(2);
			_qianzhui = (GTextField)GetChildAt(3);
			_houzhui = (GTextField)GetChildAt(4);
		}
	}
}
