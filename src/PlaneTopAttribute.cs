/*
 * Handles the top-plane panel: roof creation by type, and an insert operation chosen by a combobox
 * with a numeric value. Every handler acts on the SunHousePlaneBean set by Update.
 */
using Assets.Scripts.App.Core;
using Design;
using FairyGUI;
using SunHouse.Bean;
using System;

public class PlaneTopAttribute
{
    private PlaneAttribute _planeParent;
    public SunHousePlaneBean SunHousePlaneBean;

    public PlaneTopAttribute(PlaneAttribute planeParent)
    {
        _planeParent = planeParent;
        View()._btnCreateRoof.onClick.Add(OnCreateRoofBtnClick);
        View()._btnInsert.onClick.Add(Insert);
        View()._insertCombox.onChanged.Add(ChangeEndStatus);
        View()._txtInsert.GetChild("input").asTextInput.restrict = "(.*)";
    }

    public UIPlaneAttributeViewTop View()
    {
        return _planeParent.View()._ding;
    }

    private void ChangeEndStatus(EventContext context)
    {
        // Index 0 selects suffix state 0 on the insert input, and every other index selects state
        // 1.
        int index = View()._insertCombox.selectedIndex;

        //添加文字类单位时改变单位
        if (index == 0)
        {
            View()._txtInsert._houzhuiCtr.selectedIndex = 0;
            return;
        }
        else
        {
            View()._txtInsert._houzhuiCtr.selectedIndex = 1;
        }
    }

    public void OnCreateRoofBtnClick()
    {

        // Roof types 0, 2 and 3 dispatch the same direction event and carry the index, so the
        // listener can tell them apart. Type 1 opens CreateRoofParamView with the bean instead.
        // Other indices do nothing.
        int index = View()._combRoofType.selectedIndex;
        switch (index)
        {
            case 0:
                App.Dispatch(new ShowCreateRoofDirectionEvent(ShowCreateRoofDirectionEvent.Type.ShowDirection, SunHousePlaneBean, index));
                break;
            case 1:
                //追线屋顶
                CreateRoofParamView view = UIManager<CreateRoofParamView>.ShowView();
                view.ZhuiRoofParam.PlaneBean = SunHousePlaneBean;
                view.ShowZhuiRoofParam();
                break;
            case 2:
                App.Dispatch(new ShowCreateRoofDirectionEvent(ShowCreateRoofDirectionEvent.Type.ShowDirection, SunHousePlaneBean, index));
                break;
            case 3:
                App.Dispatch(new ShowCreateRoofDirectionEvent(ShowCreateRoofDirectionEvent.Type.ShowDirection, SunHousePlaneBean, index));
                break;

        }
    }

    private void Insert(EventContext context)
    {

        int index = View()._insertCombox.selectedIndex;
        // The 0 to 3 inclusive range is checked only for index 0. For example, 2.5 passes, while
        // 3.2 shows a message and nothing is dispatched. Other indices send any value.
        float value = UnitConversion.convertFloat(View()._txtInsert._input.text);
        //缩放才判断值
        if (index == 0)
        {
            if (value < 0 || value > 3)
            {
                App.ShowMsg("请输入0到3之间的数字（包括0和3）");
                return;
            } 

        }

        App.Dispatch(new InsertEvent(InsertEvent.Type.ScalePlane, SunHousePlaneBean, index, value));
    }

    public void Update(SunHousePlaneBean sunHousePlaneBean)
    {

        SunHousePlaneBean = sunHousePlaneBean;


    }
}
