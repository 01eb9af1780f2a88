/// <summary>
/// Six constants numbered 0 to 5; ROUND_AMOUNT is the default value.
/// </summary>
public enum QuestCategory
{
    ROUND_AMOUNT,
    STATE_HIGH_AMOUNT,
    STATE_LOW_MAX_AMOUNT,
    CASH_AMOUNT,
    COMBO,
    INSECTS
}
