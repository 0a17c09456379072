/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Sky list item button; its image comes before its caption, the reverse of the environment
	/// item.
	/// </summary>
	public class UIButtonSkyListItem : GButton
	{
		public const string URL = "ui://rsjfxzoneqjxmc4";

		public GLoader _img;
		public GTextField _txt;

		public static UIButtonSkyListItem CreateInstance()
		{
			return (UIButtonSkyListItem)UIPackage.CreateObject("Design", "ButtonSkyListItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_img = (GLoader)GetChildAt(1);
			_txt = (GTextField)GetChildAt(2);
		}
	}
}
