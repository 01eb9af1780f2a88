// Recipe order: DoughPanelUI walks from MILK by +1 up to the pack size.
public enum PanCakeIngredients
{
    MILK = 1,
    FLOUR,
    EGG,
    CREAM
}
