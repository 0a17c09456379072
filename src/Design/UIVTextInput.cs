/*
 * Binds a "Design" label with a text input and two text fields at child indices 2 to 4. It uses
 * the same child positions as UIStairsParamInput but binds no controllers.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextInput : GLabel
	{
		public GTextInput _input;
		public GTextField _qianzhui;
		public GTextField _houzhui;
		public const string URL = "ui://rsjfxzonxenamch";

		public static UIVTextInput CreateInstance()
		{
			return (UIVTextInput)UIPackage.CreateObject("Design", "VTextInput");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_input = (GTextInput)GetChildAt(2);
			_qianzhui = (GTextField)GetChildAt(3);
			_houzhui = (GTextField)GetChildAt(4);
		}
	}
}
