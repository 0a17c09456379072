/*
 * Sets up the StrangeIoC context that both CC scenes use. addCoreComponents swaps in a
 * signal-aware command binder. mapBindings then ties the two init signals to commands, pairs each
 * view type with a mediator and registers the shared signals. Launch then dispatches both init
 * signals, so their commands run whichever scene CCBootstrap starts in.
 */
using UnityEngine;
using strange.extensions.context.impl;
using Assets.Scripts.Signals;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using Assets.Scripts.Controllers;
using Assets.Scripts.Views;

/// <summary>
/// Context of the door/window designer app (the UGUI "mobile CC" scenes: the main scene with its
/// projects, drawings and orders, and the designer scene). Its twin for the sunroom is CCSHContext.
/// </summary>
public class CCContext : MVCSContext
{
    /// <summary>
    /// The base constructor adds the core components and maps the bindings, and under the default
    /// startup flags it also launches the context, so nothing is needed here.
    /// </summary>
    public CCContext(MonoBehaviour contextView) : base(contextView)
    { }

    /// <summary>
    /// This runs after addCoreComponents, so commandBinder is already the SignalCommandBinder.
    /// </summary>
    protected override void mapBindings()
    {
        base.mapBindings();
        #region 指令映射
        // Once() unbinds each command after its first dispatch, so a repeated MS_Init or
        // MS_Main_Init in the same context runs no command again.
        commandBinder.Bind<MS_Init>().To<CCCommand>().Once();
        commandBinder.Bind<MS_Main_Init>().To<CCMainCommand>().Once();
        #endregion

        #region 视图映射
        // 绘图场景
        mediationBinder.Bind<CCCenterView>().To<CCCenterMediator>();
        // When a listed view registers with the context, the binder creates the paired mediator,
        // injects it and calls its OnRegister. A view type missing from these lists gets no
        // mediator. The left menu reuses the sunroom base class but is paired with the designer's
        // own mediator.
        mediationBinder.Bind<CCLeftMenuMgrView>().To<CCLeftMenuMgrMediator>();
        mediationBinder.Bind<CCRayCastView>().To<CCRayCastMediator>();
        mediationBinder.Bind<CCShowModeView>().To<CCShowModeMediator>();
        mediationBinder.Bind<CCCaptureCameraView>().To<CCCaptureCameraViewMediator>();
        mediationBinder.Bind<CCMessageCenterView>().To<CCMessageCenterMediator>();
        mediationBinder.Bind<CCBarView>().To<CCBarMediator>();
        mediationBinder.Bind<CCArcBarView>().To<CCArcBarMediator>();

        // Each element kind in the drawing has its own view and mediator pair, so a new kind needs
        // its own line here.
        mediationBinder.Bind<CCOpeEleView>().To<CCOpeEleMediator>();
        mediationBinder.Bind<CCOpeEleFrameView>().To<CCOpeEleFrameMediator>();
        mediationBinder.Bind<CCOpeEleFramePolygonView>().To<CCOpeEleFramePolygonMediator>();
        mediationBinder.Bind<CCOpeEleBarView>().To<CCOpeEleBarMediator>();
        mediationBinder.Bind<CCOpeEleGlassView>().To<CCOpeEleGlassMediator>();
        mediationBinder.Bind<CCOpeEleFlyScreenView>().To<CCOpeEleFlyScreenMediator>();
        mediationBinder.Bind<CCOpeEleGlassLeafView>().To<CCOpeEleGlassLeafMediator>();
        mediationBinder.Bind<CCOpeEleScreenLeafView>().To<CCOpeEleScreenLeafMediator>();
        mediationBinder.Bind<CCOpeEleLeafInLeafView>().To<CCOpeEleLeafInLeafMediator>();
        mediationBinder.Bind<CCOpeEleDoubleGlassLeafView>().To<CCOpeEleDoubleGlassLeafMediator>();
        mediationBinder.Bind<CCOpeEleDoubleScreenLeafView>().To<CCOpeEleDoubleScreenLeafMediator>();
        mediationBinder.Bind<CCOpeEleGlassSashView>().To<CCOpeEleGlassSashMediator>();
        mediationBinder.Bind<CCOpeEleScreenSashView>().To<CCOpeEleScreenSashMediator>();
        mediationBinder.Bind<CCOpeEleGlassFoldLeafView>().To<CCOpeEleGlassFoldLeafMediator>();
        mediationBinder.Bind<CCOpeEleSecurityFrameView>().To<CCOpeEleSecurityFrameMediator>();
        mediationBinder.Bind<CCOpeEleWallView>().To<CCOpeEleWallMediator>();
        mediationBinder.Bind<CCOpeEleUniformView>().To<CCOpeEleUniformMediator>();
        mediationBinder.Bind<CCOpeEleUniformGlassView>().To<CCOpeEleUniformGlassMediator>();

        // For example, CCModificationMgrMediator's OnRegister calls the view's Init and then
        // subscribes to MS_AutoModi and MS_DoubleClicked.
        mediationBinder.Bind<CCModificationMgrView>().To<CCModificationMgrMediator>();
        mediationBinder.Bind<CCUIBackgroundView>().To<CCUIBackgroundMediator>();
        mediationBinder.Bind<CCUIFrameView>().To<CCUIFrameMediator>();
        mediationBinder.Bind<CCUIFrameAView>().To<CCUIFrameAMediator>();
        mediationBinder.Bind<CCUIFrameBEWView>().To<CCUIFrameBEWMediator>();
        mediationBinder.Bind<CCUIFrameTRView>().To<CCUIFrameTRMediator>();
        mediationBinder.Bind<CCUIFrameSAView>().To<CCUIFrameSAMediator>();
        mediationBinder.Bind<CCUIFrameCAView>().To<CCUIFrameCAMediator>();
        mediationBinder.Bind<CCUIFrameCASView>().To<CCUIFrameCASMediator>();
        mediationBinder.Bind<CCUIFrameTFView>().To<CCUIFrameTFMediator>();
        mediationBinder.Bind<CCUIFrameUCView>().To<CCUIFrameUCMediator>();
        mediationBinder.Bind<CCUIFrameAncillaryView>().To<CCUIFrameAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameBEWAncillaryView>().To<CCUIFrameBEWAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameTRAncillaryView>().To<CCUIFrameTRAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameSAAncillaryView>().To<CCUIFrameSAAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameCAAncillaryView>().To<CCUIFrameCAAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameCASAncillaryView>().To<CCUIFrameCASAncillaryMediator>();
        mediationBinder.Bind<CCUIBarView>().To<CCUIBarMediator>();
        mediationBinder.Bind<CCUIBarAncillaryView>().To<CCUIBarAncillaryMediator>();
        mediationBinder.Bind<CCUIGlassView>().To<CCUIGlassMediator>();
        mediationBinder.Bind<CCUILeafView>().To<CCUILeafMediator>();
        mediationBinder.Bind<CCUILeafInLeafView>().To<CCUILeafInLeafMediator>();
        mediationBinder.Bind<CCUIDoubleLeafView>().To<CCUIDoubleLeafMediator>();
        mediationBinder.Bind<CCUIBaseSashView>().To<CCUIBaseSashMediator>();
        mediationBinder.Bind<CCUIFoldLeafView>().To<CCUIFoldLeafMediator>();
        mediationBinder.Bind<CCUIJoinBarView>().To<CCUIJoinBarMediator>();
        mediationBinder.Bind<CCUICornerBarGroupView>().To<CCUICornerBarGroupMediator>();
        mediationBinder.Bind<CCUIWallView>().To<CCUIWallMediator>();
        mediationBinder.Bind<CCUISecurityFrameView>().To<CCUISecurityFrameMediator>();
        mediationBinder.Bind<CCUILocalDBView>().To<CCUILocalDBMediator>();
        mediationBinder.Bind<CCUISaveView>().To<CCUISaveMediator>();
        mediationBinder.Bind<CCOrderPriceView>().To<CCOrderPriceMediator>();

        // 主场景：图纸、项目、订单、设置
        mediationBinder.Bind<CCMainView>().To<CCMainMediator>();
        // The main scene's views share this context; a binding whose view is not in the loaded
        // scene is never triggered.
        mediationBinder.Bind<CCMapsMgrView>().To<CCMapsMgrMediator>();
        mediationBinder.Bind<CCMapDBView>().To<CCMapDBMediator>();
        mediationBinder.Bind<CCLocalDataView>().To<CCLocalDataMediator>();
        mediationBinder.Bind<CCMainConfirmView>().To<CCMainConfirmMediator>();
        mediationBinder.Bind<CCMainGetnameView>().To<CCMainGetnameMediator>();
        mediationBinder.Bind<CCMainImportView>().To<CCMainImportMediator>();
        mediationBinder.Bind<CCMainMoveToView>().To<CCMainMoveToMediator>();
        mediationBinder.Bind<CCMainNoticeView>().To<CCMainNoticeMediator>();
        mediationBinder.Bind<CCMainOrderListView>().To<CCMainOrderListMediator>();
        mediationBinder.Bind<CCMainProjectInfoView>().To<CCMainProjectInfoMediator>();
        mediationBinder.Bind<CCMainRenameView>().To<CCMainRenameMediator>();
        mediationBinder.Bind<CCMineView>().To<CCMineMediator>();
        mediationBinder.Bind<CCAboutView>().To<CCAboutMediator>();
        mediationBinder.Bind<CCOrderListView>().To<CCOrderListMediator>();
        mediationBinder.Bind<CCUITotalOrderView>().To<CCUITotalOrderMediator>();
        mediationBinder.Bind<CCSettingView>().To<CCSettingMediator>();
        mediationBinder.Bind<CCSunHouseSettingView>().To<CCSunHouseSettingMediator>();
        mediationBinder.Bind<TelviMexsMgrView>().To<TelviMexsMgrMediator>();
        mediationBinder.Bind<TelviMexDBView>().To<TelviMexDBMediator>();
        #endregion

        #region 注入映射
        // Singletons, so every mediator shares one instance of each signal.
        injectionBinder.Bind<MS_CommandCtr>().ToSingleton();
        injectionBinder.Bind<MS_UpdateBar>().ToSingleton();
        injectionBinder.Bind<MS_UpdateLeaf>().ToSingleton();
        injectionBinder.Bind<MS_LoadModel>().ToSingleton();
        injectionBinder.Bind<MS_Message>().ToSingleton();
        // MS_AutoModi carries a string name, and MS_DoubleClicked carries nothing. Code that
        // dispatches either reaches the same instance CCModificationMgrMediator listens on.
        injectionBinder.Bind<MS_AutoModi>().ToSingleton();
        injectionBinder.Bind<MS_ResetDrawTool>().ToSingleton();
        injectionBinder.Bind<MS_DoubleClicked>().ToSingleton();
        injectionBinder.Bind<MS_BackgroundClicked>().ToSingleton();
        injectionBinder.Bind<MS_Return>().ToSingleton();

        injectionBinder.Bind<MS_Main_DataLoad>().ToSingleton();
        injectionBinder.Bind<MS_Main_RemotoDataLoad>().ToSingleton();
        injectionBinder.Bind<MS_Main_DataFilter>().ToSingleton();
        injectionBinder.Bind<MS_Main_ProjectDataFilter>().ToSingleton();
        injectionBinder.Bind<MS_Main_ProjectDataLoad>().ToSingleton();
        #endregion
    }

    protected override void addCoreComponents()
    {
        // The base call must come first because it makes the default ICommandBinder binding;
        // unbinding before it would leave that default in place.
        base.addCoreComponents();
        // As in AnySignalContext, the default binder is replaced before mapBindings, so signals can
        // be bound to commands.
        injectionBinder.Unbind<ICommandBinder>();
        // ToSingleton keeps one binder per context, so the commandBinder property and any injected
        // ICommandBinder hold the same bindings.
        injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
    }

    /// <summary>
    /// 绑定完成后发出初始化信号（绘图场景 MS_Init，主场景 MS_Main_Init）。
    /// </summary>
    public override void Launch()
    {
        // base.Launch fires the context's start event before the init signals go out.
        base.Launch();
        // MS_Init is not in the injection list. The SignalCommandBinder registers a bound signal
        // type as a singleton on its own, so this GetInstance returns the instance the command
        // listens on.
        Signal signalInit = injectionBinder.GetInstance<MS_Init>();
        signalInit.Dispatch();
        // This is dispatched right after MS_Init on the same launch, with each command running at
        // most once per context.
        Signal signalMainInit = injectionBinder.GetInstance<MS_Main_Init>();
        signalMainInit.Dispatch();
    }
}
