/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Popup for ComboBox1; only its list at index 1 is bound.
	/// </summary>
	public class UIComboBox1_popup : GComponent
	{
		public const string URL = "ui://rsjfxzonk3hp1o";

		public GList _list;

		public static UIComboBox1_popup CreateInstance()
		{
			return (UIComboBox1_popup)UIPackage.CreateObject("Design", "ComboBox1_popup");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_list = (GList)GetChildAt(1);
		}
	}
}
