using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;


/// <summary>
/// Stair parameter dialog that builds and fills a StairsBean from UIStairsParam inputs and passes
/// it to SunHouseBean.Cur().AddStairs. Awake loads the Design package, creates the panel, fills
/// default values and wires the buttons; a single StairsBean is created there and reused for the
/// whole dialog. Callers are expected to set the plane, direction and whether screw stairs are
/// allowed (UpdateView, UpdateStairDir, StairTypeControl) before the user confirms.
/// </summary>
public class CreateStairsParView : BaseView
{
    StairsBean stairbean;

    bool canChangeCtr = false;

    public bool isSlope = false;
    UIStairsParam view;
    public UIStairsParam View
    {
        get { return view; }
            set { view = value; }
    }

    public StairsBean StairBean
    {
        get { return stairbean; }
        set { stairbean = value; }
    }
    protected override GComponent GetUIInstance()
    {
        return view;
    }

    protected override void Awake()
    {
        UIPackage.AddPackage("UI/Design");
        DesignBinder.BindAll();
        view = UIStairsParam.CreateInstance();
        GRoot.inst.AddChild(view);
        view._stairsCount._input.text = "5";
        view._ScrewCount._input.text = "20";
        view._ScrewCenter._input.text = "500";
        view._ScrewHeight._input.text = "3000";
        view._ScrewNum._input.text = "1";
        view._UDDirection.selectedIndex = 1;
        view._btnNormalStair.onClick.Add(() =>
        {
            view._StairsType.selectedIndex = 1;
        });
        // Switching to screw stairs is allowed only after StairTypeControl(true) has been called;
        // otherwise a message is shown and the type controller is left unchanged.
        view._btnScrewStair.onClick.Add(ChangeSelect);
        view._btnConfirm.onClick.Add(OnConfirm);
        view._btnClose.onClick.Add(() => { UIManager<CreateStairsParView>.CloseView(); });
        stairbean = new StairsBean();
    }

    void ChangeSelect(EventContext context)
    {
        if(!canChangeCtr)
        {
            App.ShowMsg("只能基于平面创建螺旋楼梯");
            return;
        }
        view._StairsType.selectedIndex = 2;
    }

    /// <summary>
    /// The dialog closes even when CreateStairs rejected the input or left a confirmation pending.
    /// </summary>
    void OnConfirm()
    {
        CreateStairs();
        UIManager<CreateStairsParView>.CloseView();
    }

    void CreateStairs()
    {
        stairbean.StairType = view._StairsType.selectedIndex;
        // Only controller index 1 (normal) and 2 (screw) create stairs; any other index closes the
        // dialog without adding anything.
        switch (stairbean.StairType)
        {
            case 1:
                OnCreateNormalStair();
                break;
            case 2:
                OnCreateScrewStair();
                break;
            default:
                break;
        }
    }

    public void OnCreateNormalStair()
    {
        // A length of 80 or less is rejected unless isSlope is set; a valid length is divided by
        // 1000, so 1200 becomes 1.2.
        if (UnitConversion.convertFloat(view._length._input.text) <= 80 && !isSlope)
        {
            App.ShowMsg("挤出长度过小");
            return;
        }
        stairbean.StairCount = UnitConversion.convertInt(view._stairsCount._input.text);
        stairbean.ExtentLength = UnitConversion.convertFloat(view._length._input.text) / 1000;
        SunHouseBean.Cur().AddStairs(stairbean);
    }

    public void OnCreateScrewStair()
    {
        stairbean.StairCount = UnitConversion.convertInt(view._ScrewCount._input.text);
        stairbean.StairHeight = UnitConversion.convertFloat(view._ScrewHeight._input.text) / 1000;
        stairbean.Center = UnitConversion.convertFloat(view._ScrewCenter._input.text) / 1000;
        stairbean.RollNum = UnitConversion.convertFloat(view._ScrewNum._input.text);
        stairbean.UpOrDown = view._UDDirection.selectedIndex;
        stairbean.LeftOrRight = view._LRDirection.selectedIndex;
        // Input values are divided by 1000 before storing, so the defaults 3000 and 500 become 3
        // and 0.5. Adding is wrapped in an action so it can run either at once or from the
        // dialog's confirm callback.
        System.Action action = () =>
        {
            SunHouseBean.Cur().AddStairs(stairbean);
        };
        // More than 20 steps asks for confirmation first; the default of 20 adds immediately.
        if (stairbean.StairCount > 20)
        {
            App.ShowDilog("楼梯段数过多,继续可能造成卡顿", action, null, "提示");
        }
        else
        {
            action();
        }
    }

    public void UpdateView(SunHousePlaneBean sunHousePlaneBean)
    {
        stairbean.PlaneBean = sunHousePlaneBean;
    }

    public void UpdateStairDir(int dir)
    {
        stairbean.StairDir = dir;
        stairbean.StairDir = dir;
    }

    public void StairTypeControl(bool canChange)
    {
        canChangeCtr = canChange;
    }
}
