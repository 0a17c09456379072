/*
 * Configures the StrangeIoC context for the sun house scene. It swaps in a signal-aware command
 * binder, maps three signals to commands, pairs each view type with a mediator, and registers
 * several shared signals and a window service as singletons. On launch it dispatches MS_AnyInit,
 * which reaches CCSHInitCommand through the mapping made in mapBindings. The binder swap in
 * addCoreComponents has to be in place before mapBindings, because every command mapping there is
 * keyed on a signal type.
 */
using UnityEngine;
using strange.extensions.context.impl;
using Assets.Scripts.Signals;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using Assets.Scripts.Controllers;
using strange.extensions.mediation.api;
using Assets.Scripts.Views;
using Assets.Scripts.Service;
using Assets.Scripts.Interface;

public class CCSHContext : MVCSContext
{
    public CCSHContext(MonoBehaviour contextView) : base(contextView)
    { }

    protected override void mapBindings()
    {
        base.mapBindings();
        #region 指令映射
        // Once() drops this mapping after its first dispatch, so CCSHInitCommand runs a single
        // time even if MS_AnyInit is dispatched again. The save and return-to-house mappings below
        // stay bound and run on every dispatch.
        commandBinder.Bind<MS_AnyInit>().To<CCSHInitCommand>().Once();
        commandBinder.Bind<MS_AnySave>().To<CCSHSaveCommand>();
        commandBinder.Bind<MS_AnyReturnToHouse>().To<CCSHReturnToHouseCommand>();
        #endregion

        #region 视图映射
        // Each pair tells the mediation binder to create the named mediator and attach it when an
        // instance of that view type registers with this context.
        mediationBinder.Bind<CCSHCenterView>().To<CCSHCenterMediator>();
        mediationBinder.Bind<CCOpeEleSunHouseView>().To<CCOpeEleSunHouseMediator>();
        mediationBinder.Bind<CCSHRayCastView>().To<CCSHRayCastMediator>();
        mediationBinder.Bind<CCSHTopManagerView>().To<CCSHTopManagerMediator>();
        mediationBinder.Bind<CCSHCaptureView>().To<CCSHCaptureMediator>();
        mediationBinder.Bind<CCSHProductSeriousView>().To<CCSHProductSeriousMediator>();

        mediationBinder.Bind<CCSHOpeEleView>().To<CCSHOpeEleMediator>();
        mediationBinder.Bind<CCOpeEleAnyFrameView>().To<CCOpeEleAnyFrameMediator>();

        mediationBinder.Bind<CCOpeEleAnyBarView>().To<CCOpeEleAnyBarMediator>();
        mediationBinder.Bind<CCOpeEleAnySingleDrawView>().To<CCOpeEleAnySingleDrawMediator>();
        mediationBinder.Bind<CCOpeEleAnyGalsarenDrawBaseView>().To<CCOpeEleAnyGalsarenDrawBaseMediator>();
        mediationBinder.Bind<CCOpeEleAnyUniformView>().To<CCOpeEleAnyUniformMediator>();
        mediationBinder.Bind<CCOpeEleCompletionGlassView>().To<CCOpeEleCompletionGlassMediator>();

        mediationBinder.Bind<CCOpeEleUniformBevelEdgeBarView>().To<CCOpeEleUniformBevelEdgeBarMediator>();
        mediationBinder.Bind<CCOpeEleAnySashView>().To<CCOpeEleAnySashMediator>();
        mediationBinder.Bind<CCOpeEleAnyFoldableLeafView>().To<CCOpeEleAnyFoldableLeafMediator>();
        mediationBinder.Bind<CCSHUIFoldableOptionsView>().To<CCSHUIFoldableOptionMediator>();


        mediationBinder.Bind<CCOpeEleArcUniformView>().To<CCOpeEleArcUniformMediator>();


        mediationBinder.Bind<CCSHUIBarView>().To<CCSHUIBarMediator>();
        mediationBinder.Bind<CCSHUIBarAncillaryView>().To<CCSHUIBarAncillaryMediator>();
        mediationBinder.Bind<CCSHUIFrameBarView>().To<CCSHUIFrameBarMediator>();
        mediationBinder.Bind<CCSHUIAnyLeafView>().To<CCSHUIAnyLeafMediator>();
        mediationBinder.Bind<CCSHUIAnyFoldableLeafView>().To<CCSHUIAnyFoldableLeafMediator>();
        mediationBinder.Bind<CCSHUIFrameValueView>().To<CCSHUIFrameValueMediator>();
        mediationBinder.Bind<CCSHUIAnyDoubleLeafView>().To<CCSHUIAnyDoubleLeafMediator>();
        mediationBinder.Bind<CCSHUIBackgroundView>().To<CCSHUIBackgroundMediator>();

        mediationBinder.Bind<CCSHLeftMenuMgrView>().To<CCSHLeftMenuMgrMediator>();
        mediationBinder.Bind<CCSHModificationMgrView>().To<CCSHModificationMgrMediator>();
        mediationBinder.Bind<CCSHShowModeView>().To<CCSHShowModeMediator>();
        mediationBinder.Bind<CCUIAnyPosPointView>().To<CCUIAnyPosPointMediator>();
        mediationBinder.Bind<CCSHUIAnyGlassView>().To<CCSHUIAnyGlassMediator>();
        mediationBinder.Bind<CCSHUIAnyGlassSashsView>().To<CCSHUIAnyGlassSashsMediator>();

        #endregion

        #region 注入映射

        // These signals have no command mapping, so they are bound here directly. ToSingleton
        // gives every injection point the same instance, which is what lets a dispatch in one
        // mediator or command reach listeners added in another.
        injectionBinder.Bind<MS_AnyCommandCtr>().ToSingleton();
        injectionBinder.Bind<MS_AnyUpdateBar>().ToSingleton();
        injectionBinder.Bind<MS_AnyAutoModi>().ToSingleton();
        injectionBinder.Bind<MS_AnyResetDrawTool>().ToSingleton();
        injectionBinder.Bind<MS_AnyDoubleClicked>().ToSingleton();
        injectionBinder.Bind<MS_AnyBackgroundClicked>().ToSingleton();
        injectionBinder.Bind<MS_AnyReturn>().ToSingleton();

        // Anything injecting IWindowService shares one WindowService instance for the life of this
        // context.
        injectionBinder.Bind<IWindowService>().To<WindowService>().ToSingleton();


        #endregion



    }

    protected override void addCoreComponents()
    {
        base.addCoreComponents();
        // This is the same swap as in AnySignalContext. The default binder is unbound first so
        // that ICommandBinder resolves to SignalCommandBinder, which keys commands on signal
        // types.
        injectionBinder.Unbind<ICommandBinder>();
        injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
    }

    public override void Launch()
    {
        base.Launch();
        // base.Launch runs first so all mappings exist. The signal comes from the injection
        // binder, which holds the instance the command binder keyed CCSHInitCommand to.
        Signal signalInit = injectionBinder.GetInstance<MS_AnyInit>();
        signalInit.Dispatch();
    }
}
