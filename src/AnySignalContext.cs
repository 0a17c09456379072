/*
 * Sets up a StrangeIoC MVCS context whose commands are bound to signals, then dispatches
 * MS_AnyInit after the base launch finishes.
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

public class AnySignalContext : MVCSContext
{
    public AnySignalContext(MonoBehaviour contextView) : base(contextView)
    { }


    protected override void addCoreComponents()
    {
        base.addCoreComponents();
        // Unbinding the default binder first lets SignalCommandBinder fill the ICommandBinder
        // slot, so commandBinder maps signal types to commands.
        injectionBinder.Unbind<ICommandBinder>();
        injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
    }

    public override void Launch()
    {
        base.Launch();
        Signal signalInit = injectionBinder.GetInstance<MS_AnyInit>();
        signalInit.Dispatch();
        //MVC框架context类的Launch方法中会进行信号的初始化
    }


}
