/*
 * Order shapes: CustomerOrderMapper pairs one CustomerOrderData header with its list of
 * CustomerDesignData entries, and each design carries its own attribute list. Binary parts such as
 * content, ContentImage, topview_data and thumb are byte arrays, while JsonContent is text.
 */
using System;
using System.Collections.Generic;

///<sumary>
///新的C#类用于表示联系人，对应JSON格式的一个对象
///</sumary>
[Serializable]
public class CustomerOrderMapper
{
	[UnityEngine.SerializeField]
	public CustomerOrderData CustomerOrderData;

	[UnityEngine.SerializeField]
	public List<CustomerDesignData> CustomerDesignList;
}

[Serializable]
public class CustomerOrderData
{
	public int id;  // 图纸ID

	public string guid; // orderData guid

	public string customer_name; // 客户姓名

	public string customer_phone; // 客户电话

	public string customer_addr; // 客户地址

	/// <summary>
	/// GALSARENMainOrderItem formats this value as text when it is copied.
	/// </summary>
	public DateTime create_time; // 创建时间

	public int agency_id; // 经销商id

	public string handler;
}


[Serializable]
public class CustomerDesignData
{
	public int id;

	public string guid;

	public string name;

	public string thumb_url;

	public byte[] content;

	public string JsonContent;

	public byte[] ContentImage;

	public byte[] topview_data;

	public double priority; // 窗户在订单中显示的顺序

	public int order_id;

	public int script_id;

	public int price;

	public string productName;

	public string color;

	public string addon;

	public string glass;

	public string note;

	public byte[] thumb;

	public string no;

	public double height;

	public double width;

	public string location;

	public int count;

	/// <summary>
	/// Attribute rows for this design. Each row carries its own design_id, and nothing here checks
	/// that value against id.
	/// </summary>
	[UnityEngine.SerializeField]
	public List<cc_customer_design_attr> DesignAttrList;
}

[Serializable]
public class cc_customer_design_attr
{
	public int Id;
	public int design_id;
	public string label;
	public string name;
	public string value;
	/// <summary>
	/// Each attribute price is a double, while the design's own price is an int.
	/// </summary>
	public double price;
	public string english;
	public string value_english;

}
