/*
 * Pause menu with music and sound toggles, a continue button and an exit button. The toggles show
 * the inverse of the AudioManager mute flags, are resynced on every open, and write the inverse
 * back when changed. While open, the panel is registered as PANEL_PAUSE and the banner is shown.
 * Escape triggers the same exit alert as the exit button.
 */
using UnityEngine;
using System;

public class PausePanelUI : PanelUI
{
	private ToggleUI musicToggle;
	private ToggleUI sfxToggle;
	private ButtonUI playBtn;
	private ButtonUI exitBtn;
	private LabelUI panelLabel;

	protected override void OnInit()
	{
		base.OnInit();
		visible = false;
		musicToggle.valueChangeCallback = MusicToggleChange;
		sfxToggle.valueChangeCallback = SfxToggleChange;
		musicToggle.value = !AudioManager.instance.musicMute;
		sfxToggle.value = !AudioManager.instance.sfxMute;
		exitBtn.clickCallback = Alert.ShowGameExitAlert;
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		// The mute flags are read again on each open, so the toggles match the current audio
		// state.
		musicToggle.value = !AudioManager.instance.musicMute;
		sfxToggle.value = !AudioManager.instance.sfxMute;
		PanelManager.OpenPanel (PanelTypes.PANEL_PAUSE);
		CommonUI.ShowBanner ();
	}

	protected override void OnClose()
	{
		base.OnClose();
		PanelManager.ClosePanel (PanelTypes.PANEL_PAUSE);
		CommonUI.HideBanner ();
	}

	private void SfxToggleChange(bool newVal)
	{
		AudioManager.instance.sfxMute = !newVal;
	}

	private void MusicToggleChange(bool newVal)
	{
		AudioManager.instance.musicMute = !newVal;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Runs whatever callback the exit button holds; OnInit sets this to the exit alert.
			exitBtn.clickCallback();
		}
	}

	public override void Localize()
	{
		base.Localize ();
		panelLabel.labelText = Locale.pause_panel_title;
		playBtn.label = Locale.pause_panel_continue_label;
		exitBtn.label = Locale.pause_panel_exit_label;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		if (child.name == "ButtonContainer")
		{
			// Buttons and toggles sit under ButtonContainer and are bound by name through
			// ParseButtons.
			ParseChildrens(child, ParseButtons);
			return ChildrenParseResult.CONTINUE;	
		}
		else if (child.name == "PanelLabel")
		{
			panelLabel = AddComponent<LabelUI> (child);
			return ChildrenParseResult.CONTINUE;
		}
		else
		{
			return base.OnChildParse(child, index);
		}
	}

	private void ParseButtons(Transform child)
	{
		if (child.name == "PlayBtn")
		{
			playBtn = AddComponent<ButtonUI>(child);
		}
		else if (child.name == "ExitBtn")
		{
			exitBtn = AddComponent<ButtonUI>(child);
		}
		else if (child.name == "MusicToggle")
		{
			musicToggle = AddComponent<ToggleUI>(child);
		}
		else if (child.name == "SfxToggle")
		{
			sfxToggle = AddComponent<ToggleUI>(child);
		}
	}

	/// <summary>
	/// The continue button runs the callback set here.
	/// </summary>
	public Action unpauseCallback
	{
		set
		{
			playBtn.clickCallback = value;
		}
	}
}
