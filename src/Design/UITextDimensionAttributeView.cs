/*
 * Binds an attribute panel from the "Design" package. After base construction, ConstructFromXML
 * assigns one controller, a title field, a content input and three buttons by their fixed
 * positions in the child list.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UITextDimensionAttributeView : GComponent
	{
		public Controller _OpCtr;
		public GTextField _attributeTitle;
		public GTextInput _contentInput;
		public GButton _btnEditText;
		public GButton _btnDelete;
		public GButton _btnUpdatePos;
		public const string URL = "ui://rsjfxzonpbnx6i";

		public static UITextDimensionAttributeView CreateInstance()
		{
			return (UITextDimensionAttributeView)UIPackage.CreateObject("Design", "TextDimensionAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_OpCtr = GetControllerAt(0);
			_attributeTitle = (GTextField)GetChildAt(1);
			_contentInput = (GTextInput)GetChildAt(2);
			// Child 3 is left unbound, so the button indices jump from 2 to 4.
			_btnEditText = (GButton)GetChildAt(4);
			_btnDelete = (GButton)GetChildAt(5);
			_btnUpdatePos = (GButton)GetChildAt(6);
		}
	}
}
