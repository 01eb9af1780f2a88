/*
 * Holds three additive bonuses read optionally from JSON: cash scales pancake price, while zone
 * and burn shape the fry rates. IncreaseStats adds another item's values field by field.
 */
using System.Collections.Generic;

public class StatItemVo
{
    public float cash;
    public float zone;
    public float burn;

    public StatItemVo(Dictionary<string, object> json = null)
    {
        if (json != null)
        {
            JsonUtil.ReadFloat(json, ref cash, "cash", false);
            JsonUtil.ReadFloat(json, ref zone, "zone", false);
            JsonUtil.ReadFloat(json, ref burn, "burn", false);
        }
    }

    public void IncreaseStats(StatItemVo statsItem)
    {
        cash += statsItem.cash;
        zone += statsItem.zone;
        burn += statsItem.burn;
    }
}
