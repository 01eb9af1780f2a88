/// <summary>
/// Three constants numbered 0 to 2; FILL_PAN is the default value.
/// </summary>
public enum PanAnimations
{
    FILL_PAN,
    FRY_PAN,
    FIRE_PAN
}
