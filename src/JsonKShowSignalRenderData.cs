/*
 * Serializable record of one path string with a width and a height, all stored as passed.
 */
using System;
using UnityEngine;
[System.Serializable]

public class JsonKShowSignalRenderData{

    [SerializeField]
    public string path;

    [SerializeField]
    public float width;

    [SerializeField]
    public float height;

    public JsonKShowSignalRenderData(string _path, float _width, float _height)
    {
        path =_path;
        width = _width;
        height = _height;

    }
}
