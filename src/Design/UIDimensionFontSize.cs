/*
 * A font-size slider block that binds a title, a slider, two labels, a GTextInput for the current
 * value and a GTextField for the maximum. Each is fetched by child index once the base component
 * is built.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDimensionFontSize : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzoneb08mgj";

		public static UIDimensionFontSize CreateInstance()
		{
			return (UIDimensionFontSize)UIPackage.CreateObject("Design", "DimensionFontSize");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 4 and 6 have no field, and a cast throws if the child at its index is of
			// another type.
			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
