/*
 * Binds the title, slider, two labels, current-value input and maximum text of the
 * "downpipeOffset" component by child index. Binding happens after the base component builds its
 * children.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIdownpipeOffset : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonobrqmgg";

		public static UIdownpipeOffset CreateInstance()
		{
			return (UIdownpipeOffset)UIPackage.CreateObject("Design", "downpipeOffset");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 4 and 6 are skipped. The editable value is the GTextInput at 5, and the
			// maximum is the GTextField at 7.
			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
