/// <summary>
/// point mode in polygon mode
/// </summary>
public enum PolygonMode
{
    /// <summary>
    /// empty
    /// </summary>
    Null,

    /// <summary>
    /// add point
    /// </summary>
    InsertPt,

    /// <summary>
    /// clear points
    /// </summary>
    ClearPt,

    /// <summary>
    /// update point
    /// </summary>
    UpdatePt,


    /// <summary>
    /// drag point
    /// </summary>
    DragPt
}
