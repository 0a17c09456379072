/*
 * Binds a panel's first controller, its roof button and roof-type combo box, and its insert input,
 * combo box and button. It also binds a group. Each is read by index after base construction.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDingCom : GComponent
	{
		public Controller _planeCtr;
		public GButton _btnCreateRoof;
		public GComboBox _combRoofType;
		public UIAttributeInput _txtInsert;
		public GComboBox _insertCombox;
		public GButton _btnInsert;
		public GGroup _dingmian;
		public const string URL = "ui://rsjfxzonlcyxmcb";

		public static UIDingCom CreateInstance()
		{
			return (UIDingCom)UIPackage.CreateObject("Design", "DingCom");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Only controller 0 is taken; children 0, 3, 4 and 7 are not bound, and _dingmian is
			// the GGroup at index 9.
			_planeCtr = GetControllerAt(0);
			_btnCreateRoof = (GButton)GetChildAt(1);
			_combRoofType = (GComboBox)GetChildAt(2);
			_txtInsert = (UIAttributeInput)GetChildAt(5);
			_insertCombox = (GComboBox)GetChildAt(6);
			_btnInsert = (GButton)GetChildAt(8);
			_dingmian = (GGroup)GetChildAt(9);
		}
	}
}
