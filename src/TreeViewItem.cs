using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One node of the category tree (built from TreeViewData). Clicking it filters the drawings by the
/// node's ccID and those of all nodes below it.
/// </summary>
public class TreeViewItem : MonoBehaviour
{
    // 节点ID
    public int CcID;

    // 子节点
    public List<TreeViewItem> Children = new List<TreeViewItem>();

    /// <summary>
    /// 本节点及其全部下级节点的ID
    /// </summary>
    public List<int> GetCurrentIds()
    {
        List<int> ids = new List<int>() { CcID };
        Children.ForEach(x => ids.AddRange(x.GetCurrentIds()));
        return ids;
    }
}
