/*
 * Describes the movable parts of a model as three lists of rotating, sliding and folding items,
 * each named by ItemName. The constructor creates all three lists empty, so callers can add to
 * them directly. The item constructors set nothing, so their numbers start at zero and their
 * strings and lists start as null.
 */
using Assets.Scripts;
using Assets.Scripts.Comm;
using System.Collections.Generic;

public class FBXData
{
    public FBXData()
    {
        RotationList = new List<RotationItem>();
        MoveList = new List<MoveItem>();
        FoldableList = new List<FoldableItem>();
    }

    public List<RotationItem> RotationList { get; set; }
    public List<MoveItem> MoveList { get; set; }
    public List<FoldableItem> FoldableList { get; set; }
}

/// <summary>
/// 旋转
/// </summary>
public class RotationItem
{
    public RotationItem()
    {
    }

    public string ItemName { get; set; }
    public UnityEngine.Vector3 EndRotation { get; set; }
    public double Width { get; set; }
    public double Thickness { get; set; }
}

/// <summary>
/// 平移
/// </summary>
public class MoveItem
{
    public MoveItem()
    {
    }

    public string ItemName { get; set; }
    public float XOffset { get; set; }
}

/// <summary>
/// 多扇折叠
/// </summary>
public class FoldableItem
{
    public FoldableItem()
    {
    }

    public string ItemName{get;set;}
    /// <summary>
    /// The constructor does not create this list, so it must be assigned before leaf names are
    /// added.
    /// </summary>
    public List<string> LeafItems { get; set; }
    public double LeafWidth { get; set; }
    public double LeafThickness { get; set; }
    public LeafOpenMethod LeafOpenMethod { get; set; }
    public int LeftLeafsCount { get; set; }
    public int RightLeafsCount { get; set; }
}
