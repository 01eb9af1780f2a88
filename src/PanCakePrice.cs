public class PanCakePrice
{
    // Dough that one mix adds, out of UserDataVo.DOUGH_MAX.
    public const int doughFill = 50;
}
