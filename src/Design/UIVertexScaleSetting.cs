/*
 * Binds a "Design" panel that exposes only two controllers, read from controller indices 0 and 1
 * after base construction; no children are bound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVertexScaleSetting : GComponent
	{
		public Controller _scaleCtr;
		public Controller _c1;
		public const string URL = "ui://rsjfxzong5kj1b";

		public static UIVertexScaleSetting CreateInstance()
		{
			return (UIVertexScaleSetting)UIPackage.CreateObject("Design", "VertexScaleSetting");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_scaleCtr = GetControllerAt(0);
			_c1 = GetControllerAt(1);
		}
	}
}
