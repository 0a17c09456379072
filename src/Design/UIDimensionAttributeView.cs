/*
 * Gives typed access to a panel's title, length and offset inputs, and its direction, flip, turn
 * and delete buttons. It also binds a font-size slider, an offset-rotation slider and a font-color
 * combo box. Everything is assigned after the base call creates the children, so fields read
 * earlier are null.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDimensionAttributeView : GComponent
	{
		public GTextField _attributeTitle;
		public UIAttributeInput _lengthTextInput;
		public GButton _btnResetLengthTextDirec;
		public UIAttributeInput _offsetDistanceInput;
		public GButton _btnChangeOffsetDirec;
		public GButton _btnFlip;
		public GButton _btnTurnRound;
		public GButton _btnDelete;
		public UIDimensionFontSize _fontSizeSlider;
		public UIDimensionOffsetRotation _offsetRotation;
		public GComboBox _fontColorComb;
		public const string URL = "ui://rsjfxzonm5ex64";

		public static UIDimensionAttributeView CreateInstance()
		{
			return (UIDimensionAttributeView)UIPackage.CreateObject("Design", "DimensionAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 8 and 11 are not bound; every other index from 0 to 12 is.
			_attributeTitle = (GTextField)GetChildAt(0);
			_lengthTextInput = (UIAttributeInput)GetChildAt(1);
			_btnResetLengthTextDirec = (GButton)GetChildAt(2);
			_offsetDistanceInput = (UIAttributeInput)GetChildAt(3);
			_btnChangeOffsetDirec = (GButton)GetChildAt(4);
			_btnFlip = (GButton)GetChildAt(5);
			_btnTurnRound = (GButton)GetChildAt(6);
			_btnDelete = (GButton)GetChildAt(7);
			// These casts throw InvalidCastException unless the nested children are instances of
			// UIDimensionFontSize and UIDimensionOffsetRotation.
			_fontSizeSlider = (UIDimensionFontSize)GetChildAt(9);
			_offsetRotation = (UIDimensionOffsetRotation)GetChildAt(10);
			_fontColorComb = (GComboBox)GetChildAt(12);
		}
	}
}
