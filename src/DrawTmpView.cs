/*
 * Holds the parameter pages for the drawing templates, one per shape, switched by _tmpCtr and the
 * Page constants. Awake fills every field with defaults and wires the buttons. The plus and minus
 * buttons keep the side counts in range. OnCreate reads the current page, divides each entered
 * length by 1000, checks the shape rules and calls the matching creation method. Each creation
 * method dispatches one CreateDrawTmpEvent and hides the view, while a failed check only shows a
 * message and leaves the view open for edits.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

public class DrawTmpView : BaseView
{
	UIDrawTmpParamView _view;
    /// <summary>
    /// Page indexes of _tmpCtr. The Show methods and OnCreate both go by them, so they have to
    /// match the page order of that controller in the UI package.
    /// </summary>
    const int PageDuobianxing = 1;
    const int PageRectangle = 2;
    const int PageLxing = 3;
    const int PageAoxing = 4;
    const int PageTuxing = 5;
    const int PageUnRegular = 6;
    Dictionary<float, string> judgeDic = new Dictionary<float, string>();
    public DrawTmpView()
	{
     
	}

	protected override GComponent GetUIInstance()
	{
		return _view;
	}

	protected override void Awake()
	{
		UIPackage.AddPackage("UI/Design");
		DesignBinder.BindAll();
		_view = UIDrawTmpParamView.CreateInstance();
		GRoot.inst.AddChild(_view);

        // Only these two inputs are limited to digits; the other fields take any text, and their
        // values go through UnitConversion.
        _view._txtLen._input.restrict = "[0-9]";
        _view._txtBianshu._input.restrict = "[0-9]";

        // Defaults are in the entry unit: 5000 here becomes 5 once OnCreate divides by 1000, and 4
        // sides gives a square.
        _view._txtLen._input.text = "5000";
        _view._txtBianshu._input.text = "4";

        _view._rectx1Length._input.text = "6000";
        _view._recty1Length._input.text = "4000";



        _view._lx1Length._input.text = "5000";
        _view._lx2Length._input.text = "2500";
        _view._ly1Length._input.text = "5000";
        _view._ly2Length._input.text = "2500";

        _view._aox1Length._input.text = "5000";
        _view._aox2Length._input.text = "1800";
        _view._aox3Length._input.text = "1800";
        _view._aoy1Length._input.text = "4000";
        _view._aoy2Length._input.text = "1000";

        _view._tux1Length._input.text = "5000";
        _view._tux2Length._input.text = "1800";
        _view._tux3Length._input.text = "1800";
        _view._tuy1Length._input.text = "3000";
        _view._tuy2Length._input.text = "1000";

        // As OnCreate reads them, index 1 is the side length mode and 0 the radius mode, so both
        // polygon pages start in side length mode.
        _view._urparType.selectedIndex = 1;
        _view._urtxtLen._input.text = "3000";
        _view._urtxtBianshu._input.text = "5";
        // Starts with 4 reserved sides out of 5, which is the highest the plus button allows for
        // that count.
        _view._urouttxtBianshu._input.text = "4";
        _view._urextentLength._input.text = "4000";


        
        _view._parType.selectedIndex = 1;

        _view._btnCancel.onClick.Add(OnCancel);
        _view._btnCreate.onClick.Add(OnCreate);
        _view._btnAdd.onClick.Add(OnAdd);
        _view._btnSub.onClick.Add(OnSub);

        _view._urbtnAdd.onClick.Add(OnAddUR);
        _view._urbtnSub.onClick.Add(OnSubUR);

        _view._btnSubURout.onClick.Add(OnSubExt);
        _view._btnAddURout.onClick.Add(OnAddExt);



        // The polygon page is shown until a Show method picks another.
        _view._tmpCtr.selectedIndex = 1;
        base.Awake();
	}


    /// <summary>
    /// The button can lower the reserved count only while it is above 2, so 3 goes to 2 and then
    /// stops.
    /// </summary>
    void OnSubExt(EventContext context)
    {
        int ext = UnitConversion.convertInt(_view._urouttxtBianshu._input.text);
        if (ext <= 2)
        {
            return;
        }
        ext--;
        _view._urouttxtBianshu._input.text = $"{ext}";
    }
    /// <summary>
    /// Raising stops once the reserved count is one below the side count: with 5 sides it can go up
    /// to 4.
    /// </summary>
    void OnAddExt(EventContext context)
    {
        int ext = UnitConversion.convertInt(_view._urouttxtBianshu._input.text);
        int unExt = UnitConversion.convertInt(_view._urtxtBianshu._input.text);

        if (ext == unExt - 1)
        {
            return;
        }
        ext++;
        _view._urouttxtBianshu._input.text = $"{ext}";
    }

    /// <summary>
    /// Lowering stops at 3 sides, and also while the side count is only one above the reserved
    /// count. So with 5 sides and 4 reserved, the count stays at 5.
    /// </summary>
    void OnSubUR(EventContext context)
    {
        int count = UnitConversion.convertInt(_view._urtxtBianshu._input.text);
        if (count < 4)
        {
            return;
        }
        int ext = UnitConversion.convertInt(_view._urouttxtBianshu._input.text);
        if (count  == ext + 1)
        {
            return;
        }
        count--;
        _view._urtxtBianshu._input.text = $"{count}";
    }
    /// <summary>
    /// No upper bound is applied when adding sides.
    /// </summary>
    void OnAddUR(EventContext context)
    {
        int count = UnitConversion.convertInt(_view._urtxtBianshu._input.text);
        count++;

        _view._urtxtBianshu._input.text = $"{count}";
    }


    /// <summary>
    /// The polygon keeps at least 3 sides: 4 goes to 3, while 3 or less is left as is.
    /// </summary>
    private void OnSub(EventContext context)
    {
        int count = UnitConversion.convertInt(_view._txtBianshu._input.text);

        if (count < 4)
        {
            return;
        }
        count--;
        _view._txtBianshu._input.text = $"{count}";
    }

    private void OnAdd(EventContext context)
    {
        int count = UnitConversion.convertInt(_view._txtBianshu._input.text);
        count++;
        
        _view._txtBianshu._input.text = $"{count}";
    }

    /// <summary>
    /// Acts on whichever page _tmpCtr shows. The polygon and rectangle pages are created without
    /// checks; the other pages are checked first.
    /// </summary>
    void OnCreate(EventContext context)
    {
        switch (_view._tmpCtr.selectedIndex)
        {
            case PageDuobianxing:
                // A mode other than 0 or 1 creates nothing and leaves the view open.
                int parType = _view._parType.selectedIndex;
                float len = UnitConversion.convertFloat(_view._txtLen._input.text)/1000;
                int bianshu = UnitConversion.convertInt(_view._txtBianshu._input.text);

                //半径
                if (parType == 0)
                {
                    
                    OncreateDuobianxingByRadius(bianshu, len);
                }
                //边长
                if (parType == 1)
                {
                    
                    OnCreateDuobianxingByBianchang(bianshu, len);
                }



                break;

            case PageUnRegular:

                int urParType = _view._urparType.selectedIndex;
                float urLen = UnitConversion.convertFloat(_view._urtxtLen._input.text)/1000;
                int urBianshu = UnitConversion.convertInt(_view._urtxtBianshu._input.text);
                // The reserved count is checked against the side count inside the creation
                // methods, not here.
                int urExtBianshu = UnitConversion.convertInt(_view._urouttxtBianshu._input.text);
                float extLen = UnitConversion.convertFloat(_view._urextentLength._input.text)/1000;
                //半径
                if (urParType == 0)
                {
                    OnCreateUnRegularByRadius(urBianshu, urLen, urExtBianshu, extLen);
                }
                //边长
                if (urParType == 1)
                {
                    OnCreateUnRegularByBianchang(urBianshu, urLen, urExtBianshu, extLen);
                }



                break;
            case PageRectangle:
                float rectx1 = UnitConversion.convertFloat(_view._rectx1Length._input.text)/1000;
                float recty1 = UnitConversion.convertFloat(_view._recty1Length._input.text)/1000;
                OnCreateRectangle(rectx1, recty1);
                break;
            case PageLxing:
                float lx1 = UnitConversion.convertFloat(_view._lx1Length._input.text)/1000;
                float lx2 = UnitConversion.convertFloat(_view._lx2Length._input.text)/1000;
                float ly1 = UnitConversion.convertFloat(_view._ly1Length._input.text)/1000;
                float ly2 = UnitConversion.convertFloat(_view._ly2Length._input.text)/1000;

                // Each inner length must be strictly shorter than its outer one: lx2 < lx1 and ly2
                // < ly1. The defaults of 5.0 and 2.5 pass on both axes. An X pair of 2.5 and 2.5
                // fails with the X message, and failing on both axes gives the combined message.
                bool judgeAntishrink1 = lx2 >= lx1;
                bool judgeAntishrink2 = ly2 >= ly1;
                if (judgeAntishrink1 || judgeAntishrink2)
                {
                    if (judgeAntishrink1 && !judgeAntishrink2)
                    {
                        App.ShowMsg("X的输入数据有误");
                    }
                    if (judgeAntishrink2 && !judgeAntishrink1)
                    {
                        App.ShowMsg("Y的输入数据有误");
                    }
                    if (judgeAntishrink1 && judgeAntishrink2)
                    {
                        App.ShowMsg("X和Y的输入数据均有误");
                    }

                }
                else
                {
                    if (!judgeAntishrink1 && !judgeAntishrink2)
                    {
                        OnCreateLxing(lx1, lx2, ly1, ly2);
                    }
                }


                break;
            case PageAoxing:
                float aox1 = UnitConversion.convertFloat(_view._aox1Length._input.text)/1000;
                float aox2 = UnitConversion.convertFloat(_view._aox2Length._input.text)/1000;
                float aox3 = UnitConversion.convertFloat(_view._aox3Length._input.text)/1000;
                float aoy1 = UnitConversion.convertFloat(_view._aoy1Length._input.text)/1000;
                float aoy2 = UnitConversion.convertFloat(_view._aoy2Length._input.text)/1000;


                // aox1 must exceed aox2 plus aox3, and aoy1 must exceed aoy2. With the defaults,
                // 5.0 > 1.8 + 1.8 = 3.6 and 4.0 > 1.0, so creation goes ahead.
                bool judgeBulgeAa = aox1 <= aox2 + aox3;
                bool judgeBulgeBb = aoy1 <= aoy2;
                if (judgeBulgeAa || judgeBulgeBb)
                {
                    if (judgeBulgeAa && !judgeBulgeBb)
                    {
                        App.ShowMsg("X的输入数据有误");
                    }
                    if (judgeBulgeBb && !judgeBulgeAa)
                    {
                        App.ShowMsg("Y的输入数据有误");
                    }
                    if (judgeBulgeAa && judgeBulgeBb)
                    {
                        App.ShowMsg("X和Y的输入数据均有误");
                    }
                }
                else
                {
                    if (!judgeBulgeAa && !judgeBulgeBb)
                    {
                        OnCreateAoxing(aox1, aox2, aox3, aoy1, aoy2);
                    }
                }



                break;
            case PageTuxing:
                float tux1 = UnitConversion.convertFloat(_view._tux1Length._input.text)/1000;
                float tux2 = UnitConversion.convertFloat(_view._tux2Length._input.text)/1000;
                float tux3 = UnitConversion.convertFloat(_view._tux3Length._input.text)/1000;
                float tuy1 = UnitConversion.convertFloat(_view._tuy1Length._input.text)/1000;
                float tuy2 = UnitConversion.convertFloat(_view._tuy2Length._input.text)/1000;

                // Only the X values are checked here, tux1 against tux2 plus tux3; the defaults
                // give 5.0 > 3.6. tuy1 and tuy2 pass through unchecked.
                bool judgeTongue = tux1 <= tux2 + tux3;
                if (judgeTongue)
                {
                    App.ShowMsg("X的输入值有误");
                }
                else
                {
                    if (!judgeTongue)
                    {
                        OnCreateTuxing(tux1, tux2, tux3, tuy1, tuy2);
                    }
                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// Only shows a message when num1 is below num2 and returns nothing, so it cannot stop a caller
    /// from going on.
    /// </summary>
    public void Judge(float num1, float num2)
    {
        if (num1 < num2)
        {
            App.ShowMsg("输入数据有误");
        }
    }
    /// <summary>
    /// Each creation method sends one CreateDrawTmpEvent through dispatcher and then hides this
    /// view.
    /// </summary>
    public void OncreateDuobianxingByRadius(int bianshu, float radius)
    {
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateDuobianxingByRadius, bianshu, radius));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateDuobianxingByBianchang(int bianshu, float bianchang)
    {
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateDuobianxingByBianchang, bianshu, bianchang));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateUnRegularByBianchang(int count, float bianchang, int resCount, float extentLength)
    {
        // The side count must be strictly greater than the reserved count. With 5 sides and 5
        // reserved, creation fails, shows the message and keeps the view open; 5 with 4 goes on.
        if (count <= resCount)
        {
            App.ShowMsg("保留边数不能大于或等于边数，创建失败");
            return;
        }


        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateUnRegularByBianchang, count, bianchang, resCount, extentLength));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateUnRegularByRadius(int count, float radius, int resCount, float extentLength)
    {
        if (count <= resCount)
        {
            App.ShowMsg("保留边数不能大于或等于边数，创建失败");
            return;
        }
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateUnRegularByRadius, count, radius, resCount, extentLength));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateRectangle(float length, float height)
    {
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateRectangle, length, height));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateLxing(float outLen, float innerLen, float outWidth, float innerWidth)
    {
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateLxing, outLen, innerLen, outWidth, innerWidth));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateAoxing(float sunLen, float leftLen, float rightLen, float sunHeight, float innerHeight)
    {
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateAoxing, sunLen, leftLen, rightLen, sunHeight, innerHeight));
        UIManager<DrawTmpView>.HideView();
    }
    public void OnCreateTuxing(float sunLen, float leftLen, float rightLen, float sunHeight, float innerHeight)
    {
        dispatcher.Dispatch(new CreateDrawTmpEvent(CreateDrawTmpEvent.Type.CreateTuxing, sunLen, leftLen, rightLen, sunHeight, innerHeight));
        UIManager<DrawTmpView>.HideView();
    }



    /// <summary>
    /// Hides the view without dispatching anything.
    /// </summary>
    void OnCancel(EventContext context)
    {
        UIManager<DrawTmpView>.HideView();
    }

    protected override void Start()
	{
		base.Start();
	}

    /// <summary>
    /// _view is only assigned in Awake, so the view must have gone through Awake first; the callers
    /// in DrawTmpListView call ShowView before this.
    /// </summary>
    public void ShowDuobianxingPar()
    {
        _view._tmpCtr.selectedIndex = PageDuobianxing;
    }

    public void ShowLxingPar()
    {
        _view._tmpCtr.selectedIndex = PageLxing;
    }
    public void ShowRectanglePar()
    {
        _view._tmpCtr.selectedIndex = PageRectangle;
    }
    public void ShowAoxingPar()
    {
        _view._tmpCtr.selectedIndex = PageAoxing;
    }
    public void ShowTuxingPar()
    {
        _view._tmpCtr.selectedIndex = PageTuxing;
    }
    public void ShowUnRegularPar()
    {
        _view._tmpCtr.selectedIndex = PageUnRegular;
    }
}
