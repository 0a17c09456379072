/*
 * Defines serializable data types. LabelInfo stores a dimension label as two rounded endpoints and
 * a value, InfoGroup collects labels, and JsonSunRoomData wraps one object's JSON text together
 * with its type name and id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Assets.Scripts.Comm;

//自定义c#类型
[System.Serializable]
public class LabelInfo
{
    public Vector3 p0M;
    public Vector3 p1M;

    public float valueMM;

    public LabelInfo(Vector3 p0, Vector3 p1, float value)
    {
        p0M = VirtualSunHouseHelper.RoundM(p0);
        p1M = VirtualSunHouseHelper.RoundM(p1);
        // Formatting with MMAccuracy and parsing the result back trims the value to the precision
        // that format keeps, and both steps use the current culture.
        valueMM = float.Parse(value.ToString(VirtualSunHouseHelper.MMAccuracy));
    }
}

[System.Serializable]
public class InfoGroup
{
    [SerializeField]
    public List<LabelInfo> labelInfoList;

    public InfoGroup()
    {
        // Starts empty, so callers can add labels without a null check.
        labelInfoList = new List<LabelInfo>();
    }
}

[System.Serializable]
public class JsonSunRoomData {
    //类型名
    [SerializeField]
    public string typeName;
    //类型转化后的json串
    [SerializeField]
    public string jsonData;
    //每个类对应唯一id
    [SerializeField]
    public string guidString;

    public JsonSunRoomData(string _typeName, string _guidString, string _jsonData)
    {
        typeName = _typeName;
        guidString = _guidString;
        jsonData = _jsonData;
    }
}
