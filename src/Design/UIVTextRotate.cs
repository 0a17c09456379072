/*
 * Binds a slider row from the "Design" package: a title, a slider, two labels, an editable
 * current-value input and a maximum-value field, all fetched by index after base construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextRotate : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonxenamd4";

		public static UIVTextRotate CreateInstance()
		{
			return (UIVTextRotate)UIPackage.CreateObject("Design", "VTextRotate");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			// Children 4 and 6 are not bound, so these two lookups use indices 5 and 7.
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
