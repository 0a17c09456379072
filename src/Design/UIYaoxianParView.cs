/*
 * Binds a parameter panel from the Design package to typed fields. CreateInstance builds the panel
 * through the package. ConstructFromXML runs while the panel is built and looks up one controller
 * and twenty children by index. The fields stay null until that lookup runs. Each index must match
 * the child order in the package layout, or the cast throws.
 */
namespace Design
{
	public partial class UIYaoxianParView : FairyGUI.GComponent
	{
		public FairyGUI.Controller _yaoxianType;
		public FairyGUI.GImage _rectangle;
		public FairyGUI.GButton _btnConfirm;
		public FairyGUI.GButton _btnCancel;
		public UIYaoxianInputmm _txtx1;
		public UIYaoxianInputmm _txty1;
		public FairyGUI.GGroup _juxing;
		public UIYaoxianInputmm _tixingx1;
		public UIYaoxianInputmm _tixingx2;
		public UIYaoxianInputmm _tixingx3;
		public UIYaoxianInputmm _tixingy1;
		public UIYaoxianInputmm _tixingy2;
		public UIYaoxianInputmm _tixingy3;
		public FairyGUI.GGroup _jieti;
		public UIYaoxianInputmm _tuxingx1;
		public UIYaoxianInputmm _tuxingx2;
		public UIYaoxianInputmm _tuxingy1;
		public UIYaoxianInputmm _tuxingy2;
		public UIYaoxianInputmm _tuxingy3;
		public FairyGUI.GGroup _tixing;
		public const string URL = "ui://rsjfxzoni7dt66";

		public static UIYaoxianParView CreateInstance()
		{
			return (UIYaoxianParView)FairyGUI.UIPackage.CreateObject("Design", "YaoxianParView");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// This call must come first, because it creates the children and controllers that the
			// GetChildAt and GetControllerAt lookups below read.
			base.ConstructFromXML(xml);

			_yaoxianType = GetControllerAt(0);
			// Children 0 to 2, 4, 5 and 8 are not kept in fields. The groups at 11, 18 and 24 each
			// come right after the inputs listed before them.
			_rectangle = (FairyGUI.GImage)GetChildAt(3);
			_btnConfirm = (FairyGUI.GButton)GetChildAt(6);
			_btnCancel = (FairyGUI.GButton)GetChildAt(7);
			_txtx1 = (UIYaoxianInputmm)GetChildAt(9);
			_txty1 = (UIYaoxianInputmm)GetChildAt(10);
			_juxing = (FairyGUI.GGroup)GetChildAt(11);
			_tixingx1 = (UIYaoxianInputmm)GetChildAt(12);
			_tixingx2 = (UIYaoxianInputmm)GetChildAt(13);
			_tixingx3 = (UIYaoxianInputmm)GetChildAt(14);
			_tixingy1 = (UIYaoxianInputmm)GetChildAt(15);
			_tixingy2 = (UIYaoxianInputmm)GetChildAt(16);
			_tixingy3 = (UIYaoxianInputmm)GetChildAt(17);
			_jieti = (FairyGUI.GGroup)GetChildAt(18);
			_tuxingx1 = (UIYaoxianInputmm)GetChildAt(19);
			_tuxingx2 = (UIYaoxianInputmm)GetChildAt(20);
			_tuxingy1 = (UIYaoxianInputmm)GetChildAt(21);
			_tuxingy2 = (UIYaoxianInputmm)GetChildAt(22);
			_tuxingy3 = (UIYaoxianInputmm)GetChildAt(23);
			_tixing = (FairyGUI.GGroup)GetChildAt(24);
		}
	}
}
