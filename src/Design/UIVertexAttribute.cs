/*
 * Binds a vertex attribute panel from the "Design" package. Six buttons and two UIAttributeInput
 * fields are cast from fixed child indices after the base has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVertexAttribute : GComponent
	{
		public GButton _btnChangeDir;
		public UIAttributeInput _txtHeight;
		public GButton _btnChangeHeight;
		public GButton _btnCreateLizhu;
		public GButton _btnDel;
		public UIAttributeInput _txtLen;
		public GButton _btnMove;
		public GButton _btnExtension;
		public const string URL = "ui://rsjfxzongiam4q";

		public static UIVertexAttribute CreateInstance()
		{
			return (UIVertexAttribute)UIPackage.CreateObject("Design", "VertexAttribute");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound.
			_btnChangeDir = (GButton)GetChildAt(1);
			_txtHeight = (UIAttributeInput)GetChildAt(2);
			_btnChangeHeight = (GButton)GetChildAt(3);
			_btnCreateLizhu = (GButton)GetChildAt(4);
			_btnDel = (GButton)GetChildAt(5);
			// Children 6 and 7 are skipped, so the length input sits at index 8.
			_txtLen = (UIAttributeInput)GetChildAt(8);
			_btnMove = (GButton)GetChildAt(9);
			_btnExtension = (GButton)GetChildAt(10);
		}
	}
}
