/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Binds five buttons at children 0 to 4 in order, plus controller 0 as _morenCtr. The class
	/// adds no handlers of its own and only exposes these objects.
	/// </summary>
	public class UIChoseModeList : GComponent
	{
		public const string URL = "ui://rsjfxzonizztmau";

		public Controller _morenCtr;
		public GButton _btnChose;
		public GButton _btnCreate;
		public GButton _btnEffect;
		public GButton _btnSign;
		public GButton _btnRealPhoto;

		public static UIChoseModeList CreateInstance()
		{
			return (UIChoseModeList)UIPackage.CreateObject("Design", "ChoseModeList");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_morenCtr = GetControllerAt(0);
			_btnChose = (GButton)GetChildAt(0);
			_btnCreate = (GButton)GetChildAt(1);
			_btnEffect = (GButton)GetChildAt(2);
			_btnSign = (GButton)GetChildAt(3);
			_btnRealPhoto = (GButton)GetChildAt(4);
		}
	}
}
