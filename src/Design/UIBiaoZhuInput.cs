/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Label-based input whose editable text field is its third child.
	/// </summary>
	public class UIBiaoZhuInput : GLabel
	{
		public const string URL = "ui://rsjfxzonfzkf16";

		public GTextInput _txtfocus;

		public static UIBiaoZhuInput CreateInstance()
		{
			return (UIBiaoZhuInput)UIPackage.CreateObject("Design", "BiaoZhuInput");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices 0 and 1 are not bound here.
			_txtfocus = (GTextInput)GetChildAt(2);
		}
	}
}
