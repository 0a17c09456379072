/*
 * Binds the title, slider, two labels, current-value input and maximum text of the
 * "downpipeRotate" component by child index. Binding happens once base construction is done.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIdownpipeRotate : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonobrqmgf";

		public static UIdownpipeRotate CreateInstance()
		{
			return (UIdownpipeRotate)UIPackage.CreateObject("Design", "downpipeRotate");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices 4 and 6 have no field, and a child of the wrong type at any bound index
			// makes its cast throw.
			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
