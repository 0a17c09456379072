/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace Design
{
	/// <summary>
	/// Children 1 to 15 are each a different generated panel type. Their casts succeed only because
	/// every one of those types is registered in BindAll before this view is built.
	/// </summary>
	public class UIAttributeView : GComponent
	{
		public const string URL = "ui://rsjfxzongiam4t";

		public Controller _AttributeCtr;
		public GGraph _bg;
		public UIVertexAttribute _vertex;
		public UIDecorationAttributeView _decoration;
		public UIFlumeAttributeView _flume;
		public UICustomFlowPathAttribute _customFlowPath;
		public UICustomTextureAttribute _customTexture;
		public UIEnvironmentAttributeView _environment;
		public UILiangAttributeView _liang;
		public UIPlaneAttributeView _plane;
		public UIWallAttributeView _wall;
		public UIDimensionAttributeView _dimension;
		public UILineAttributeView _line;
		public UIVTextAttributeView _vtext;
		public UITextDimensionAttributeView _textDimension;
		public UIStairAttributeView _stair;
		public UIDownpipeAttributeView _downpipe;

		public static UIAttributeView CreateInstance()
		{
			return (UIAttributeView)UIPackage.CreateObject("Design", "AttributeView");
		}

		public override void ConstructFromXML(XML xml)
		{
			// base.ConstructFromXML must come first. It creates the controllers and children that
			// the index lookups below read, and without it those lookups would fail.
			base.ConstructFromXML(xml);

			// Controllers and children are indexed separately: controller 0 is _AttributeCtr while
			// child 0 is the background graph. The two lists therefore shift independently when
			// the layout changes.
			_AttributeCtr = GetControllerAt(0);
			_bg = (GGraph)GetChildAt(0);
			_vertex = (UIVertexAttribute)GetChildAt(1);
			_decoration = (UIDecorationAttributeView)GetChildAt(2);
			_flume = (UIFlumeAttributeView)GetChildAt(3);
			_customFlowPath = (UICustomFlowPathAttribute)GetChildAt(4);
			_customTexture = (UICustomTextureAttribute)GetChildAt(5);
			_environment = (UIEnvironmentAttributeView)GetChildAt(6);
			_liang = (UILiangAttributeView)GetChildAt(7);
			_plane = (UIPlaneAttributeView)GetChildAt(8);
			_wall = (UIWallAttributeView)GetChildAt(9);
			_dimension = (UIDimensionAttributeView)GetChildAt(10);
			_line = (UILineAttributeView)GetChildAt(11);
			_vtext = (UIVTextAttributeView)GetChildAt(12);
			_textDimension = (UITextDimensionAttributeView)GetChildAt(13);
			_stair = (UIStairAttributeView)GetChildAt(14);
			_downpipe = (UIDownpipeAttributeView)GetChildAt(15);
		}
	}
}
