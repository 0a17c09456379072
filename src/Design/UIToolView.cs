/*
 * Binds the main toolbar from the "Design" package. After the base constructs it, ConstructFromXML
 * reads two controllers and then the children by index, including the nested UITool2d and UITool3d
 * panels.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIToolView : GComponent
	{
		public Controller _FunctionChange;
		public Controller _PlaneCtrl;
		public UITool2d _tool2d;
		public UITool3d _tool3d;
		public GButton _btnHome;
		public GButton _btnShare;
		public GButton _btnNew;
		public GButton _btnUndo;
		public GButton _btnRedo;
		public GButton _btnCopy;
		public GButton _btnPaste;
		public GButton _btnDelete;
		public GButton _btnVertexVisible;
		public GButton _btnSave;
		public GButton _btnSetting;
		public GButton _btnClear;
		public const string URL = "ui://rsjfxzondyyt2h";

		public static UIToolView CreateInstance()
		{
			return (UIToolView)UIPackage.CreateObject("Design", "ToolView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_FunctionChange = GetControllerAt(0);
			_PlaneCtrl = GetControllerAt(1);
			// The casts to UITool2d and UITool3d succeed only if those children are created as
			// these classes; otherwise they throw InvalidCastException.
			_tool2d = (UITool2d)GetChildAt(2);
			_tool3d = (UITool3d)GetChildAt(3);
			// Child 4 is skipped; the buttons then run at consecutive indices 5 to 16.
			_btnHome = (GButton)GetChildAt(5);
			_btnShare = (GButton)GetChildAt(6);
			_btnNew = (GButton)GetChildAt(7);
			_btnUndo = (GButton)GetChildAt(8);
			_btnRedo = (GButton)GetChildAt(9);
			_btnCopy = (GButton)GetChildAt(10);
			_btnPaste = (GButton)GetChildAt(11);
			_btnDelete = (GButton)GetChildAt(12);
			_btnVertexVisible = (GButton)GetChildAt(13);
			_btnSave = (GButton)GetChildAt(14);
			_btnSetting = (GButton)GetChildAt(15);
			_btnClear = (GButton)GetChildAt(16);
		}
	}
}
