/*
 * Prompts for a height, converts it, passes it to OnConfirm and then hides itself.
 */
using System;
using FairyGUI;
using Design;
using Ctrl = Design.UIHeightView;
using Assets.Scripts.App.Core;

internal class HeightView : BaseView
{
    private Ctrl _view;
    public Action<float> OnConfirm;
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
        base.Awake();

        _view._txtHeight._input.text = 3000 + string.Empty;
        AddMask(0.4f, true);
        _view._btnConfirm.onClick.Add(() =>
        {
            // The input is in thousandths of the result: the default 3000 gives 3.0 and 2500 gives
            // 2.5. Anything below 0.1 after division, such as 50, falls back to 3.0.
            var height = UnitConversion.convertFloat(_view._txtHeight._input.text) / 1000;
            if (height < 0.1f)
            {
                height = 3.0f;
            }
            if (OnConfirm != null)
            {
                OnConfirm.Invoke(height);
            }
            UIManager<HeightView>.HideView();
        });
    }

    protected override void Start()
    {
        base.Start();
    }
}
