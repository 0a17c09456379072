/*
 * Response carrying end-user price formulas, with code held as a string. Each script_money_enduser
 * holds formula strings like script_money in order_item.cs, but adds customer_id and has
 * enable_condition in place of print_condition.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 这个类包含报价公式的解析结果，以及报价公式需要用到的参数，这些参数来自于1，产品的参数 2，变参数（某些参数是经常变的）
/// </summary>
[Serializable]
public class CCAgentPriceResponse
{
	[UnityEngine.SerializeField]
	public string code;
	[UnityEngine.SerializeField]
	public string message;
	[UnityEngine.SerializeField]
	public List<script_money_enduser> data;
}

[Serializable]
public class script_money_enduser
{
	public int id;
	public int script_id;
	public int customer_id;
	public string name; // 报价公式的名称，这个是用在显示时候
	public string price;//单价公式
	public string quantity; // 数量公式
	public string discount; // 优惠公式
	public string unit; // 报价单位公式
	public string enable_condition;
	public int priority;
	public string note; // 公式注释
	public int calc_method; // 计算的公式类型 array | key
}
