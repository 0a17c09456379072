/*
 * Binds a text attribute sub-panel from the "Design" package. It holds a combo box, a
 * UIVTextInput, the UIVTextSize, UIVTextThick and UIVTextRotate slider rows, and a delete button,
 * cast by index after the base call.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIvtextattribute : GComponent
	{
		public GComboBox _fontStyleComb;
		public UIVTextInput _textInput;
		public UIVTextSize _vtextSize;
		public UIVTextThick _vtextThick;
		public UIVTextRotate _vtextRotate;
		public GButton _btnDelete;
		public const string URL = "ui://rsjfxzonkybrme0";

		public static UIvtextattribute CreateInstance()
		{
			return (UIvtextattribute)UIPackage.CreateObject("Design", "vtextattribute");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound; fields start at index 1.
			_fontStyleComb = (GComboBox)GetChildAt(1);
			_textInput = (UIVTextInput)GetChildAt(2);
			_vtextSize = (UIVTextSize)GetChildAt(3);
			_vtextThick = (UIVTextThick)GetChildAt(4);
			_vtextRotate = (UIVTextRotate)GetChildAt(5);
			_btnDelete = (GButton)GetChildAt(6);
		}
	}
}
