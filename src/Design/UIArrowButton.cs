/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Typed wrapper for the ArrowButton component, holding its three state graphs and its first
	/// transition.
	/// </summary>
	public class UIArrowButton : GButton
	{
		public const string URL = "ui://rsjfxzonnhb35z";

		public GGraph _up;
		public GGraph _over;
		public GGraph _downAndSelect;
		public Transition _t0;

		/// <summary>
		/// Only returns an UIArrowButton if BindAll has already registered this URL; otherwise the
		/// cast throws.
		/// </summary>
		public static UIArrowButton CreateInstance()
		{
			return (UIArrowButton)UIPackage.CreateObject("Design", "ArrowButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are bound by index, so reordering the layout breaks these casts.
			_up = (GGraph)GetChildAt(0);
			_over = (GGraph)GetChildAt(1);
			_downAndSelect = (GGraph)GetChildAt(2);
			_t0 = GetTransitionAt(0);
		}
	}
}
