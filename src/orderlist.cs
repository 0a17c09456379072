/*
 * Local lists for users, orders and setting options. GALSARENOrderInfo.DeleteFiles removes the
 * single order file named after the order. GALSARENSettingDB keeps open-way items both as flat
 * lists and as dictionaries grouped by shanShu; fillDict rebuilds the dictionaries and
 * SyncSettingDB writes the settings to the config file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
///用于保存用户列表
/// </summary>
[Serializable]
public class UserDB
{
	public List<CCUserInfo> UserList;

	public UserDB()
	{
		UserList = new List<CCUserInfo>();
	}
}

/// <summary>
/// 用户信息
/// </summary>
[Serializable]
public class CCUserInfo
{
	public int Id; // 从0开始

	public string Name;
	public string TelePhone;
	public string Address;
}


/// <summary>
///用于保存订单列表
/// </summary>
[Serializable]
public class GALSARENOrderDB
{
	public List<GALSARENOrderInfo> LocalOrderList;

	public GALSARENOrderDB()
	{
		LocalOrderList = new List<GALSARENOrderInfo>();
	}
}

/// <summary>
/// 一个订单代表着一个json文件和跟json文件里面的图形有关的元素。
/// </summary>
[Serializable]
public class GALSARENOrderInfo
{
	public int mapId; // 从0开始
	public string OrderName; // 等于map名字
	public string OrderTime; // 等于map的保存日期
	public CustomerOrderData customerOrderData;

	public CCOrderStatus OrderStatus;

	public string guid; // 这个跟服务端通信有用。查询有辨别意义

	public string CCOrderID; // 跟服务端通信用。同时为0代表没有订单。大于0代表已经上传过了

	/// <summary>
	/// 删除本地订单所有相关的文件
	/// </summary>
	public void DeleteFiles()
	{
		string folderPath = Assets.Scripts.Comm.VirtualCCHelper.OrderFolderPath;
		string fullOrderName = folderPath + OrderName;

		// Removes only the file at OrderFolderPath plus OrderName, and a missing file raises no
		// error.
		FileInfo fi = new FileInfo(fullOrderName);
		fi.Delete();
	}
}

/// <summary>
///用于保存并朔梯选项
/// </summary>
[Serializable]
public class GALSARENOpenWayItem
{
	public string shanShu;
	public string Name;
}

/// <summary>
/// 配置类文件。施工要求，并梯，朔梯，轨道长度等信息保存在这里
/// </summary>
[Serializable]
public class GALSARENSettingDB
{
	public List<GALSARENOpenWayItem> boShanList;
	public List<GALSARENOpenWayItem> shaShanList;
	public Dictionary<string, List<GALSARENOpenWayItem>> boShanDict;
	public Dictionary<string, List<GALSARENOpenWayItem>> shaShanDict;

	public GALSARENSettingDB()
	{
		boShanList = new List<GALSARENOpenWayItem>();
		shaShanList = new List<GALSARENOpenWayItem>();

		boShanDict = new Dictionary<string, List<GALSARENOpenWayItem>>();
		shaShanDict = new Dictionary<string, List<GALSARENOpenWayItem>>();
	}

	/// <summary>
	/// 完成list构建Dcit之前的准备工作
	/// </summary>
	public void fillDict()
	{
		// Clearing first means fillDict can run repeatedly without duplicating entries. Items keep
		// their list order within each group: shanShu values 2, 2 and 3 give key 2 with the first
		// two items and key 3 with the third. A null shanShu throws ArgumentNullException.
		boShanDict.Clear();
		foreach (GALSARENOpenWayItem bsItem in this.boShanList)
		{
			string shanShu = bsItem.shanShu;
			if (boShanDict.ContainsKey(shanShu))
			{
				List<GALSARENOpenWayItem> bsList = boShanDict[shanShu];
				bsList.Add(bsItem);
			}
			else
			{
				List<GALSARENOpenWayItem> bsList = new List<GALSARENOpenWayItem>();
				bsList.Add(bsItem);
				boShanDict.Add(shanShu, bsList);
			}
		}

		// Groups shaShanList into shaShanDict by the same rules.
		shaShanDict.Clear();
		foreach (GALSARENOpenWayItem ssItem in shaShanList)
		{
			string shanShu = ssItem.shanShu;
			if (shaShanDict.ContainsKey(shanShu))
			{
				List<GALSARENOpenWayItem> ssItemList = shaShanDict[shanShu];
				ssItemList.Add(ssItem);
			}
			else
			{
				List<GALSARENOpenWayItem> ssItemList = new List<GALSARENOpenWayItem>();
				ssItemList.Add(ssItem);
				shaShanDict.Add(shanShu, ssItemList);
			}
		}
	}

	/// <summary>
	/// 同步文件取到内存
	/// </summary>
	public void SyncSettingDB()
	{
		if (Assets.Scripts.Comm.VirtualCCHelper.SettingDB != null)
		{
			// Rebuilds the shared instance's dictionaries from its lists before serializing; this
			// acts on VirtualCCHelper.SettingDB, not on this instance.
			Assets.Scripts.Comm.VirtualCCHelper.SettingDB.fillDict();
			string json = JsonUtility.ToJson(Assets.Scripts.Comm.VirtualCCHelper.SettingDB);

			string jsonFile = Assets.Scripts.Comm.VirtualCCHelper.ConfigFolderPath + Assets.Scripts.Comm.VirtualCCHelper.LocalSettingFileName;
			// Overwrites the settings file in ConfigFolderPath with the UTF-8 JSON; nothing is
			// written while SettingDB is null.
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
