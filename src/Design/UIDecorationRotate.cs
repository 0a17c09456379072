/*
 * Binds a slider block's title, slider, two labels, current-value input and maximum-value text.
 * Each is read by child index after the base component builds its children.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDecorationRotate : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonxenamct";

		public static UIDecorationRotate CreateInstance()
		{
			return (UIDecorationRotate)UIPackage.CreateObject("Design", "DecorationRotate");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 4 and 6 are skipped. Only the current value at 5 is a GTextInput; the
			// maximum at 7 is a plain GTextField.
			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
