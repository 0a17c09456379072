/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Four children are bound as UIInputmm; the rest are plain graphs, buttons, text fields and
	/// groups, all looked up by their fixed positions.
	/// </summary>
	public class UICreateRoofParamPanel : GComponent
	{
		public const string URL = "ui://rsjfxzonlkrw5u";

		public Controller _roofTypeCtr;
		public GGraph _bg;
		public UIInputmm _roofHightInputField;
		public GButton _btnCancel;
		public GButton _btnSub;
		public GGroup _scGroup;
		public GTextField _huRoofParamTitle;
		public UIInputmm _huRoofSuoJinInputField;
		public UIInputmm _huHeightInputField;
		public GGroup _huRoofParamGroup;
		public GTextField _poRoofParamTitle;
		public GGroup _poRoofParamGroup;
		public GTextField _zhuiRoofParamTitle;
		public GGroup _zhuiRoofParamGroup;
		public GTextField _renzhiRoofParamTitle;
		public UIInputmm _renziRoofTopLength;
		public GGroup _renziRoofParamGroup;

		public static UICreateRoofParamPanel CreateInstance()
		{
			return (UICreateRoofParamPanel)UIPackage.CreateObject("Design", "CreateRoofParamPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_roofTypeCtr = GetControllerAt(0);
			_bg = (GGraph)GetChildAt(0);
			_roofHightInputField = (UIInputmm)GetChildAt(1);
			_btnCancel = (GButton)GetChildAt(2);
			_btnSub = (GButton)GetChildAt(3);
			_scGroup = (GGroup)GetChildAt(4);
			_huRoofParamTitle = (GTextField)GetChildAt(5);
			_huRoofSuoJinInputField = (UIInputmm)GetChildAt(6);
			_huHeightInputField = (UIInputmm)GetChildAt(7);
			_huRoofParamGroup = (GGroup)GetChildAt(8);
			_poRoofParamTitle = (GTextField)GetChildAt(9);
			_poRoofParamGroup = (GGroup)GetChildAt(10);
			_zhuiRoofParamTitle = (GTextField)GetChildAt(11);
			_zhuiRoofParamGroup = (GGroup)GetChildAt(12);
			_renzhiRoofParamTitle = (GTextField)GetChildAt(13);
			// Child 14 is the last UIInputmm field, and its cast relies on UIInputmm being
			// registered in BindAll.
			_renziRoofTopLength = (UIInputmm)GetChildAt(14);
			// Index 15 is skipped, so that child gets no field and the group sits at 16. A layout
			// with fewer than 17 children makes GetChildAt throw here.
			_renziRoofParamGroup = (GGroup)GetChildAt(16);
		}
	}
}
