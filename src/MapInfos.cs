/*
 * Keeps the map lists and the record for each map. Each GALSARENMapInfo gets a new Guid both on
 * creation and on copy. NextMapID picks a MapID above every ID already in a list, and DeleteFiles
 * removes the five files that share the map's name, either from the JSON folder or from the
 * current project's subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

///<summary>
///用于描述图纸集合的类.分两块。一块是dll中嵌入样例的。一块是本地文件夹。
///由于是顺序id，引入guid。
///</summary>
[Serializable]
public class GALSARENMapDB
{
	public List<GALSARENMapInfo> LocalMapList; // 已废弃的字段
	public List<GALSARENMapInfo> LocalProjectMapList; // 项目中的图纸list

	public GALSARENMapDB()
	{
		LocalMapList = new List<GALSARENMapInfo>();

		LocalProjectMapList = new List<GALSARENMapInfo>();
	}
}

/// <summary>
/// 用于描述图纸集合中的各个图元
/// </summary>
[Serializable]
public class GALSARENMapInfo
{
	private Guid guid;
	public string MapName; // 图纸名称
	public int MapID; // 从1开始
	public string dateTime; // 图纸的保存时间
	public bool selected; // 图纸是否被选中

	public bool isProject; // 如果是项目中的图纸，那么就需要知道路径

	public GALSARENMapInfo()
	{
		isProject = false;
		Guid = Guid.NewGuid();
	}

	/// <summary>
	/// 为复制生成的copy函数
	/// </summary>
	/// <param name="mapInfo"></param>
	public GALSARENMapInfo(GALSARENMapInfo mapInfo)
	{
		// A copy is treated as a distinct map: it gets a fresh Guid and starts unselected, while
		// name, ID, time and isProject come from the source.
		Guid = Guid.NewGuid();
		MapName = mapInfo.MapName;
		MapID = mapInfo.MapID;
		dateTime = mapInfo.dateTime;
		selected = false;
		isProject = mapInfo.isProject;
	}

	/// <summary>
	/// 图纸加入列表时取的图纸ID：一个列表中的图纸ID各不相同（订单页按它记每张图纸的樘数与备注）
	/// </summary>
	public static int NextMapID(List<GALSARENMapInfo> list)
	{
		// An empty list gives 1; otherwise the result is the highest ID plus one. For example, IDs
		// 1, 4 and 2 give 5, and gaps are never refilled.
		return list.Count == 0 ? 1 : list.Max(m => m.MapID) + 1;
	}

	/// <summary>
	/// 图纸ID。在上传服务端时候用
	/// </summary>
	public Guid Guid
	{
		get { return guid; }
		set { guid = value; }
	}

	/// <summary>
	/// 图纸ID对应的字符串
	/// </summary>
	public string GuidString
	{
		get { return guid.ToString(); }
	}

	/// <summary>
	/// 删除本地图纸所有相关的文件
	/// </summary>
	public void DeleteFiles()
	{
		string folderPath = Assets.Scripts.Comm.VirtualCCHelper.JsonFolderPath;
		if (isProject)
		{
			//把这个地址换为实际的项目地址
			folderPath = folderPath + "/" + Assets.Scripts.Comm.VirtualCCHelper.currentProjectCategory.getSubDirName() + "/";
		}
		// For a MapName of A, the files are A, A.png, AL.png, ACCData and AWHData inside
		// folderPath. FileInfo.Delete does nothing for a file that does not exist.
		string fullJsonName = folderPath + MapName;
		string fullPngName = folderPath + MapName + ".png";
		string fullPngLName = folderPath + MapName + "L.png";
		string fullCCDataName = folderPath + MapName + "CCData";
		string fullWHDataName = folderPath + MapName + "WHData";

		FileInfo fi = new FileInfo(fullJsonName);
		fi.Delete();

		FileInfo fi2 = new FileInfo(fullPngName);
		fi2.Delete();

		FileInfo fi3 = new FileInfo(fullPngLName);
		fi3.Delete();

		FileInfo fi4 = new FileInfo(fullCCDataName);
		fi4.Delete();

		FileInfo fi5 = new FileInfo(fullWHDataName);
		fi5.Delete();
	}
}
