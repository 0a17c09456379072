/// <summary>
/// Null is the default value; a price left unset falls to it, not to Area.
/// </summary>
public enum PriceType
{
    /// <summary>
    /// empty
    /// </summary>
    Null,

    /// <summary>
    /// Area
    /// </summary>
    Area,

    /// <summary>
    /// Length
    /// </summary>
    Length,

    /// <summary>
    /// Count
    /// </summary>
    Count
}
