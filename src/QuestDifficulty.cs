// The value is also the medal image index.
public enum QuestDifficulty
{
    EASY,
    MEDIUM,
    HARD
}
