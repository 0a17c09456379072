/*
 * Binds a large parameter panel. It holds a controller, cancel and create buttons, combo boxes,
 * counter inputs with minus and plus buttons, many length inputs, six GGroup fields and five
 * images. CreateInstance builds the panel from the "Design" package, and ConstructFromXML then
 * maps each field to a fixed child index. Every field is null until construction ends, and any
 * change to the layout's child order must be mirrored in the indices here.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDrawTmpParamView : GComponent
	{
		/// <summary>
		/// Only the controller at index 0 is exposed.
		/// </summary>
		public Controller _tmpCtr;
		public GButton _btnCancel;
		public GButton _btnCreate;
		public UIInputmm _txtBianshu;
		public GButton _btnSub;
		public GButton _btnAdd;
		public GComboBox _parType;
		public UIInputmm _txtLen;
		/// <summary>
		/// The GGroup fields sit at indices 12, 17, 20, 26, 32 and 53, each after the inputs
		/// declared before it.
		/// </summary>
		public GGroup _duobianxing;
		public UIInputmm _lx1Length;
		public UIInputmm _lx2Length;
		public UIInputmm _ly1Length;
		public UIInputmm _ly2Length;
		public GGroup _lxing;
		public UIInputmm _rectx1Length;
		public UIInputmm _recty1Length;
		public GGroup _rectangle;
		public UIInputmm _aox1Length;
		public UIInputmm _aox2Length;
		public UIInputmm _aox3Length;
		public UIInputmm _aoy1Length;
		public UIInputmm _aoy2Length;
		public GGroup _aoxing;
		public UIInputmm _tux1Length;
		public UIInputmm _tux2Length;
		public UIInputmm _tux3Length;
		public UIInputmm _tuy1Length;
		public UIInputmm _tuy2Length;
		public GGroup _tuxing;
		/// <summary>
		/// Four image fields sit at indices 33 to 36, and the fifth sits at 38.
		/// </summary>
		public GImage _lxingPic;
		public GImage _aoxingPic;
		public GImage _rectanglePic;
		public GImage _tuxingPic;
		public GImage _duobianxingPic;
		/// <summary>
		/// A second block of counter, combo box and length fields follows, its names prefixed with
		/// ur and urout and bound from index 39 on.
		/// </summary>
		public GTextField _urn67;
		public UIInputmm _urtxtBianshu;
		public GButton _urbtnSub;
		public GButton _urbtnAdd;
		public GComboBox _urparType;
		public UIInputmm _urtxtLen;
		public GTextField _uroutn67;
		public UIInputmm _urouttxtBianshu;
		public GButton _btnSubURout;
		public GButton _btnAddURout;
		public UIInputmm _urextentLength;
		public GGroup _unregular;
		public const string URL = "ui://rsjfxzonqjc23s";

		public static UIDrawTmpParamView CreateInstance()
		{
			return (UIDrawTmpParamView)UIPackage.CreateObject("Design", "DrawTmpParamView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0, 3, 4, 8, 11, 37, 43, 46 and 51 have no field. Each cast throws
			// InvalidCastException if the child at that index is not of the named type.
			_tmpCtr = GetControllerAt(0);
			_btnCancel = (GButton)GetChildAt(1);
			_btnCreate = (GButton)GetChildAt(2);
			_txtBianshu = (UIInputmm)GetChildAt(5);
			_btnSub = (GButton)GetChildAt(6);
			_btnAdd = (GButton)GetChildAt(7);
			_parType = (GComboBox)GetChildAt(9);
			_txtLen = (UIInputmm)GetChildAt(10);
			_duobianxing = (GGroup)GetChildAt(12);
			_lx1Length = (UIInputmm)GetChildAt(13);
			_lx2Length = (UIInputmm)GetChildAt(14);
			_ly1Length = (UIInputmm)GetChildAt(15);
			_ly2Length = (UIInputmm)GetChildAt(16);
			_lxing = (GGroup)GetChildAt(17);
			_rectx1Length = (UIInputmm)GetChildAt(18);
			_recty1Length = (UIInputmm)GetChildAt(19);
			_rectangle = (GGroup)GetChildAt(20);
			_aox1Length = (UIInputmm)GetChildAt(21);
			_aox2Length = (UIInputmm)GetChildAt(22);
			_aox3Length = (UIInputmm)GetChildAt(23);
			_aoy1Length = (UIInputmm)GetChildAt(24);
			_aoy2Length = (UIInputmm)GetChildAt(25);
			_aoxing = (GGroup)GetChildAt(26);
			_tux1Length = (UIInputmm)GetChildAt(27);
			_tux2Length = (UIInputmm)GetChildAt(28);
			_tux3Length = (UIInputmm)GetChildAt(29);
			_tuy1Length = (UIInputmm)GetChildAt(30);
			_tuy2Length = (UIInputmm)GetChildAt(31);
			_tuxing = (GGroup)GetChildAt(32);
			_lxingPic = (GImage)GetChildAt(33);
			_aoxingPic = (GImage)GetChildAt(34);
			_rectanglePic = (GImage)GetChildAt(35);
			_tuxingPic = (GImage)GetChildAt(36);
			_duobianxingPic = (GImage)GetChildAt(38);
			_urn67 = (GTextField)GetChildAt(39);
			_urtxtBianshu = (UIInputmm)GetChildAt(40);
			_urbtnSub = (GButton)GetChildAt(41);
			_urbtnAdd = (GButton)GetChildAt(42);
			_urparType = (GComboBox)GetChildAt(44);
			_urtxtLen = (UIInputmm)GetChildAt(45);
			_uroutn67 = (GTextField)GetChildAt(47);
			_urouttxtBianshu = (UIInputmm)GetChildAt(48);
			_btnSubURout = (GButton)GetChildAt(49);
			_btnAddURout = (GButton)GetChildAt(50);
			_urextentLength = (UIInputmm)GetChildAt(52);
			_unregular = (GGroup)GetChildAt(53);
		}
	}
}
