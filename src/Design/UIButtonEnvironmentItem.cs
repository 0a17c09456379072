/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// List item button showing a caption and an image loader.
	/// </summary>
	public class UIButtonEnvironmentItem : GButton
	{
		public const string URL = "ui://rsjfxzoneqjxmc3";

		public GTextField _txt;
		public GLoader _img;

		public static UIButtonEnvironmentItem CreateInstance()
		{
			return (UIButtonEnvironmentItem)UIPackage.CreateObject("Design", "ButtonEnvironmentItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is skipped; the caption comes before the image here.
			_txt = (GTextField)GetChildAt(1);
			_img = (GLoader)GetChildAt(2);
		}
	}
}
