/*
 * Runs the start screen: music and sound toggles mirror AudioManager's mute flags, a language
 * toggle switches between Russian and English and picks the matching background, and the play
 * button calls whatever playGameCallback was set. Escape asks for confirmation before quitting the
 * application.
 */
using UnityEngine;
using DG.Tweening;

public class EnterGamePanelUI : PanelUI {
	
	private ButtonUI playBtn;
	private ButtonUI infoBtn;
	
	private ToggleUI musicToggle;
	private ToggleUI sfxToggle;
	private ToggleUI languageToggle;
	
	private IndexImageListUI background;	
	
	protected override void OnInit(){
		base.OnInit();

		musicToggle.valueChangeCallback = MusicToggleChange;
		sfxToggle.valueChangeCallback = SfxToggleChange;
		
		languageToggle.valueChangeCallback = OnLanguageChange;
		
		// A toggle that is on means not muted, so values are inverted both ways; the handlers are
		// then called directly so the mute flags are written once from the toggle values.
		musicToggle.value = !AudioManager.instance.musicMute;  
		sfxToggle.value = !AudioManager.instance.sfxMute;  
		SfxToggleChange(sfxToggle.value);
		MusicToggleChange(musicToggle.value);

		infoBtn.isEnabled = false;
		visible = false;
	}
	
	protected override ChildrenParseResult OnChildParse(Transform child, int index ){
		
		switch(child.name){
			case "PlayBtn":		playBtn = ClipUI.AddComponent<ButtonUI>(child);									return ChildrenParseResult.CONTINUE;
			case "InfoBtn":		infoBtn = ClipUI.AddComponent<ButtonUI>(child);									return ChildrenParseResult.CONTINUE;
			case "MusicToggle":	musicToggle = ClipUI.AddComponent<ToggleUI>(child);								return ChildrenParseResult.CONTINUE;
			case "SfxToggle":	sfxToggle = ClipUI.AddComponent<ToggleUI>(child);								return ChildrenParseResult.CONTINUE;
			
			case "LanguageToggle":	languageToggle = ClipUI.AddComponent<ToggleUI>(child);						return ChildrenParseResult.CONTINUE;
			
			case "Background":	background = ClipUI.AddComponent<IndexImageListUI>(child);						return ChildrenParseResult.CONTINUE;
		}
		
		return base.OnChildParse(child, index);
	}
	
	protected override void OnUpdate(){
		base.OnUpdate();
		
		if( Input.GetKeyDown( KeyCode.Escape ) ){
			// Choosing yes calls Application.Quit; no leaves the screen as it was.
			Alert.Show2Button( Locale.quit_panel_title, Locale.quit_panel_text, Locale.confirm_button_yes, Locale.confirm_button_no, Application.Quit, null);
				
		}
	}
	
	protected override void OnClose(){
		base.OnClose();
		playBtn.highLight = false;
	}	
	
	protected override void OnOpen(){
		base.OnOpen();
		// The toggle is on only for Russian; the background shown is the entry at the Language
		// value's integer index, so background order must follow the Language enum.
		languageToggle.value = (Locale.currentLang == Language.RUSSIAN);
		background.Show((int)Locale.currentLang);
	}
	
	private void OnLanguageChange(bool value){
		if(value){
			Locale.ChangeLanguage(Language.RUSSIAN);
		}else{
			Locale.ChangeLanguage(Language.ENGLISH);
		}
		background.Show((int)Locale.currentLang);
	}
	
	public System.Action playGameCallback{
		set{ playBtn.clickCallback = value; }
	}
	
	private void SfxToggleChange(bool newVal){
		AudioManager.instance.sfxMute = !newVal;  
	}
	private void MusicToggleChange(bool newVal){
		AudioManager.instance.musicMute = !newVal;
	}
	
}
