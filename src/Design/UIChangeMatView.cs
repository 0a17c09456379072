/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Material picker made of a category combo box, an upload button and a material list.
	/// </summary>
	public class UIChangeMatView : GComponent
	{
		public const string URL = "ui://rsjfxzono25029";

		public GComboBox _box;
		public GButton _btnUpload;
		public GList _list;

		public static UIChangeMatView CreateInstance()
		{
			return (UIChangeMatView)UIPackage.CreateObject("Design", "ChangeMatView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound, so the bound indices start at 1.
			_box = (GComboBox)GetChildAt(1);
			_btnUpload = (GButton)GetChildAt(2);
			_list = (GList)GetChildAt(3);
		}
	}
}
