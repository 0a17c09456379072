/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Binds a title text at child 0 and two buttons at children 1 and 2. UIAttributeView casts its
	/// child 4 to this class, so it must be registered before that view is created.
	/// </summary>
	public class UICustomFlowPathAttribute : GComponent
	{
		public const string URL = "ui://rsjfxzonjcak67";

		public GTextField _attributeTitle;
		public GButton _btnDel;
		public GButton _btnFlip;

		public static UICustomFlowPathAttribute CreateInstance()
		{
			return (UICustomFlowPathAttribute)UIPackage.CreateObject("Design", "CustomFlowPathAttribute");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_attributeTitle = (GTextField)GetChildAt(0);
			_btnDel = (GButton)GetChildAt(1);
			_btnFlip = (GButton)GetChildAt(2);
		}
	}
}
