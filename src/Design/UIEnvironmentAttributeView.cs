/*
 * Binds a panel's X and Y offset inputs, scale input, rotation input and change button. Each is
 * bound by child index after the base component has built its children.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIEnvironmentAttributeView : GComponent
	{
		public UIenvironmentAttributeInput _offsetX;
		public UIenvironmentAttributeInput _offsetY;
		public UIAttributeInput _scale;
		public UIenvironmentAttributeInput _rotation;
		public GButton _btnChange;
		public const string URL = "ui://rsjfxzonkb8h6p";

		public static UIEnvironmentAttributeView CreateInstance()
		{
			return (UIEnvironmentAttributeView)UIPackage.CreateObject("Design", "EnvironmentAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Three of these inputs must be UIenvironmentAttributeInput, while the scale input at
			// index 3 is a UIAttributeInput. Child 0 is not bound.
			_offsetX = (UIenvironmentAttributeInput)GetChildAt(1);
			_offsetY = (UIenvironmentAttributeInput)GetChildAt(2);
			_scale = (UIAttributeInput)GetChildAt(3);
			_rotation = (UIenvironmentAttributeInput)GetChildAt(4);
			_btnChange = (GButton)GetChildAt(5);
		}
	}
}
