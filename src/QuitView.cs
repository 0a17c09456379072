/*
 * Offers close, save and quit from the design screen. Save closes the view first, then dispatches
 * a Store event carrying the current house. Quit clears the cached house and dispatches the
 * return-home event without closing this view. Close only closes.
 */
using Design;
using FairyGUI;
using Ctrl = Design.UIQuitView;
using SunHouse.Bean;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home.Event;

internal class QuitView : BaseView
{
    private Ctrl _view;

    protected override GComponent GetUIInstance()
    {
        return _view;
    }

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");
        Design.DesignBinder.BindAll();
        _view = Ctrl.CreateInstance();
        GRoot.inst.AddChild(_view);
        _view._btnClose.onClick.Add(() =>
        {
            CloseView();
        });
        _view._btnSave.onClick.Add(() =>
        {
            CloseView();
            App.Dispatch(new SunHouseEvent(SunHouseEvent.Type.Store, SunHouseBean.Cur()));
        });
        _view._btnQuit.onClick.Add(() =>
        {
            App.Data.SunHouseData.ClearCacheHouse();
            App.Dispatch(new TurnHomeEvent(TurnHomeEvent.Type.TURNHOME));
        });
        AddMask(0.4f, true);
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

    }
}
