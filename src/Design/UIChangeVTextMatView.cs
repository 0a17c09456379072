/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Material picker for text that has no upload button, so its list sits at index 2.
	/// </summary>
	public class UIChangeVTextMatView : GComponent
	{
		public const string URL = "ui://rsjfxzonkybrmds";

		public GComboBox _box;
		public GList _list;

		public static UIChangeVTextMatView CreateInstance()
		{
			return (UIChangeVTextMatView)UIPackage.CreateObject("Design", "ChangeVTextMatView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_box = (GComboBox)GetChildAt(1);
			_list = (GList)GetChildAt(2);
		}
	}
}
