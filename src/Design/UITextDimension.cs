/*
 * Wraps a "Design" package label whose only bound child is the text input at child index 2, looked
 * up after the base has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UITextDimension : GLabel
	{
		public GTextInput _txtfocus;
		public const string URL = "ui://rsjfxzonu8qn6h";

		public static UITextDimension CreateInstance()
		{
			return (UITextDimension)UIPackage.CreateObject("Design", "TextDimension");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_txtfocus = (GTextInput)GetChildAt(2);
		}
	}
}
