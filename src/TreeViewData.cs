/// <summary>
/// Plain data record for one tree node, linked to its parent by ID.
/// </summary>
public class TreeViewData
{
    //节点文字
    public string Name;

    // 父节点ID
    public int ParentID;

    // 节点ID
    public int ccID;

    public int childNodeCount;
}
