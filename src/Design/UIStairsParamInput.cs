/*
 * Wraps a labelled input row from the "Design" package, exposing its two controllers, its text
 * input and two text fields as typed fields filled by index after base construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIStairsParamInput : GLabel
	{
		public Controller _qianzhuiCtr;
		public Controller _houzhuiCtr;
		public GTextInput _input;
		public GTextField _qianzhui;
		public GTextField _houzhui;
		public const string URL = "ui://rsjfxzonynylmdm";

		public static UIStairsParamInput CreateInstance()
		{
			return (UIStairsParamInput)UIPackage.CreateObject("Design", "StairsParamInput");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_qianzhuiCtr = GetControllerAt(0);
			_houzhuiCtr = GetControllerAt(1);
			// Children 0 and 1 are skipped; binding starts at index 2.
			_input = (GTextInput)GetChildAt(2);
			_qianzhui = (GTextField)GetChildAt(3);
			_houzhui = (GTextField)GetChildAt(4);
		}
	}
}
