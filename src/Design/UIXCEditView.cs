/*
 * Binds a "Design" panel holding two lists and a close button at child indices 3 to 5; the first
 * three children are not bound to fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIXCEditView : GComponent
	{
		public GList _xcList;
		public GList _romePillarList;
		public GButton _btnClose;
		public const string URL = "ui://rsjfxzonedbxmdd";

		public static UIXCEditView CreateInstance()
		{
			return (UIXCEditView)UIPackage.CreateObject("Design", "XCEditView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_xcList = (GList)GetChildAt(3);
			_romePillarList = (GList)GetChildAt(4);
			_btnClose = (GButton)GetChildAt(5);
		}
	}
}
