/*
 * Binds the title, slider, two labels, current-value input and maximum text of the
 * "DimensionOffsetRotation" component. Binding happens by child index right after base
 * construction.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDimensionOffsetRotation : GComponent
	{
		public GTextField _title;
		public GSlider _slider;
		public GTextField _lableCurValue;
		public GTextField _lableMaxValue;
		public GTextInput _sliderCurrentValue;
		public GTextField _sliderMaxValue;
		public const string URL = "ui://rsjfxzon8q5xmh0";

		public static UIDimensionOffsetRotation CreateInstance()
		{
			return (UIDimensionOffsetRotation)UIPackage.CreateObject("Design", "DimensionOffsetRotation");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The indices 0, 1, 2, 3, 5 and 7 must keep their types in the layout; 4 and 6 are
			// left unbound.
			_title = (GTextField)GetChildAt(0);
			_slider = (GSlider)GetChildAt(1);
			_lableCurValue = (GTextField)GetChildAt(2);
			_lableMaxValue = (GTextField)GetChildAt(3);
			_sliderCurrentValue = (GTextInput)GetChildAt(5);
			_sliderMaxValue = (GTextField)GetChildAt(7);
		}
	}
}
