/*
 * A label that exposes two controllers, an input and two text fields. The controllers come from
 * indices 0 and 1 and the children from indices 2 to 4, all read after the base GLabel builds
 * itself.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIenvironmentAttributeInput : GLabel
	{
		public Controller _qianzhuiCtr;
		public Controller _houzhuiCtr;
		public GTextInput _input;
		public GTextField _qianzhui;
		public GTextField _houzhui;
		public const string URL = "ui://rsjfxzonv5ecmdg";

		public static UIenvironmentAttributeInput CreateInstance()
		{
			return (UIenvironmentAttributeInput)UIPackage.CreateObject("Design", "environmentAttributeInput");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller and child indices are counted separately, so children 0 and 1 are simply
			// left unbound here.
			_qianzhuiCtr = GetControllerAt(0);
			_houzhuiCtr = GetControllerAt(1);
			_input = (GTextInput)GetChildAt(2);
			_qianzhui = (GTextField)GetChildAt(3);
			_houzhui = (GTextField)GetChildAt(4);
		}
	}
}
