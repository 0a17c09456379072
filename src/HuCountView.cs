/*
 * Asks for a count, defaulting to 3, and on the create button passes it to the callback given to
 * SetOnCreate before closing.
 */
using FairyGUI;
using Design;
using System;
using Ctrl = Design.UIHuCountView;
using Assets.Scripts.App.Core;

internal class HuCountView : BaseView
{
    private Ctrl _view;
    private Action<int> _onCreate;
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
        AddMask(0.4f, true);
        _view._txtCount._input.text = "3";
        _view._btnCreate.onClick.Add(OnCreate);
        base.Awake();
    }

    public void SetOnCreate(Action<int> onCreate)
    {
        _onCreate = onCreate;
    }

    private void OnCreate(EventContext context)
    {
        // The view closes in every case; a missing callback, or a count of zero or less, only
        // skips the call.
        if (_onCreate != null)
        {
            var count = UnitConversion.convertInt(_view._txtCount._input.text);
            if (count > 0)
                _onCreate.Invoke(count);
        }
        CloseView();
    }

    protected override void Start()
    {
        base.Start();
    }
}
