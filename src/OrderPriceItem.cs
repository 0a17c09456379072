/*
 * Shows one design attribute as a label and a disabled input field. initItem keeps the attribute,
 * fills both texts and makes the field visible but not interactable. Any value change in the field
 * is written back to the attribute's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderPriceItem : MonoBehaviour
{
    cc_customer_design_attr _orderFormat;

    public GameObject NameTextGameObject;
    public GameObject ValueInputFieldGameObject;


    #region Unity生命周期
    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Use this for initialization
    void Awake()
    {
        // The listener is registered in Awake, which on an active instance runs before initItem is
        // called.
        ValueInputFieldGameObject.GetComponent<InputField>().onValueChanged.AddListener(OnInputFieldValue);
    }
    #endregion


    public void initItem(cc_customer_design_attr orderFormat)
    {
        _orderFormat = orderFormat;

        NameTextGameObject.GetComponent<Text>().text = orderFormat.label;
        ValueInputFieldGameObject.GetComponent<InputField>().text = _orderFormat.value;

        ValueInputFieldGameObject.SetActive(true);

        ValueInputFieldGameObject.GetComponent<InputField>().interactable = false;
    }

    void OnInputFieldValue(string value)
    {
        // Stores the new text into the kept attribute's value field.
        _orderFormat.value = value;
    }
}
