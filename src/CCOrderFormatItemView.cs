/*
 * Shows one order-format field, a label plus either a dropdown of fixed choices or a free input
 * field, and writes whatever the user picks back into the order_format it was given.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CCOrderFormatItemView : MonoBehaviour
{
    private order_format _orderFormat;
    public GameObject NameTextGameObject;
    public GameObject ValueInputFieldGameObject;
    public GameObject DropDownObjectValue;
    private Dropdown dropdownValue;

    //尺寸数据下拉菜单
    private Dictionary<int, string> dropDownDic = new Dictionary<int, string>();

    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        //获取控件
        dropdownValue = DropDownObjectValue.GetComponent<Dropdown>();
        //注册订单表单下拉菜单事件
        dropdownValue.onValueChanged.AddListener(DoDropDownValue);


        ValueInputFieldGameObject.GetComponent<InputField>().onValueChanged.AddListener(OnInputFieldValue);
    }

    /// <summary>
    /// Choices come from combox_list split on ';'. An empty list still splits into one empty
    /// string, so the length check on combox_list is what shows the input field instead. Example:
    /// "1200;1500" gives the options 1200 and 1500 and presets the value to 1200.
    /// </summary>
    public void initItem(order_format orderFormat)
    {
        _orderFormat = orderFormat;

        NameTextGameObject.GetComponent<Text>().text = _orderFormat.label;


        string[] numbers = _orderFormat.combox_list.Split(';');

        if (numbers.Length > 0 && _orderFormat.combox_list.Length > 0)
        {
            dropdownValue.options.Clear();
            ValueInputFieldGameObject.SetActive(false);
            DropDownObjectValue.SetActive(true);
            int v = 0;
            foreach (var item in numbers)
            {
                if (v == 0)
                {
                    _orderFormat.value = item;
                }
                Dropdown.OptionData optionData = new Dropdown.OptionData();
                optionData.text = item;
                dropdownValue.options.Add(optionData);
                dropDownDic.Add(v++, item);
            }
            dropdownValue.RefreshShownValue();
        }
        else
        {
            ValueInputFieldGameObject.SetActive(true);
            DropDownObjectValue.SetActive(false);
        }
    }

    /// <summary>
    /// Indexes not in dropDownDic are ignored; otherwise the option text is stored as the format's
    /// value.
    /// </summary>
    private void DoDropDownValue(int arg0)
    {
        if (dropDownDic.ContainsKey(arg0))
        {
            _orderFormat.value = dropDownDic[arg0];
        }
    }

    /// <summary>
    /// Every edit replaces the value, so it always holds the field's current text.
    /// </summary>
    private void OnInputFieldValue(string value)
    {
        _orderFormat.value = value;
    }
}
