/*
 * Category and product records. The product and project category containers each have a Sync
 * method that serializes the shared VirtualCCHelper copy with JsonUtility and overwrites a file in
 * the config folder. The project category also builds the subfolder name that
 * GALSARENMapInfo.DeleteFiles uses. ProductInfoKS groups one product's order formats with two
 * kinds of price formula.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 产品类别
/// </summary>
[Serializable]
public class GALSARENProductCategoryInfoData
{
	public List<GALSARENProductCategoryInfo> ProductCategoryInfoList;

	/// <summary>
	/// The list is not created here, so ProductCategoryInfoList stays null until it is assigned.
	/// </summary>
	public GALSARENProductCategoryInfoData()
	{
	}

	/// <summary>
	/// 同步文件取到内存
	/// </summary>
	public void SyncProductCategory()
	{
		// Writing is skipped while the shared data is null; the instance this method is called on
		// is not what gets written.
		if (Assets.Scripts.Comm.VirtualCCHelper.ProductCategoryInfoData != null)
		{
			string json = JsonUtility.ToJson(Assets.Scripts.Comm.VirtualCCHelper.ProductCategoryInfoData);

			string jsonFile = Assets.Scripts.Comm.VirtualCCHelper.ConfigFolderPath + Assets.Scripts.Comm.VirtualCCHelper.LocalProductCategoryFileName;
			// FileMode.Create replaces any existing file, and the UTF-8 bytes carry no byte-order
			// mark.
			FileStream fs = new FileStream(jsonFile, FileMode.Create);
			byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
			fs.Write(data, 0, data.Length);
			if (fs != null)
			{
				fs.Close();
			}
		}
	}
}

[Serializable]
public class GALSARENProductCategoryInfo
{
	public int Id;
	public int ParentId;
	public string Name;
	/// <summary>
	/// Nullable, so a category can have no priority at all.
	/// </summary>
	public double? priority;
	public List<GALSARENMapInfo> productList;

	public GALSARENProductCategoryInfo()
	{
		this.productList = new List<GALSARENMapInfo>();
	}
}

/// <summary>
/// 项目类别
/// </summary>
[Serializable]
public class GALSARENProjectCategoryInfoData
{
	public List<GALSARENProjectCategoryInfo> ProjectCategoryInfoList;

	public GALSARENProjectCategoryInfoData()
	{
	}

	/// <summary>
	/// 同步文件取到内存
	/// </summary>
	public void SyncProjectCategory()
	{
		// Same pattern as SyncProductCategory, applied to the project category data and its own
		// file name.
		if (Assets.Scripts.Comm.VirtualCCHelper.ProjectCategoryInfoData != null)
		{
			string json = JsonUtility.ToJson(Assets.Scripts.Comm.VirtualCCHelper.ProjectCategoryInfoData);

			string jsonFile = Assets.Scripts.Comm.VirtualCCHelper.ConfigFolderPath + Assets.Scripts.Comm.VirtualCCHelper.LocalProjectCategoryFileName;
			FileStream fs = new FileStream(jsonFile, FileMode.Create);
			byte[] data = System.Text.Encoding.UTF8.GetBytes(json);
			fs.Write(data, 0, data.Length);
			if (fs != null)
			{
				fs.Close();
			}
		}
	}
}

[Serializable]
public class GALSARENProjectCategoryInfo
{
	public int Id;
	public int ParentId;
	public string Name; // 类别的名称
	public string subFolderName; // 类别目录名称

	public string Address;
	public string Telephone;
	public string phone;
	public string email;
	public string fax;
	public string otherInfo;
	public string dateTime;

	public double? priority;
	public List<GALSARENMapInfo> productList;

	public GALSARENProjectCategoryInfo()
	{
		this.productList = new List<GALSARENMapInfo>();
	}

	public string getSubDirName()
	{
		// Joins Name and dateTime with an underscore, writing the time as
		// year-month-day-hour-minute-second separated by hyphens. dateTime is parsed with the
		// current culture, and text that cannot be parsed throws FormatException.
		return string.Format("{0}_{1}", Name, Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd-HH-mm-ss"));
	}
}

[Serializable]
public class ProductInfoData
{
	public List<ProductInfoKS> ProductInfoList;

	public ProductInfoData()
	{
	}
}

[Serializable]
public class ProductInfoKS
{
	public int Id;
	public int ParentId;
	public string Name;
	public double? priority;
	public List<order_format> OrderFormats;
	public List<script_money> ScriptMoney;
	public List<script_money_enduser> ScriptMoneyEndusers;

	/// <summary>
	/// The three lists are not created here, so they stay null until they are assigned.
	/// </summary>
	public ProductInfoKS()
	{
	}
}

[Serializable]
public class order_format
{
	public int id;
	public string script_id;
	public string label;
	public string name;
	public string combox_list;
	public string price_list;
	public string auto_value; // <![CDATA[对应的代表公式]]>
	public string role; // <![CDATA[物料的种类]]>
	public bool? rule_type;
	public double? priority; // <![CDATA[优先级]]>
	public int? editable;     // <![CDATA[是否可编辑]]>
	public int  global_format_id;
	public int is_preval;
	public string value;
}

[Serializable]
public class script_money
{
	public int id;
	public int script_id;
	public string name; // 报价公式的名称，这个是用在显示时候
	public string price;//单价公式
	public string quantity; // 数量公式
	public string discount; // 优惠公式
	public string unit; // 报价单位公式
	public string print_condition;
	public int priority;
	public string note; // 公式注释
	public int calc_method; // 计算的公式类型 array | key
}
