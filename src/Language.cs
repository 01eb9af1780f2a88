// The value is also the start menu background image index.
public enum Language
{
    ENGLISH,
    RUSSIAN
}
