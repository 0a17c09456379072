/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Binds three buttons at children 0 to 2 and one controller by position. Inserting a child
	/// before them moves every index and makes the casts throw.
	/// </summary>
	public class UIBiaozhuCom : GComponent
	{
		public const string URL = "ui://rsjfxzonizztmak";

		public Controller _BiaozhuCtr;
		public GButton _BiaozhuLength;
		public GButton _BiaozhuWord;
		public GButton _Biaozhu3DWord;

		public static UIBiaozhuCom CreateInstance()
		{
			return (UIBiaozhuCom)UIPackage.CreateObject("Design", "BiaozhuCom");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_BiaozhuCtr = GetControllerAt(0);
			_BiaozhuLength = (GButton)GetChildAt(0);
			_BiaozhuWord = (GButton)GetChildAt(1);
			_Biaozhu3DWord = (GButton)GetChildAt(2);
		}
	}
}
