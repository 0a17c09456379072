/*
 * Binds a parameter panel from the "Design" package. It exposes one controller, a background
 * graph, close and commit buttons, three loaders and five UIXCParamInput fields, all cast by index
 * after the base call.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIXCParamView : GComponent
	{
		public Controller _XCType;
		public GGraph _bg;
		public GButton _btnClose;
		public GLoader _img2;
		public UIXCParamInput _widthInput;
		public UIXCParamInput _heightInput;
		public GLoader _img3;
		public UIXCParamInput _radiusInput;
		public GButton _btnCommit;
		public GLoader _img1;
		public UIXCParamInput _edgeNumInput;
		public UIXCParamInput _edgeLengthInput;
		public const string URL = "ui://rsjfxzonedbxmdf";

		public static UIXCParamView CreateInstance()
		{
			return (UIXCParamView)UIPackage.CreateObject("Design", "XCParamView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 and child 0 are looked up in separate lists.
			_XCType = GetControllerAt(0);
			_bg = (GGraph)GetChildAt(0);
			_btnClose = (GButton)GetChildAt(1);
			_img2 = (GLoader)GetChildAt(2);
			// Child 3 is skipped here, and children 6, 7, 10 and 13 are skipped further down.
			_widthInput = (UIXCParamInput)GetChildAt(4);
			_heightInput = (UIXCParamInput)GetChildAt(5);
			_img3 = (GLoader)GetChildAt(8);
			_radiusInput = (UIXCParamInput)GetChildAt(9);
			_btnCommit = (GButton)GetChildAt(11);
			_img1 = (GLoader)GetChildAt(12);
			_edgeNumInput = (UIXCParamInput)GetChildAt(14);
			_edgeLengthInput = (UIXCParamInput)GetChildAt(15);
		}
	}
}
