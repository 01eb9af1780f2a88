/// <summary>
/// Six constants; NONE is 0, so an unset SliderZone field reads NONE.
/// </summary>
public enum SliderZone
{
    NONE,
    GREEN,
    RED_LEFT,
    RED_RIGHT,
    YELLOW_LEFT,
    YELLOW_RIGHT
}
