/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Popup for ComboBox2, laid out the same way as ComboBox1's popup with its list at index 1.
	/// </summary>
	public class UIComboBox2_popup : GComponent
	{
		public const string URL = "ui://rsjfxzonae24mgy";

		public GList _list;

		public static UIComboBox2_popup CreateInstance()
		{
			return (UIComboBox2_popup)UIPackage.CreateObject("Design", "ComboBox2_popup");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_list = (GList)GetChildAt(1);
		}
	}
}
