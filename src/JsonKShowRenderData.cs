/*
 * Serializable render record with a list of path strings, a width and a height; the parameterless
 * constructor starts an empty list, the other keeps the caller's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class JsonKShowRenderData
{

    [SerializeField]
    public List<string> path;

    [SerializeField]
    public float width;

    [SerializeField]
    public float height;

    public JsonKShowRenderData()
    {
        path = new List<string>();

    }

    public JsonKShowRenderData(List<string> _path, float _width, float _height)
    {
        path = _path;
        width = _width;
        height = _height;

    }
}
