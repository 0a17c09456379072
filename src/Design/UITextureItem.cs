/*
 * Binds a list item from the "Design" package with one controller, a graph, a name field, a loader
 * and two buttons, each taken by index once the base has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UITextureItem : GComponent
	{
		public Controller _button;
		public GGraph _texPic;
		public GTextField _txtName;
		public GLoader _img;
		public GButton _btnFace;
		public GButton _btnEdge;
		public const string URL = "ui://rsjfxzonkybrmdy";

		public static UITextureItem CreateInstance()
		{
			return (UITextureItem)UIPackage.CreateObject("Design", "TextureItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller index 0 is read from the controller list, not the child list.
			_button = GetControllerAt(0);
			_texPic = (GGraph)GetChildAt(0);
			_txtName = (GTextField)GetChildAt(1);
			_img = (GLoader)GetChildAt(2);
			_btnFace = (GButton)GetChildAt(3);
			_btnEdge = (GButton)GetChildAt(4);
		}
	}
}
