/// <summary>
/// Four constants, CLICK_PAN through SWIPE_MILK, numbered 0 to 3 in order.
/// </summary>
public enum HandAnimationType
{
    CLICK_PAN,
    SWIPE_PAN,
    CLICK_DOUGH_BAR,
    SWIPE_MILK
}
