using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
//多边形类型
public enum FrameGroupEnum
{
    /// <summary>
    /// FramesConfig sets this from the Group attribute. Any group it does not recognise becomes
    /// FrameOther.
    /// </summary>
    FrameThree = 0,//三角形
    FrameFour,//四边形（矩形..）
    FrameFive,//五边形
    FrameSix,//六边形
    FrameArc,//弧形：半圆、圆形、弧形
    FrameOther,//其他（锥形、圆角矩形...）
}
/// <summary>
/// Filled from one XML element. frameTypeName and iconName stay null unless FrameName splits into
/// exactly two parts. FramesConfig never sets gameObject.
/// </summary>
public class FrameItem  {
    
    /// <summary>
    /// 描述相框的id，可用id查找相框
    /// </summary>
    public int id;
    /// <summary>
    /// 相框显示资源的名字
    /// </summary>
    public string frameName;
    /// <summary>
    /// 相框资源的组名
    /// </summary>
    public string group;
    /// <summary>
    /// 多边形(扩展相框形状解决方案中的 相框 类型)
    /// </summary>
    public FrameGroupEnum groupEnum;
    /// <summary>
    /// 当前相框属于的类型
    /// </summary>
    public string frameTypeName;
    /// <summary>
    /// 显示相框icon的名字
    /// </summary>
    public string iconName;
    /// <summary>
    /// 对相框的描述
    /// </summary>
    public string description;

    /// <summary>
    /// 存储相框的gameObject
    /// </summary>
    public GameObject gameObject;

}
}
