/*
 * Scene entry point, a ContextView whose inspector-assigned objects, UI input components, views
 * and cameras are copied into static fields of VirtualSunHouseHelper during Awake. Only after that
 * does it create the CCSHContext, which maps bindings and dispatches the init signal. The copy
 * comes first so that code run during context startup, and any later code reading the helper,
 * finds these references already set. A field left unassigned in the inspector is copied as null.
 */
using UnityEngine;
using strange.extensions.context.impl;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;

public class SunHouseBootstrap : ContextView
{


    /// <summary>
    /// Scene objects dragged in through the inspector; Awake republishes them unchanged on the
    /// helper.
    /// </summary>
    public GameObject RootGroup;
    public GameObject BackgroundPanel;

    public GameObject ResetConfirmObject;
    public GameObject SaveConfirmObject;


    public GameObject GUIArcUniform;

    public GameObject ModiBarObject;

    public GameObject ModiLeafObject;

    public GameObject ModiFoldableLeafObject;

    public GameObject FoldableOptionsObject;

    //双开扇
    public GameObject ModiDoubleLeafObject;
    public GameObject ModiBarAncillaryObject;
    public GameObject ModiFrameBarObject;
    public GameObject ModiPosPointObject;
    public GameObject ModiFrameValueObject;
    public GameObject ModiGlassObject;
    public GameObject ModiSashsGlassObject;

    public GameObject CameraThreeObject;

    /// <summary>
    /// UI input components, handed to the helper alongside the objects above.
    /// </summary>
    public EventSystem UIEventSystem;
    public GraphicRaycaster UIGraphicRaycaster;



    /// <summary>
    /// Scene instances of views, also published on the helper. This is separate from the mediator
    /// wiring, which CCSHContext sets up per view type.
    /// </summary>
    public CCSHCenterView CCCenterView;
    public CCSHShowModeView CCShowModeView;
    public CCOpeEleSunHouseView CCOpeEleSunHouseView;
    public CCSHCaptureView CCcaptureCameraView;

    public Camera CameraTwo;
    public Camera CameraThree;

    public SunHouseBootstrap()
    {
        
    }

    void Awake()
    {
        // Because these are static assignments, the references of one bootstrap are visible
        // program-wide, and another bootstrap's Awake would overwrite them.
        VirtualSunHouseHelper.RootGroup = RootGroup;
        VirtualSunHouseHelper.BackgroundPanel = BackgroundPanel;
        VirtualSunHouseHelper.ResetConfirmObject = ResetConfirmObject;
        VirtualSunHouseHelper.SaveConfirmObject = SaveConfirmObject;

        VirtualSunHouseHelper.GUIArcUniform = GUIArcUniform;
        VirtualSunHouseHelper.ModiBarObject = ModiBarObject;
        VirtualSunHouseHelper.ModiLeafObject = ModiLeafObject;
        VirtualSunHouseHelper.ModiFoldableLeafObject = ModiFoldableLeafObject;

        VirtualSunHouseHelper.FoldableOptionsObject = FoldableOptionsObject;
        VirtualSunHouseHelper.ModiDoubleLeafObject = ModiDoubleLeafObject;
        VirtualSunHouseHelper.ModiBarAncillaryObject = ModiBarAncillaryObject;
        VirtualSunHouseHelper.ModiFrameBarObject = ModiFrameBarObject;
        VirtualSunHouseHelper.ModiPosPointObject = ModiPosPointObject;
        VirtualSunHouseHelper.ModiFrameValueObject = ModiFrameValueObject;
        VirtualSunHouseHelper.ModiGlassObject = ModiGlassObject;

        VirtualSunHouseHelper.CameraThreeObject = CameraThreeObject;

        VirtualSunHouseHelper.UIEventSystem = UIEventSystem;
        VirtualSunHouseHelper.UIGraphicRaycaster = UIGraphicRaycaster;

        VirtualSunHouseHelper.CCCenterView = CCCenterView;
        VirtualSunHouseHelper.CCShowModeView = CCShowModeView;
        VirtualSunHouseHelper.CCOpeEleSunHouseView = CCOpeEleSunHouseView;
        // The inspector field CCcaptureCameraView is published under the helper name
        // CCCaptureView.
        VirtualSunHouseHelper.CCCaptureView = CCcaptureCameraView;

        VirtualSunHouseHelper.CameraTwo = CameraTwo;
        VirtualSunHouseHelper.CameraThree = CameraThree;

        VirtualSunHouseHelper.ModiGlassObject = ModiGlassObject;
        VirtualSunHouseHelper.ModiSashsGlassObject = ModiSashsGlassObject;

        // This is built last, after every static is set. Creating the context with this view runs
        // its binding and launch sequence, during which CCSHInitCommand executes.
        context = new CCSHContext(this);
    }
}
