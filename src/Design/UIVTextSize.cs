/*
 * Binds a "Design" slider row with the same child layout as UIVTextRotate and UIVTextThick: a
 * title, a slider, two labels, a current-value input and a maximum-value field, cast by index
 * after the base call.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextSize : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonxenamd2";

		public static UIVTextSize CreateInstance()
		{
			return (UIVTextSize)UIPackage.CreateObject("Design", "VTextSize");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			// Indices 4 and 6 stay unbound; a layout change that moves these children makes the
			// casts throw.
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
