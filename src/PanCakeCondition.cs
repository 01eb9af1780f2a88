// Best first: QuestManager compares conditions by order.
public enum PanCakeCondition
{
    PERFECT,
    GOOD,
    NORMAL,
    BAD,
    TERRIBLE,
    TRASHED
}
