/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Fields stay null until ConstructFromXML has run. CreateInstance's cast works only once
	/// BindAll has registered URL.
	/// </summary>
	public class UIAttributeInput : GComponent
	{
		public const string URL = "ui://rsjfxzonizztmaz";

		public Controller _qianzhuiCtr;
		public Controller _houzhuiCtr;
		public GLoader _icon;
		public GTextInput _input;
		public GTextField _qianzhui;
		public GTextField _houzhui;

		public static UIAttributeInput CreateInstance()
		{
			return (UIAttributeInput)UIPackage.CreateObject("Design", "AttributeInput");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_qianzhuiCtr = GetControllerAt(0);
			_houzhuiCtr = GetControllerAt(1);
			// Child 0 gets no field. Indexes follow the display list order, so moving a child
			// shifts these casts.
			_icon = (GLoader)GetChildAt(1);
			_input = (GTextInput)GetChildAt(2);
			_qianzhui = (GTextField)GetChildAt(3);
			_houzhui = (GTextField)GetChildAt(4);
		}
	}
}
