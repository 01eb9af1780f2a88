/*
 * Top-level menu that holds the start and city-select panels and switches between them: the start
 * panel's play button opens city selection, and the city panel's back action reopens the start
 * panel. Opening starts menu music at full volume and allows full-screen banner loading; closing
 * turns that off and closes both panels.
 */
using UnityEngine;
using DG.Tweening;

public class UserInterface : PanelUI{
	
	private EnterGamePanelUI enterGamePanelUI;
	private CitySelectPanelUI citySelectPanelUI;
	
	protected override void OnInit(){
		base.OnInit();
		enterGamePanelUI.playGameCallback = OpenCitySelectPanel;
		citySelectPanelUI.backButtonCallback = OpenEnterPanel;
		visible = false;
	}
	
	protected override void OnOpen(){
		base.OnOpen();
		AudioManager.PlaySound(SoundType.MENU_MUSIC,false);
		AudioManager.instance.musicVolume = 1f;
		CommonUI.allowFullScreenBannerLoad = true;
	}
	
	protected override void OnClose(){
		base.OnClose();
		CommonUI.allowFullScreenBannerLoad = false;
		enterGamePanelUI.Close();
		citySelectPanelUI.Close();		
	}
	
	protected override ChildrenParseResult OnChildParse(Transform child, int index ){
		switch(child.name){
			case "EnterGamePanel":	enterGamePanelUI = ClipUI.AddComponent<EnterGamePanelUI>(child);		return ChildrenParseResult.CONTINUE;
			case "CitySelectPanel":	citySelectPanelUI = ClipUI.AddComponent<CitySelectPanelUI>(child);		return ChildrenParseResult.CONTINUE;			
		}
		
		return base.OnChildParse(child, index);
	}
	
	public void OpenCitySelectPanel(){
		 enterGamePanelUI.Close();
		 citySelectPanelUI.Open();
	}
	
	public void OpenEnterPanel(){
		 citySelectPanelUI.Close();
		 enterGamePanelUI.Open();
		 
		 // The tutorial is told after the start panel has opened.
		 TutorialManager.OnEnterGamePanel();
	}
	
}
