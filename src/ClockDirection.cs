/// <summary>
/// Names a winding direction; None comes first, so it is the zero default.
/// </summary>
public enum ClockDirection
{
    None,
    Clockwise,
    Counterclockwise
}
