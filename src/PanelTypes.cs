/// <summary>
/// Five constants numbered 0 to 4; PANEL_DOUGH is the default value.
/// </summary>
public enum PanelTypes
{
    PANEL_DOUGH,
    PANEL_SWITCH,
    PANEL_PAUSE,
    PANEL_EXIT,
    PANEL_END_GAME
}
