/*
 * Binds a stairs-parameter panel from the "Design" UI package to typed fields. CreateInstance
 * builds the component, and ConstructFromXML fills each field by its index in the built controller
 * and child lists. Callers must read the fields only after construction has finished.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIStairsParam : GComponent
	{
		public Controller _StairsType;
		public GGraph _bg;
		public GButton _btnClose;
		public GButton _btnNormalStair;
		public GButton _btnScrewStair;
		public GGroup _BtnStairs;
		public UIStairsParamInput _stairsCount;
		public UIStairsExtentInput _length;
		public GGroup _Input;
		public GButton _btnConfirm;
		public UIStairsParamInput _ScrewCount;
		public UIStairsParamInput _ScrewCenter;
		public UIStairsParamInput _ScrewHeight;
		public UIStairsParamInput _ScrewNum;
		public GComboBox _UDDirection;
		public GComboBox _LRDirection;
		public GGroup _ScrewStair;
		public const string URL = "ui://rsjfxzonynylmdl";

		/// <summary>
		/// The cast throws InvalidCastException if the package does not create this component as
		/// UIStairsParam.
		/// </summary>
		public static UIStairsParam CreateInstance()
		{
			return (UIStairsParam)UIPackage.CreateObject("Design", "StairsParam");
		}

		public override void ConstructFromXML(XML xml)
		{
			// Must run before the lookups below, since it creates the children and controllers
			// they index into.
			base.ConstructFromXML(xml);

			// Controllers and children are separate lists, so index 0 here and on the next line
			// name different objects.
			_StairsType = GetControllerAt(0);
			_bg = (GGraph)GetChildAt(0);
			_btnClose = (GButton)GetChildAt(1);
			_btnNormalStair = (GButton)GetChildAt(2);
			_btnScrewStair = (GButton)GetChildAt(3);
			_BtnStairs = (GGroup)GetChildAt(4);
			_stairsCount = (UIStairsParamInput)GetChildAt(5);
			_length = (UIStairsExtentInput)GetChildAt(6);
			_Input = (GGroup)GetChildAt(7);
			_btnConfirm = (GButton)GetChildAt(8);
			_ScrewCount = (UIStairsParamInput)GetChildAt(9);
			_ScrewCenter = (UIStairsParamInput)GetChildAt(10);
			_ScrewHeight = (UIStairsParamInput)GetChildAt(11);
			_ScrewNum = (UIStairsParamInput)GetChildAt(12);
			_UDDirection = (GComboBox)GetChildAt(13);
			// Indices 14 and 16 are not bound to fields; if the child order changes, these casts
			// throw or pick up the wrong object.
			_LRDirection = (GComboBox)GetChildAt(15);
			_ScrewStair = (GGroup)GetChildAt(17);
		}
	}
}
