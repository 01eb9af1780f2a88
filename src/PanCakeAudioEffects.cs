/*
 * Plays one pancake sound at a time through a single AudioSource, fetching each clip once at init
 * from AudioManager and keeping that source in AudioManager.sfxSources until destroyed. Every
 * action stops whatever the source was playing and starts its own clip, so a new sound cuts off
 * the previous one. Fry fades the volume in over 3 seconds with a DOTween tween, and FallDown
 * chains into Fry once its own clip has had time to finish.
 */
using UnityEngine;
using DG.Tweening;

public class PanCakeAudioEffects : ClipUI {
	private AudioItem fill;
	private AudioItem fry;
	private AudioItem throwUp;
	private AudioItem rotate;
	private AudioItem fallDown;
	private AudioItem moveTrash;
	private AudioItem deliver;
	
	private AudioSource audioSource;
	
	private Tweener tween;
	
	protected override void OnInit() {
		base.OnInit();
		audioSource = GetComponent<AudioSource>();
		
		fill = AudioManager.GetAudioClip(SoundType.PAN_FILL);
		fry = AudioManager.GetAudioClip(SoundType.PAN_FRY);
		throwUp = AudioManager.GetAudioClip(SoundType.PANCAKE_THROW_UP);
		rotate = AudioManager.GetAudioClip(SoundType.PANCAKE_ROTATE);
		fallDown = AudioManager.GetAudioClip(SoundType.PANCAKE_FALL);
		moveTrash = AudioManager.GetAudioClip(SoundType.PANCAKE_TRASH);
		deliver = AudioManager.GetAudioClip(SoundType.PANCAKE_DELIVER);
		
		// Added here and removed in OnDestroy, so the two steps must stay paired.
		AudioManager.sfxSources.Add(audioSource);
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		
		AudioManager.sfxSources.Remove(audioSource);
	}
	
	public void Fill() {
		PlaySound(fill);
	}
	
	public void Fry() {
		PlaySound(fry, 3f);
	}
	
	public void ThrowUp() {
		PlaySound(throwUp);
	}
	
	public void Rotate() {
		PlaySound(rotate);
	}
	
	public void FallDown() {
		PlaySound(fallDown);
		// With a 0.8 s fall clip, Fry starts 0.8 s later; with no clip, Fry starts at once.
		if(fallDown != null && fallDown.audioClip != null) {	
			DOVirtual.DelayedCall(fallDown.audioClip.length, Fry);
		} else {
			Fry();
		}
	}
	
	public void MoveToTrash() {
		PlaySound(moveTrash);
	}
	
	public void Deliver() {
		PlaySound(deliver);
	}
	
	private void PlaySound(AudioItem audioItem, float increaseVolDuration = 0f) {
		// A null item or an object inactive in the hierarchy plays nothing.
		if(audioItem != null && gameObject.activeInHierarchy) {
			audioSource.Stop();
			audioSource.clip = audioItem.audioClip;
			audioSource.loop = audioItem.loop;
			audioSource.Play();
			audioSource.mute = AudioManager.instance.sfxMute;
			
			// Completing an unfinished fade jumps the volume to 1, so a sound that does not fade
			// still plays at full volume.
			if(tween != null && !tween.IsComplete()) {
				tween.Complete();
			}
			
			// Only a nonzero duration fades in, from 0 to 1 over that many seconds.
			if(increaseVolDuration != 0f) {
				audioSource.volume = 0f;
				tween = DOTween.To(x => {
					audioSource.volume = x;
				}, 0, 1, increaseVolDuration);
			}
		}
	}
	
	public void StopSound() {
		audioSource.Stop();
		// With no clip set, a later ResumeClip has nothing to play until another sound is chosen.
		audioSource.clip = null;
	}
	
	public void PauseClip() {
		audioSource.Pause();
	}
	
	public void ResumeClip() {
		audioSource.Play();
	}
}
