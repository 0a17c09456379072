/*
 * Exposes the type combo box, upload button and list of a texture list panel as typed fields. The
 * fields are set once ConstructFromXML runs after the base class builds the children.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UICustomTextureListView : GComponent
	{
		public GComboBox _typeBox;
		public GButton _btnUpload;
		public GList _customTextureList;
		public const string URL = "ui://rsjfxzonqoqg6q";

		public static UICustomTextureListView CreateInstance()
		{
			return (UICustomTextureListView)UIPackage.CreateObject("Design", "CustomTextureListView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is skipped, and these indices must match the component's child order or the
			// casts throw.
			_typeBox = (GComboBox)GetChildAt(1);
			_btnUpload = (GButton)GetChildAt(2);
			_customTextureList = (GList)GetChildAt(3);
		}
	}
}
