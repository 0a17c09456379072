/*
 * Binds a text attribute panel from the "Design" package. It holds a UIvtextattribute sub-panel, a
 * UIVTextMaterialPanel, two buttons and one controller, each taken by index after base
 * construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextAttributeView : GComponent
	{
		public Controller _c1;
		public UIvtextattribute _attribute;
		public UIVTextMaterialPanel _colorpanel;
		public GButton _btnShuxing;
		public GButton _btnColor;
		public const string URL = "ui://rsjfxzonxenamcg";

		public static UIVTextAttributeView CreateInstance()
		{
			return (UIVTextAttributeView)UIPackage.CreateObject("Design", "VTextAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The controller and child 0 come from separate lists.
			_c1 = GetControllerAt(0);
			_attribute = (UIvtextattribute)GetChildAt(0);
			_colorpanel = (UIVTextMaterialPanel)GetChildAt(1);
			_btnShuxing = (GButton)GetChildAt(2);
			_btnColor = (GButton)GetChildAt(3);
		}
	}
}
