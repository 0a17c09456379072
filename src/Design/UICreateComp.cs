/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Binds only the controller; no children are exposed.
	/// </summary>
	public class UICreateComp : GComponent
	{
		public const string URL = "ui://rsjfxzonizztmaj";

		public Controller _CreateCtr;

		public static UICreateComp CreateInstance()
		{
			return (UICreateComp)UIPackage.CreateObject("Design", "CreateComp");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_CreateCtr = GetControllerAt(0);
		}
	}
}
