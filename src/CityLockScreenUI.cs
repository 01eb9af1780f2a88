/*
 * A city lock panel that starts hidden and shows a "no license" message and the city's price with
 * the currency sign. Showing it through visible calls Localize, so the price is read from current
 * user data each time it appears.
 */
using UnityEngine;

public class CityLockScreenUI : ClipUI
{
    private LabelUI priceLabel;
    private LabelUI licenseLabel;

    protected override void OnInit()
    {
        base.OnInit();

        visible = false;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch (child.name)
		{

        case "PriceLabel": priceLabel = ClipUI.AddComponent<LabelUI>(child);break;
        case "LicenseLabel": licenseLabel = ClipUI.AddComponent<LabelUI>(child); break;

		default:return base.OnChildParse(child, index);
		}
        return ChildrenParseResult.CONTINUE;
	}

    public override void Localize()
    {
        base.Localize();

        licenseLabel.labelText = Locale.city_panel_no_license;
        if(visible) priceLabel.labelText = ClientDataVo.userData.city.price + Locale.currency_sign;
    }

    public override bool visible
    {
        get
        {
            return base.visible;
        }

        set
        {
            base.visible = value;
            // base.visible is set first, so the visible check inside Localize sees true and writes
            // the price.
            if (value) Localize();
        }
    }
}
