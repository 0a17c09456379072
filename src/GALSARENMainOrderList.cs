/*
 * Stores the list of orders for the local order file. Each GALSARENMainOrderItem is built from the
 * header of a CustomerOrderMapper, with its design list starting empty and orderID starting as an
 * empty string.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 用于保存订单集合文件
/// </summary>
[Serializable]
public class GALSARENMainOrderDB
{
	public List<GALSARENMainOrderItem> LocalMainOrderList;

	public GALSARENMainOrderDB()
	{
		LocalMainOrderList = new List<GALSARENMainOrderItem>();
	}
}

/// <summary>
/// 订单文件。同时用于保存服务器目录文件和本地文件ccorder。定义到CommClass更合理
/// </summary>
[Serializable]
public class GALSARENMainOrderItem
{
	public string guid;
	public string customer_name;

	public string customer_phone;

	public string customer_addr;

	public string create_time;

	public int agency_id;

	public string orderID;

	//需要取出文件的地址。
	[UnityEngine.SerializeField]
	public List<RtnJsonItem> CustomerDesignGuidList;

	/// <summary>
	/// Reads only CustomerOrderData, so both the mapper and its CustomerOrderData must be non-null;
	/// the mapper's design list is not copied. create_time becomes text with the date and the time
	/// joined by three spaces.
	/// </summary>
	public GALSARENMainOrderItem(CustomerOrderMapper customerOrderMapper)
	{
		guid = customerOrderMapper.CustomerOrderData.guid;
		customer_name = customerOrderMapper.CustomerOrderData.customer_name;

		customer_phone = customerOrderMapper.CustomerOrderData.customer_phone;

		customer_addr = customerOrderMapper.CustomerOrderData.customer_addr;

		create_time = customerOrderMapper.CustomerOrderData.create_time.ToString("yyyy-MM-dd   HH:mm:ss");

		agency_id = customerOrderMapper.CustomerOrderData.agency_id;

		orderID = string.Empty;

		CustomerDesignGuidList = new List<RtnJsonItem>();
	}
}
