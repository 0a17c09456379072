/*
 * Binds a panel's title, flip and delete buttons and the _comXC combo box to children 0 to 3, in
 * that order. Binding happens after the base class builds them.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFlumeAttributeView : GComponent
	{
		public GTextField _attributeTitle;
		public GButton _btnFlip;
		public GButton _btnDelete;
		public GComboBox _comXC;
		public const string URL = "ui://rsjfxzonlldm5k";

		public static UIFlumeAttributeView CreateInstance()
		{
			return (UIFlumeAttributeView)UIPackage.CreateObject("Design", "FlumeAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Every index from 0 to 3 is bound, so inserting a child anywhere before index 3 in
			// the layout shifts all four.
			_attributeTitle = (GTextField)GetChildAt(0);
			_btnFlip = (GButton)GetChildAt(1);
			_btnDelete = (GButton)GetChildAt(2);
			_comXC = (GComboBox)GetChildAt(3);
		}
	}
}
