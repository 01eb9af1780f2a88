/// <summary>
/// Three constants numbered 0 to 2; CASH is the default value.
/// </summary>
public enum StatsType
{
    CASH,
    ZONE,
    BURN
}
