/*
 * Holds typed references to a panel's title, height input, nested rotate and scale components,
 * delete button and clone controls. ConstructFromXML fills them by child index after the base
 * class has built the children, so they are null before construction completes.
 */
namespace Design
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIDecorationAttributeView : GComponent
	{
		public GTextField _attributeTitle;
		public UIAttributeInput _heightInput;
		public UIDecorationRotate _decorationRotate;
		public UIDecorationScale _decorationScale;
		public GButton _btnDelete;
		public GButton _btnCloneDeco;
		public UIAttributeInput _cloneJianjuInput;
		public UIAttributeInput _cloneDecoNumInput;
		public const string URL = "ui://rsjfxzonn7gm5c";

		public static UIDecorationAttributeView CreateInstance()
		{
			return (UIDecorationAttributeView)UIPackage.CreateObject("Design", "DecorationAttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			_attributeTitle = (GTextField)GetChildAt(0);
			_heightInput = (UIAttributeInput)GetChildAt(1);
			// These two casts throw unless the nested children were created as UIDecorationRotate
			// and UIDecorationScale instances.
			_decorationRotate = (UIDecorationRotate)GetChildAt(2);
			_decorationScale = (UIDecorationScale)GetChildAt(3);
			_btnDelete = (GButton)GetChildAt(4);
			// Children 5 to 7 have no field, and binding resumes at index 8.
			_btnCloneDeco = (GButton)GetChildAt(8);
			_cloneJianjuInput = (UIAttributeInput)GetChildAt(9);
			_cloneDecoNumInput = (UIAttributeInput)GetChildAt(10);
		}
	}
}
