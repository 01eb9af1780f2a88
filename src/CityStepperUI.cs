/*
 * Lets the player step through the game's city list plus one extra final step that stands for a
 * placeholder construction city. Each step change in UpdateCity stores the chosen city in
 * ClientDataVo.userData.city, shows the matching preview image, toggles the lock screen by license
 * and reports the city through cityUpdateCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class CityStepperUI : ClipUI{
	
	private StepperUI cityStepper;	
	private CityLockScreenUI lockScreenUI;
	private CityDataVo constructionCity = new CityDataVo(null,null);
	
	private List<IndexImageUI> cityImages = new List<IndexImageUI>();
	private List<CityDataVo> cityList;
	private CityDataVo _selectedCity;
	
	public System.Action<CityDataVo> cityUpdateCallback;
	
	protected override void OnInit(){
		base.OnInit();
		cityStepper.minStepValue = 0;
		cityStepper.valueDecreasedCallback = UpdateCity;
		cityStepper.valueIncreasedCallback = UpdateCity;
		cityList = ClientDataVo.gameData.cityList;
		// The range is 0 to Count inclusive: with 4 cities, steps 0 to 3 pick a listed city and
		// step 4 picks constructionCity.
		cityStepper.maxStepValue = cityList.Count;
		UpdateCity();
	}
	
	protected override ChildrenParseResult OnChildParse(Transform child, int index ){
		switch(child.name){
			case "Stepper":					cityStepper = ClipUI.AddComponent<StepperUI>(child);				return ChildrenParseResult.CONTINUE;			
			case "PreviewImageContainer":	ParseChildrens( child, ParseCityImages );							return ChildrenParseResult.CONTINUE;			
			case "LockScreen":				lockScreenUI = ClipUI.AddComponent<CityLockScreenUI>(child);		return ChildrenParseResult.CONTINUE;
		}		
		return base.OnChildParse(child, index);
	}
	
	private void ParseCityImages(Transform child){
		cityImages.Add( ClipUI.AddComponent<IndexImageUI>(child) );
	}
	
	
	public override void Localize(){
		base.Localize();
		if( _selectedCity != null ){
			cityStepper.labelText = _selectedCity.name;
		}
	}
	
	private void UpdateCity(){		
		// Nothing happens with an empty or missing list, so no callback fires.
		if( cityList != null && cityList.Count > 0 ){
			if( cityStepper.stepValue == cityList.Count ){
				_selectedCity = constructionCity;
				lockScreenUI.visible = false;
				ClientDataVo.userData.city = _selectedCity;
			}else{
				_selectedCity = cityList[cityStepper.stepValue];
				ClientDataVo.userData.city = _selectedCity;
				// The lock screen covers any listed city the user has no license for.
				lockScreenUI.visible = !ClientDataVo.userData.HasLicense(_selectedCity);
			}
			
			UpdateImage( _selectedCity.id );
			Localize();

			if( cityUpdateCallback != null ){
				cityUpdateCallback( _selectedCity );
			}
		}
	}
	
	private void UpdateImage(int index){
		for( int i = 0, l = cityImages.Count ; i < l ; i++ ){
			if( cityImages[i].index == index ){
				cityImages[i].visible = true;
			}else{
				cityImages[i].visible = false;				
			}
		}
	}
	
	public CityDataVo selectedCity{
		set{
			// Values not in cityList, including constructionCity, are ignored and leave the
			// selection unchanged.
			if( cityList.Contains( value ) ){
				cityStepper.stepValue = cityList.IndexOf(value);
				UpdateCity();
			}
			
		}
		get{ return _selectedCity; }					 
	}
	
	public bool isEnabled{
		set{ cityStepper.isEnabled = value; }
		get{ return cityStepper.isEnabled; }
	}
}
