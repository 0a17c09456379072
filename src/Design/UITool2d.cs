/*
 * Binds a 2D tool panel from the "Design" package, taking a scroll bar and a list at child indices
 * 1 and 2 after base construction; child 0 stays unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UITool2d : GComponent
	{
		public UIScrollBar2D _scrollbar;
		public GList _listDrawTmp;
		public const string URL = "ui://rsjfxzonrhta5j";

		public static UITool2d CreateInstance()
		{
			return (UITool2d)UIPackage.CreateObject("Design", "Tool2d");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_scrollbar = (UIScrollBar2D)GetChildAt(1);
			_listDrawTmp = (GList)GetChildAt(2);
		}
	}
}
