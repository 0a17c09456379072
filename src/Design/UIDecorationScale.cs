/*
 * Has the same layout as UIDecorationRotate but is built from the "DecorationScale" component. It
 * binds a title, a slider, two labels, an input for the current value and a text for the maximum,
 * each by index.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDecorationScale : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonxenamd1";

		public static UIDecorationScale CreateInstance()
		{
			return (UIDecorationScale)UIPackage.CreateObject("Design", "DecorationScale");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices 4 and 6 stay unbound, and a layout that reorders these children needs the
			// numbers here changed to match.
			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
