/*
 * Builds the roof-parameter panel in FairyGUI, fills default values and limits input fields to
 * digits. On submit it reads the fields for the roof type chosen by _roofTypeCtr, divides them by
 * 1000 and checks that they are positive. It then dispatches a CreateRoofEvent carrying one of
 * four parameter objects. Awake must run first, since it creates both the view and those objects.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using Assets.Scripts.App.Module.Design;
using UnityEngine;
using MathNet.Numerics.LinearAlgebra.Complex;
using MathNet.Numerics.LinearAlgebra.Double;
using SunHouse.Bean;

public class CreateRoofParamView : BaseView
{
    

    /// <summary>
    /// Each parameter object is created once in Awake and reused: every submit overwrites its
    /// fields and dispatches the same instance, so a holder of an earlier reference sees later
    /// edits.
    /// </summary>
    private HuRoofParam huRoofParam;
    private PoRoofParam poRoofParam;
    private RenZhiRoofParam renzhiRoofParam;
    private ZhuiRoofParam zhuiRoofParam;
    public UICreateRoofParamPanel view;

    /// <summary>
    /// ui界面
    /// </summary>
    public UICreateRoofParamPanel View
    {
        get { return view; }
        set { view = value; }
    }

    public HuRoofParam HuRoofParam
    {
        get => huRoofParam;
        set => huRoofParam = value;
    }

    public PoRoofParam PoRoofParam
    {
        get => poRoofParam;
        set => poRoofParam = value;
    }

    public RenZhiRoofParam RenZhiRoofParam
    {
        get => renzhiRoofParam;
        set => renzhiRoofParam = value;
    }

    public ZhuiRoofParam ZhuiRoofParam
    {
        get => zhuiRoofParam;
        set => zhuiRoofParam = value;
    }


    protected override GComponent GetUIInstance()
    {
        return view;
    }

    protected override void Awake()
    {
        // The package must be added and the binder run before CreateInstance, so the panel can be
        // built from that package as the generated class.
        UIPackage.AddPackage("UI/Design");
        DesignBinder.BindAll();
        view = UICreateRoofParamPanel.CreateInstance();
        

        GRoot.inst.AddChild(view);
        // Index 0 gets a default height of 600 and indexes 1 to 3 get 1000; any other index leaves
        // the field untouched. This handler covers later changes, and the switch below applies the
        // same defaults for the index already selected.
        view._roofTypeCtr.onChanged.Add((() =>
        {
            switch (view._roofTypeCtr.selectedIndex)
            {
                case 0:
                    view._roofHightInputField._input.text = "600";
                    break;
                case 1:
                    view._roofHightInputField._input.text = "1000";
                    break;
                case 2:
                    view._roofHightInputField._input.text = "1000";
                    break;
                case 3:
                    view._roofHightInputField._input.text = "1000";
                    break;
            }
        }));


        switch (view._roofTypeCtr.selectedIndex)
        {
            case 0:
                view._roofHightInputField._input.text = "600";
                break;
            case 1:
                view._roofHightInputField._input.text = "1000";
                break;
            case 2:
                view._roofHightInputField._input.text = "1000";
                break;
            case 3:
                view._roofHightInputField._input.text = "1000";
                break;
        }

        view._huRoofSuoJinInputField._input.text = "700";
        view._huHeightInputField._input.text = "200";

        // The pattern admits only digits, so no decimal point or minus sign can be typed and every
        // value is a whole number.
        view._roofHightInputField._input.restrict = "[0-9]";
        view._huRoofSuoJinInputField._input.restrict = "[0-9]";
        view._huHeightInputField._input.restrict = "[0-9]";
        view._renziRoofTopLength._input.restrict = "[0-9]";

        view._btnSub.onClick.Add(OnSub);
        view._btnCancel.onClick.Add(OnCancel);

        huRoofParam = new HuRoofParam();
        zhuiRoofParam = new ZhuiRoofParam();
        poRoofParam = new PoRoofParam();
        renzhiRoofParam = new RenZhiRoofParam();
    }

    /// <summary>
    /// 创建 弧形屋顶
    /// </summary>
    public void OnCreateHuRoof()
    {
        // With a field reading 600, and convertFloat returning 600, RoofHeight becomes 0.6.
        huRoofParam.RoofHeight = UnitConversion.convertFloat(view._roofHightInputField._input.text)/1000 ;
        huRoofParam.HuRoofSuoJin = UnitConversion.convertFloat(view._huRoofSuoJinInputField._input.text)/1000 ;
        huRoofParam.HuHeight = UnitConversion.convertFloat(view._huHeightInputField._input.text)/1000 ;

        // Checks run in order, and the first failure shows a message and returns without
        // dispatching. Fields already assigned stay on the object.
        if (huRoofParam.RoofHeight <= 0)
        {
            App.ShowMsg("顶高度小于或等于0，创建失败！请输入正确的参数");
            return;
        }

        if (huRoofParam.HuRoofSuoJin <= 0)
        {
            App.ShowMsg("缩进距离小于或等于0，创建失败！请输入正确的参数");
            return;
        }

        if (huRoofParam.HuHeight <= 0)
        {
            App.ShowMsg("弧高度小于或等于0，创建失败！请输入正确的参数");
            return;
        }

        App.Dispatch(new CreateRoofEvent(
            CreateRoofEvent.Type.CreateHuRoof, huRoofParam));
    }   

    /// <summary>
    /// 创建 锥形屋顶
    /// </summary>
    public void OnCreateZhuiRoof()
    {
        zhuiRoofParam.RoofHeight = UnitConversion.convertFloat(view._roofHightInputField._input.text)/1000 ;
        if (zhuiRoofParam.RoofHeight <= 0)
        {
            App.ShowMsg("顶高度小于或等于0，创建失败！请输入正确的参数");
            return;
        }
        
        
        App.Dispatch(new CreateRoofEvent(
            CreateRoofEvent.Type.CreateZhuiRoof, zhuiRoofParam));
    }

    /// <summary>
    /// 创建人字屋顶
    /// </summary>
    public void OnCreateRenZhiRoof()
    {
        // RoofLength is not checked, so zero or an empty field still goes out with the event.
        renzhiRoofParam.RoofLength = UnitConversion.convertFloat(view._renziRoofTopLength._input.text)/ 1000;
        renzhiRoofParam.RoofHeight = UnitConversion.convertFloat(view._roofHightInputField._input.text)/ 1000;
        if (renzhiRoofParam.RoofHeight <= 0)
        {
            App.ShowMsg("顶高度小于或等于0，创建失败！请输入正确的参数");
            return;
        }
      
        App.Dispatch(new CreateRoofEvent(
            CreateRoofEvent.Type.CreateRenZhiRoof, renzhiRoofParam));
    }

    /// <summary>
    /// 创建破屋顶
    /// </summary>
    public void OnCreatePoRoof()
    {
        poRoofParam.RoofHeight = UnitConversion.convertFloat(view._roofHightInputField._input.text)/1000 ;
        if (poRoofParam.RoofHeight <= 0)
        {
            App.ShowMsg("高度小于或等于0，创建失败！请输入正确的参数");
            return;
        }
        
        
        App.Dispatch(new CreateRoofEvent(
            CreateRoofEvent.Type.CreatePoRoof, poRoofParam));
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnCancel()
    {
        // The panel is only hidden, not removed, and can be shown again.
        view.visible = false;
    }
    
    public void OnSub()
    {
        // The selected index picks the builder; an index outside 0 to 3 builds nothing.
        switch (view._roofTypeCtr.selectedIndex)
        {
            case 0:
                OnCreateHuRoof();
                break;
            case 1:
                OnCreateZhuiRoof();
                break;
            case 2:
                OnCreatePoRoof();
                break;
            case 3:
                OnCreateRenZhiRoof();
                break;
            default:
                break;
        }
        // The panel hides even when a check has failed and a message is showing.
        view.visible = false;
    }

    public void ShowHuRoofParam()
    {
        // When the index actually changes, the onChanged handler from Awake resets the height
        // field to that type's default.
        view._roofTypeCtr.selectedIndex = 0;
    }

    public void ShowZhuiRoofParam()
    {
        view._roofTypeCtr.selectedIndex = 1;
    
    }

    public void ShowPoRoofParam()
    {
        view._roofTypeCtr.selectedIndex = 2;
    }


    public void ShowRenzhiRoofParam()
    {
        view._roofTypeCtr.selectedIndex = 3;
    }
}
