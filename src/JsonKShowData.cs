/*
 * Serializable pair of a type name and a data string, stored exactly as given.
 */
using System;
using UnityEngine;

[System.Serializable]
public class JsonKShowData{

    [SerializeField]
    public string typeName;

    [SerializeField]
    public string jsonData;

    public JsonKShowData(string _typeName, string _jsonData)
    {
        typeName = _typeName;

        jsonData = _jsonData;
    }
}
