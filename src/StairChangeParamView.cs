/*
 * Builds the stair parameter panel with a mask, a close button and six material buttons. It keeps
 * the stair passed to UpdateView in _stair for those handlers.
 */
using Design;
using FairyGUI;
using Ctrl = Design.UIStairChangeParamView;

public class StairChangeParamView : BaseView
{
    private Ctrl _view;
    private StairsBean _stair;

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");
        Design.DesignBinder.BindAll();
        _view = Ctrl.CreateInstance();
        GRoot.inst.AddChild(_view);

        AddMask(0, true);
        _view._BtnClose.onClick.Add(CloseView);
        _view._btnRollMat1.onClick.Add(RollMat1);
        _view._btnRollMat2.onClick.Add(RollMat2);
        _view._btnRollMat3.onClick.Add(RollMat3);
        _view._btnStairMat1.onClick.Add(StairMat1);
        _view._btnStairMat2.onClick.Add(StairMat2);
        _view._btnStairMat3.onClick.Add(StairMat3);
    }

    private void RollMat1(EventContext context)
    {
        
    }

    private void RollMat2(EventContext context)
    {
    }

    private void RollMat3(EventContext context)
    {
    }

    private void StairMat1(EventContext context)
    {
    }

    private void StairMat2(EventContext context)
    {
    }

    private void StairMat3(EventContext context)
    {
    }

    protected override GComponent GetUIInstance()
    {
        return _view;
    }

    /// <summary>
    /// Only stores the reference, replacing any earlier stair; the widgets on screen are not
    /// updated by this call.
    /// </summary>
    public void UpdateView(StairsBean stair)
    {
        _stair = stair;
    }

}
