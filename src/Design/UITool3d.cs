/*
 * Binds a 3D tool panel from the "Design" package. ConstructFromXML calls the base first, then
 * casts children 0 to 3 in order to a graph, two lists and a scroll bar.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UITool3d : GComponent
	{
		public GGraph _backGround;
		public GList _decorationList;
		public GList _vtextList;
		public UIScrollBar3D _scrollbar;
		public const string URL = "ui://rsjfxzonrhta5i";

		public static UITool3d CreateInstance()
		{
			return (UITool3d)UIPackage.CreateObject("Design", "Tool3d");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_backGround = (GGraph)GetChildAt(0);
			_decorationList = (GList)GetChildAt(1);
			_vtextList = (GList)GetChildAt(2);
			_scrollbar = (UIScrollBar3D)GetChildAt(3);
		}
	}
}
