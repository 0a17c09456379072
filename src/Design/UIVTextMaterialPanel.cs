/*
 * Binds a "Design" panel whose only bound part is the list at child index 0, read after the base
 * has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextMaterialPanel : GComponent
	{
		public GList _colorList;
		public const string URL = "ui://rsjfxzonkybrmdx";

		public static UIVTextMaterialPanel CreateInstance()
		{
			return (UIVTextMaterialPanel)UIPackage.CreateObject("Design", "VTextMaterialPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_colorList = (GList)GetChildAt(0);
		}
	}
}
