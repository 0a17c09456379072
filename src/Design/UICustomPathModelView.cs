/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Binds controller 0 and nine children, at indexes 0 to 3, 5 and 7 to 10. Children 4 and 6 are
	/// skipped and get no field, but they remain part of the component.
	/// </summary>
	public class UICustomPathModelView : GComponent
	{
		public const string URL = "ui://rsjfxzoni7dt65";

		public Controller _SceneCtr;
		public GGraph _pg;
		public GButton _btnYX1;
		public GButton _btnYX2;
		public GButton _btnYX3;
		public GButton _btnClose;
		public GButton _btnShuicao;
		public GButton _btnLuoShuiGuan;
		public GButton _btnDangshuiban;
		public GButton _btnYaoxian;

		public static UICustomPathModelView CreateInstance()
		{
			return (UICustomPathModelView)UIPackage.CreateObject("Design", "CustomPathModelView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_SceneCtr = GetControllerAt(0);
			_pg = (GGraph)GetChildAt(0);
			_btnYX1 = (GButton)GetChildAt(1);
			_btnYX2 = (GButton)GetChildAt(2);
			_btnYX3 = (GButton)GetChildAt(3);
			// The index jumps from 3 to 5, so inserting or removing a child at 4 or below shifts
			// every later cast.
			_btnClose = (GButton)GetChildAt(5);
			_btnShuicao = (GButton)GetChildAt(7);
			_btnLuoShuiGuan = (GButton)GetChildAt(8);
			_btnDangshuiban = (GButton)GetChildAt(9);
			_btnYaoxian = (GButton)GetChildAt(10);
		}
	}
}
