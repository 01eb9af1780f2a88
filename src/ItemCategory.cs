/// <summary>
/// Five constants numbered 0 to 4 in order; RING_STOVE is the default value.
/// </summary>
public enum ItemCategory
{
    RING_STOVE,
    PAN,
    BURNER,
    OIL,
    SPATULA
}
