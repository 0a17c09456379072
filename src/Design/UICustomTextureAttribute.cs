/*
 * Binds an editor panel's text inputs and buttons to typed fields so other code can read and wire
 * them. The panel is built from the "Design" package. CreateInstance builds the panel, and the
 * framework then runs ConstructFromXML. Every field stays null until that method finishes.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UICustomTextureAttribute : GComponent
	{
		public UIAttributeInput _txtLidiHeight;
		public GButton _btnChangeHeight;
		public UIAttributeInput _txtz;
		public GButton _btnChangez;
		public UIAttributeInput _txtAngle;
		public GButton _btnRotation;
		public GButton _btnDel;
		public UIAttributeInput _txtWidth;
		public UIAttributeInput _txtHeight;
		public UIAttributeInput _txtHoudu;
		public GButton _btnChangeScale;
		public const string URL = "ui://rsjfxzonqchc6m";

		public static UICustomTextureAttribute CreateInstance()
		{
			// The cast succeeds only when this class is registered as the extension type for
			// "CustomTextureAttribute"; otherwise it throws InvalidCastException.
			return (UICustomTextureAttribute)UIPackage.CreateObject("Design", "CustomTextureAttribute");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Fields are bound by child position, so children 0 and 8 to 12 stay unbound.
			// Reordering children in the layout shifts these indices, and a child of another type
			// makes its cast throw.
			_txtLidiHeight = (UIAttributeInput)GetChildAt(1);
			_btnChangeHeight = (GButton)GetChildAt(2);
			_txtz = (UIAttributeInput)GetChildAt(3);
			_btnChangez = (GButton)GetChildAt(4);
			_txtAngle = (UIAttributeInput)GetChildAt(5);
			_btnRotation = (GButton)GetChildAt(6);
			_btnDel = (GButton)GetChildAt(7);
			_txtWidth = (UIAttributeInput)GetChildAt(13);
			_txtHeight = (UIAttributeInput)GetChildAt(14);
			_txtHoudu = (UIAttributeInput)GetChildAt(15);
			_btnChangeScale = (GButton)GetChildAt(16);
		}
	}
}
