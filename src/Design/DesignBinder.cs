/*
 * Tells FairyGUI's UIObjectFactory which generated C# class to build for each listed package item
 * URL, in one static pass, so that items are created as those classes rather than as plain
 * GComponent, GButton or GLabel objects. Each generated class then fills its public fields in
 * ConstructFromXML by looking up children and controllers by index. BindAll has to run before any
 * of these items is created, including items built as children of other components. The
 * CreateInstance methods cast the result of UIPackage.CreateObject to the generated type, and that
 * cast throws if the mapping is not yet in place.
 */
using FairyGUI;

namespace Design
{
	/// <summary>
	/// Holds no state and only has an empty constructor. All the work is in the static BindAll, so
	/// callers never need an instance.
	/// </summary>
	public class DesignBinder
	{
		public DesignBinder()
		{
		}

		/// <summary>
		/// Makes one SetPackageItemExtension call per mapping, 95 in all. Each call pairs a URL
		/// with a Type, and the factory later creates that Type in place of the default object for
		/// the item. Each listed Type must therefore derive from the item's component type and be
		/// constructible without arguments. The calls do not read each other's results, so their
		/// order does not matter as long as all of them finish before the first item is created.
		/// </summary>
		public static void BindAll()
		{
			// A literal URL must match the item's URL in the loaded package exactly. This call
			// does not detect a mismatch: the item is simply created without the generated class,
			// and later casts to that class fail.
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzon8q5xmh0", typeof(UIDimensionOffsetRotation));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzon8t5258", typeof(UIDecorationItem));
			UIObjectFactory.SetPackageItemExtension(UIComboBox2_popup.URL, typeof(UIComboBox2_popup));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonbiz36s", typeof(UIScrollBar2D));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonbpx868", typeof(UIInsertComboBox_popup));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzond6n458", typeof(UIHeightView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzondyyt2h", typeof(UIToolView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzoneb08mgj", typeof(UIDimensionFontSize));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzoneb08mgq", typeof(UIfontColorComb_popup));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonedbxmdd", typeof(UIXCEditView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonedbxmde", typeof(UIXCTmpItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonedbxmdf", typeof(UIXCParamView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonedbxmdg", typeof(UIXCParamInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzoneiafmdw", typeof(UIStairAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzoneqjxmc1", typeof(UISkyView));
			UIObjectFactory.SetPackageItemExtension(UIButtonEnvironmentItem.URL, typeof(UIButtonEnvironmentItem));
			UIObjectFactory.SetPackageItemExtension(UIButtonSkyListItem.URL, typeof(UIButtonSkyListItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonfrxmmef", typeof(UILogoBar));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonfxx1mdn", typeof(UILivePhotographView));
			UIObjectFactory.SetPackageItemExtension(UIBiaoZhuInput.URL, typeof(UIBiaoZhuInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzong0ocme6", typeof(UIDownpipeAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzong4anmdq", typeof(UIModePanel));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzong5kj1b", typeof(UIVertexScaleSetting));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonggiymbw", typeof(UIEnvironmentView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonggiymbz", typeof(UIRoofTypeComboBox_popup));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzongiam4q", typeof(UIVertexAttribute));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzongiam4r", typeof(UILiangAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzongiam4s", typeof(UIPlaneAttributeView));
			// UIAttributeView's ConstructFromXML casts its children 1 to 15 to fifteen separate
			// panel classes, such as UIVertexAttribute and UIWallAttributeView. Each of those is
			// registered on its own line here, so dropping any one of those lines breaks the
			// construction of the whole view, not only that child.
			UIObjectFactory.SetPackageItemExtension(UIAttributeView.URL, typeof(UIAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzoni7dt64", typeof(UIWallTypeView));
			UIObjectFactory.SetPackageItemExtension(UICustomPathModelView.URL, typeof(UICustomPathModelView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzoni7dt66", typeof(UIYaoxianParView));
			UIObjectFactory.SetPackageItemExtension(UICreateComp.URL, typeof(UICreateComp));
			UIObjectFactory.SetPackageItemExtension(UIBiaozhuCom.URL, typeof(UIBiaozhuCom));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonizztmat", typeof(UIYaoxianInputmm));
			UIObjectFactory.SetPackageItemExtension(UIChoseModeList.URL, typeof(UIChoseModeList));
			UIObjectFactory.SetPackageItemExtension(UIAttributeInput.URL, typeof(UIAttributeInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonj4zg55", typeof(UILineAttributeView));
			UIObjectFactory.SetPackageItemExtension(UICustomFlowPathAttribute.URL, typeof(UICustomFlowPathAttribute));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonjgj0me3", typeof(UILiangMatItem));
			UIObjectFactory.SetPackageItemExtension(UIComboBox1_popup.URL, typeof(UIComboBox1_popup));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonk3hp1v", typeof(UIScrollBar1_V));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonkb8h6p", typeof(UIEnvironmentAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonklat18", typeof(UIReportInfoView));
			UIObjectFactory.SetPackageItemExtension(UIChangeVTextMatView.URL, typeof(UIChangeVTextMatView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonkybrmdx", typeof(UIVTextMaterialPanel));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonkybrmdy", typeof(UITextureItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonkybrme0", typeof(UIvtextattribute));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonlc8xmdm", typeof(UIFooter));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonlcyxmc9", typeof(UIWindowsItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonlcyxmcb", typeof(UIDingCom));
			// UICreateRoofParamPanel casts four of its children to UIInputmm, which is registered
			// further down. Line order here is irrelevant, provided BindAll completes before the
			// panel is built.
			UIObjectFactory.SetPackageItemExtension(UICreateRoofParamPanel.URL, typeof(UICreateRoofParamPanel));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonlldm5k", typeof(UIFlumeAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonm5ex64", typeof(UIDimensionAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonmckkmcf", typeof(UIVTextStyleItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonn52s5", typeof(UIInputmm));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonn7gm5c", typeof(UIDecorationAttributeView));
			UIObjectFactory.SetPackageItemExtension(UIArrowButton.URL, typeof(UIArrowButton));
			UIObjectFactory.SetPackageItemExtension(UIChangeMatView.URL, typeof(UIChangeMatView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzono2502a", typeof(UIMatItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonobrqmgf", typeof(UIdownpipeRotate));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonobrqmgg", typeof(UIdownpipeOffset));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonpbnx6i", typeof(UITextDimensionAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonq7bi4u", typeof(UIWallAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqchc6l", typeof(UILeftListItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqchc6m", typeof(UICustomTextureAttribute));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqdm5mdq", typeof(UIStairsExtentInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqjc23r", typeof(UIDrawTmpItem));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqjc23s", typeof(UIDrawTmpParamView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqoqg6q", typeof(UICustomTextureListView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqoqg6r", typeof(UIScrollBar3D));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonqrgwmdl", typeof(UIQuitView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonr9ukd", typeof(UISettingView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonrhta5i", typeof(UITool3d));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonrhta5j", typeof(UITool2d));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonrod8mcc", typeof(UIPlaneAttributeViewPlane));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonrod8mcd", typeof(UIPlaneAttributeViewTop));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonrod8mce", typeof(UIPlaneAttribute1));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonswh65y", typeof(UINewHouseView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonu8qn6h", typeof(UITextDimension));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonv5ecmdg", typeof(UIenvironmentAttributeInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonwvhdme1", typeof(UIStairChangeParamView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamcg", typeof(UIVTextAttributeView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamch", typeof(UIVTextInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamct", typeof(UIDecorationRotate));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamd1", typeof(UIDecorationScale));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamd2", typeof(UIVTextSize));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamd3", typeof(UIVTextThick));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxenamd4", typeof(UIVTextRotate));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonxxh0mgw", typeof(UIXiaoguo));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzony2a762", typeof(UIHuCountView));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonynylmdl", typeof(UIStairsParam));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonynylmdm", typeof(UIStairsParamInput));
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonz2hkme4", typeof(UIStairMatItem));
			// After this last call every mapping is in place. Objects created from the package
			// before BindAll keep their default types, and a later BindAll does not change objects
			// that already exist.
			UIObjectFactory.SetPackageItemExtension("ui://rsjfxzonzadzmd6", typeof(UIfongStyleComb_popup));
		}
	}
}
