/*
 * Binds a "Design" slider row with a title, a slider, two labels, a current-value input and a
 * maximum-value field. Each is cast by index after the base call, in the same positions as
 * UIVTextSize.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	public class UIVTextThick : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzonxenamd3";

		public static UIVTextThick CreateInstance()
		{
			return (UIVTextThick)UIPackage.CreateObject("Design", "VTextThick");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			// Children 4 and 6 are skipped, so the input and maximum field come from indices 5 and
			// 7.
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
