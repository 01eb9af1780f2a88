/*
 * Runs the city selection screen, binding named child objects to UI components and keeping labels,
 * ingredient images and the play, shop and license buttons in step with the city chosen in the
 * stepper. Each stepper change reaches OnCitySelected through cityUpdateCallback and ends in
 * UpdateValues. A license purchase passes from OnLicenseBuyClick through a confirmation dialog to
 * MakeBuyCity, which updates ClientDataVo and re-selects the city so the views refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CitySelectPanelUI : PanelUI{
	
	private TopCashPanelUI topPanelUI;	
	
	private ButtonUI playBtn;
	private ShopButtonUI shopBtn;
	private ButtonUI licenseBtn;
	
	private CityStepperUI cityStepperUI;
	
	private ValueLabelUI doughPriceLabel;
	private ValueLabelUI panProfitLabel;
	
	private List<IndexImageUI> ingredientsUI = new List<IndexImageUI>();
	
	/// <summary>
	/// Relies on OnChildParse having assigned these fields; the play button keeps the delegate
	/// ClientDataVo.initGameUICallback holds at this moment.
	/// </summary>
	protected override void OnInit(){
		base.OnInit();
		
		cityStepperUI.cityUpdateCallback =  OnCitySelected;
		shopBtn.shopCloseCallback = UpdateValues;
		
		playBtn.clickCallback = ClientDataVo.initGameUICallback;
		licenseBtn.clickCallback = OnLicenseBuyClick;		
		
		licenseBtn.visible = false;
		licenseBtn.disabledTextColor = new Color(79f/255f,93f/255f,100f/255f);
	}
	
	/// <summary>
	/// Unrecognized names fall through to the base class; the two containers are walked child by
	/// child.
	/// </summary>
	protected override ChildrenParseResult OnChildParse(Transform child, int index ){
		
		switch(child.name){
			case "TopPanel":		topPanelUI = ClipUI.AddComponent<TopCashPanelUI>(child);			return ChildrenParseResult.CONTINUE;
			case "PlayBtn":			playBtn = ClipUI.AddComponent<ButtonUI>(child);						return ChildrenParseResult.CONTINUE;
			case "LicenseBtn":		licenseBtn = ClipUI.AddComponent<ButtonUI>(child);					return ChildrenParseResult.CONTINUE;
			case "CitySelector":	cityStepperUI = ClipUI.AddComponent<CityStepperUI>(child);			return ChildrenParseResult.CONTINUE;
			
			
			case "ShopBtn":			 
				shopBtn = ClipUI.AddComponent<ShopButtonUI>(child);
				return ChildrenParseResult.CONTINUE;
			
			
			case "LabelContainer":
				ParseChildrens( child, ParseLabels );
				return ChildrenParseResult.CONTINUE;
			
			case "IngredientsContainer":
				ParseChildrens( child, ParseIngredients );
				return ChildrenParseResult.CONTINUE;
		}
		
		return base.OnChildParse(child, index);
	}
	
	private void ParseIngredients(Transform child){
		ingredientsUI.Add( ClipUI.AddComponent<IndexImageUI>( child ) );
	}
	
	private void ParseLabels(Transform child){
		if( child.name == "CostValueLabel"){
			doughPriceLabel = ClipUI.AddComponent<ValueLabelUI>( child );
		}else if( child.name == "DoughValueLabel"){
			panProfitLabel = ClipUI.AddComponent<ValueLabelUI>( child );
		}
	}
	
	protected override void OnOpen(){
		base.OnOpen();
		
		TutorialManager.OnCitySelectOpen(playBtn, shopBtn);
		
		shopBtn.isEnabled = !TutorialManager.isActive;
		cityStepperUI.isEnabled = !TutorialManager.isActive;
		
		// With no stored city, the stepper's current selection is used.
		if( ClientDataVo.userData.city == null ){
			OnCitySelected( cityStepperUI.selectedCity );
		}else{
			OnCitySelected( ClientDataVo.userData.city );
		}
		
		CommonUI.ShowBanner();
		CommonUI.ShowTappxBanner();
	}
	
	protected override void OnUpdate(){
		base.OnUpdate();
		if( Input.GetKeyDown( KeyCode.Escape ) ){
			// Escape goes back unless a tutorial is active and on BUY_PAN_OPEN_SHOP_POPUP, and
			// only if a back callback was set.
			if( !TutorialManager.isActive || TutorialManager.currentStep != TutorialStep.BUY_PAN_OPEN_SHOP_POPUP ){
				
				if( topPanelUI.backButtonCallback != null ){
					topPanelUI.backButtonCallback();
				}
				
			}
		}
	}
	
	protected override void OnClose(){
		base.OnClose();
		playBtn.highLight = false;
		CommonUI.HideBanner();
	}
	
	public override void Localize(){
		base.Localize();
		doughPriceLabel.labelText = Locale.city_panel_dough_price_label;
		panProfitLabel.labelText = Locale.city_panel_pan_profit_label;
		shopBtn.label = Locale.city_panel_shop_btn_label;
		licenseBtn.label = Locale.city_panel_license_btn_label;
	}
	
	private void OnLicenseBuyClick(){
		CityDataVo city = ClientDataVo.userData.city;
		if( city.price <= ClientDataVo.userData.cash ){
			// The "@1" placeholders become the city name and the price plus currency sign;
			// choosing yes runs MakeBuyCity.
			Alert.Show2Button(Locale.city_buy_confirm_label.Replace("@1",city.name), Locale.city_buy_confirm_text.Replace("@1", city.price.ToString() + Locale.currency_sign), Locale.confirm_button_yes, Locale.confirm_button_cancel, MakeBuyCity, null);
		}
	}
	
	private void MakeBuyCity(){
		// Cash is checked again on confirmation, so the purchase only happens if the city is still
		// affordable then.
		if( ClientDataVo.userData.city.price <= ClientDataVo.userData.cash ){
			AndroidGoogleAnalytics.instance.SendEvent("City","Buy","id",ClientDataVo.userData.city.id);
			ClientDataVo.userData.BuyCity();
			// Re-assigning the city makes the stepper run UpdateCity, which re-evaluates the lock
			// screen and calls back into OnCitySelected.
			cityStepperUI.selectedCity = ClientDataVo.userData.city;
			UpdateValues();
		}
	}
	
	private void OnCitySelected(CityDataVo city){
		UpdateLabelValues( city );
		for( int i = 0, l = ingredientsUI.Count ; i < l ; i++ ){
			ingredientsUI[i].visible = (city.id == ingredientsUI[i].index);
		}
		
		// Unavailable city: shop shown but disabled. Licensed city: shop enabled. Otherwise the
		// license button replaces the shop, enabled only if cash covers the price, so price 500
		// with cash 300 leaves it disabled.
		if( !city.isAvailable){
			shopBtn.visible = true;
			shopBtn.isEnabled = false;
			licenseBtn.visible = false;
		}else{
			if( ClientDataVo.userData.HasLicense(city) ){
				shopBtn.visible = true;
				shopBtn.isEnabled = true;
				licenseBtn.visible = false;
			}else{
				licenseBtn.visible = true;
				shopBtn.visible = false;
				if( ClientDataVo.userData.cash >= city.price ){
					licenseBtn.isEnabled = true;
				}else{
					licenseBtn.isEnabled = false;					
				}
			}
		}
		
		UpdateValues();
	}
	
	
	private void UpdateLabelValues(CityDataVo city){
		if( city.isAvailable ){
			// Dough cost scales with active pans: doughPrice 10 and 3 pans show 30 plus the
			// currency sign.
			doughPriceLabel.labelValue = (city.doughPrice * ClientDataVo.userData.activePans).ToString() + Locale.currency_sign;
			panProfitLabel.labelValue = city.goodProfit.ToString() + Locale.currency_sign;
		}else{
			doughPriceLabel.labelValue = "-";
			panProfitLabel.labelValue = "-";
		}
		
		
		playBtn.isEnabled = (city.isAvailable && ClientDataVo.userData.HasLicense(city));		
	}
	
	/// <summary>
	/// Takes the city from the stepper, so the labels end up describing the stepper's selection.
	/// </summary>
	private void UpdateValues(){
		topPanelUI.UpdateCashValue();
		shopBtn.UpdateShopButton();
		UpdateLabelValues( cityStepperUI.selectedCity );
	}
	
	
	/// <summary>
	/// Write-only; topPanelUI must already be parsed when this is set.
	/// </summary>
	public System.Action backButtonCallback{
		set{ topPanelUI.backButtonCallback = value; }
	}
}
