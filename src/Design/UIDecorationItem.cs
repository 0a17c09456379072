/*
 * A button item that carries an image loader and a text field. Both are looked up by child index
 * once the base button is constructed.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDecorationItem : GButton
	{
		public GLoader _img;
		public GTextField _txt;
		public const string URL = "ui://rsjfxzon8t5258";

		public static UIDecorationItem CreateInstance()
		{
			return (UIDecorationItem)UIPackage.CreateObject("Design", "DecorationItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound.
			_img = (GLoader)GetChildAt(1);
			_txt = (GTextField)GetChildAt(2);
		}
	}
}
