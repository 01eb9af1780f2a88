/*
 * Drives one pancake on a pan: the fill animation, frying progress shown on the pan indicator, the
 * toss-and-flip animation, dragging, and removal to the trash or by delivery. A PanCakeVo, created
 * when filling finishes, holds the frying state. OnUpdate advances it every frame, and
 * OnLateUpdate copies its back-side fry value to the indicator and the animation. MoveAndRotate
 * tosses the cake with DOTween while a chain of half-rotations swaps its sides, and OnMoveComplete
 * restarts frying. The pause, freeze and hided setters each check the other flags before passing
 * their state on to the Vo, the animation and the audio.
 */
using UnityEngine;
using DG.Tweening;

public class PanCakeUI : DraggableClipUI {
	private PanCakeScalerUI rotateScaler;
	private PanCackeAnimation animationClip;
	private PanIndicatorUI _panIndicator;
	private PanCakeAudioEffects audioEffects;
	
	private CanvasGroup canvasGroup;
	
	/// <summary>
	/// localInitPos is where a toss lands and the point a removal moves away from; _globalInitPos
	/// is where EndDragCake puts the cake back.
	/// </summary>
	private Vector3 localInitPos;
	private Vector3 _globalInitPos;
	/// <summary>
	/// Set in OnInit to 20 units left of and 400 units above the resting local position.
	/// </summary>
	private Vector3 tossPeakPos;
	
	private float rotateDuration;
	private bool moving;
	/// <summary>
	/// Counts the half-rotations still to run after the current one; OnRotatedOver decrements it.
	/// </summary>
	private int rotationCount;
	
	private bool _isRotating;
	
	private Vector3 initScale;
	
	private float rotationDuration;
	
	private int siblingIndex;
	
	private PanCakeVo _panCakeVo;
	private Transform pan;
	
	private bool _isDrag;
	
	public System.Action<PanCakeVo> OnPanCakeRemoved;
	/// <summary>
	/// Fires at most once: OnLateUpdate clears the handler after the first call.
	/// </summary>
	public System.Action<PanCakeVo> OnPanCakeOverHeat;
	
	private Sequence tweenRotateSequence;
	
	public bool isRotating { get { return _isRotating; } }
	
	public void OnPanAreaClick(SliderZone zone) {
		if(visible) {
			// flip=false gives 4 half-rotations, so 4 side swaps and the same side up; flip=true
			// gives 5 swaps, so the cake lands turned over.
			if(zone == SliderZone.RED_LEFT || zone == SliderZone.RED_RIGHT) {	
				MoveAndRotate(1f, false);
			} else if(zone == SliderZone.GREEN) {
				MoveAndRotate(1f, true);	
			} else {
				// Every other zone, including NONE and the yellow zones, picks the flip at random.
				MoveAndRotate(1f, Random.Range(0,2) == 0);	
			}
		}
	}
	
	protected override void OnInit() {
		base.OnInit();
		
		canvasGroup = GetComponent<CanvasGroup>();
		
		localInitPos = transform.localPosition;
		
		_globalInitPos = transform.position;
		
		tossPeakPos.x = localInitPos.x - 20f;
		tossPeakPos.y = localInitPos.y + 400f;
		tossPeakPos.z = localInitPos.z;
		
		initScale = transform.localScale;
		
		pan = transform.parent;
		
		audioEffects = AddComponent<PanCakeAudioEffects>(transform);
		
		// animationClip is the component OnChildParse added to the child named Animations.
		animationClip.Stop();
	}
	
	protected override ChildrenParseResult OnChildParse(Transform child, int index) {
		
		if(child.name == "ScaleRotate") {	
			rotateScaler = AddComponent<PanCakeScalerUI>(child);
			return ChildrenParseResult.CONTINUE;
		} else if(child.name == "Animations") {	
			animationClip = AddComponent<PanCackeAnimation>(child);
			return ChildrenParseResult.CONTINUE;
		}
		
		return base.OnChildParse(child, index);
	}
	
	protected override void OnLateUpdate () {
		base.OnLateUpdate();
		
		if(filled) {
			rotateScaler.UpdateSprite(panCakeVo.frontSide);
			if(!_isDrag && !moving) {
				if(panIndicator != null) {
					// The back side's fry value divided by its maximum; half the maximum gives
					// 0.5, which falls in the indicator's green band.
					float fryValue = panCakeVo.backSide.fryValue;
					float animationState = fryValue / PanCakeSideVo.maxFryValue;
					panIndicator.stateValue = animationState;
					
					if(panCakeVo.overheat) {
						if(OnPanCakeOverHeat != null) {
							OnPanCakeOverHeat(panCakeVo);
							OnPanCakeOverHeat = null;
						}
					}
					
					animationClip.FryAnim(animationState, panCakeVo.bakeValue);
					
					// The tutorial is notified on every frame the value stays inside this band.
					if(animationState > 0.48f && animationState < 0.6f ) {
						TutorialManager.OnPanMakeRotation();
					}
				}
			} else {
				// The fry animation is hidden while the cake is dragged or tossed.
				if(animationClip.isPlaying) {
					animationClip.visible = false;
				}
			}
		}
	}
	
	protected override void OnUpdate() {
		base.OnUpdate();
		
		if(panCakeVo != null) { 
			panCakeVo.UpdateValue();
		}
	}
	
	public void FillPan() {
		// pause is cleared before hided, so the hided setter sees an unpaused cake and unhides the
		// animation.
		_filled = false;
		pause = false;
		hided = false;
		freeze = false;
		visible = true;
		
		rotateScaler.HideImage();
		
		audioEffects.Fill();
		
		animationClip.FillPan(OnFillComplete);
	}
	
	private void OnFillComplete() {
		
		TutorialManager.OnPanFilled();
		animationClip.Stop();
		animationClip.visible = false;
		
		rotateScaler.ResetFry();
		
		// Replaces the Vo with a new one built from the stats property, so stats should be
		// assigned before filling.
		ResetFry();
		
		panIndicator.visible = true;
		
		_filled = true;
		
		audioEffects.Fry();
		
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
	}
	
	public void ResetSiblingIndex() {
		transform.SetSiblingIndex(siblingIndex);
	}
	
	public void MoveAndRotate(float duration, bool flip) {
		
		if(!moving) {
			moving = true;
			
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
			
			if(flip) {	
				rotationCount = 4;
			} else {
				rotationCount = 3;
			}
			// With duration 1, flip gives (1 - 0.25*1.5)/4 = 0.156 s and no flip gives (1 - 0.5)/3
			// = 0.167 s per half-rotation.
			rotateDuration = (duration - (duration/rotationCount) * 1.5f) / rotationCount;
			Rotate(rotateDuration);
			
			// Kept in a field so that pause can halt and resume the toss.
			tweenRotateSequence = DOTween.Sequence();
			
			float moveDuration = duration/2;
			
			StopFry();
			
			audioEffects.ThrowUp();
			
			Sequence sequence = DOTween.Sequence();
				// The descent runs back to localInitPos while the scale returns to normal.
				// Duration is read after Append, so the scale tweens last as long as the move.
				sequence.Append(transform.DOLocalMove(localInitPos, moveDuration, false)).OnComplete(OnMoveComplete).Insert(0, transform.DOScaleX(initScale.x, sequence.Duration(true))).Insert(0, transform.DOScaleY(initScale.y, sequence.Duration(true)));
				
			// The ascent runs to tossPeakPos while the scale grows by 0.4, then the descent is
			// appended, so the whole toss takes the given duration.
			tweenRotateSequence.Append(transform.DOLocalMove(tossPeakPos, moveDuration, false)).Insert(0, transform.DOScaleX(initScale.x + 0.4f, moveDuration)).Insert(0, transform.DOScaleY(initScale.y + 0.4f, moveDuration)).Append(sequence);
		}
	}
	
	private void OnRotatedOver() {
		_isRotating = false;
		
		if(rotationCount > 0) {
			rotationCount--;
			Rotate(rotateDuration);
		}
	}
	
	public virtual void Rotate(float duration) {
		// A call made while a half-rotation is still running is ignored.
		if(!isRotating) {
			_isRotating = true;
			rotationDuration = duration;
			rotateScaler.RotateHalf(rotationDuration, SwapSides);
			
			audioEffects.Rotate();
		}
	}
	
	private void SwapSides() {
		// Runs at the midpoint of a half-rotation: sides swap, the sprite updates, and the second
		// half plays.
		panCakeVo.SwapSides();
		rotateScaler.UpdateSprite(panCakeVo.frontSide);
		rotateScaler.RotateHalfBack(rotationDuration, OnRotatedOver);
	}
	
	private void OnMoveComplete() {
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
		
		audioEffects.FallDown();
		
		tweenRotateSequence = null;
		moving = false;
		panCakeVo.StartFry();
		
		// A pause that arrived during the toss pauses the frying that has just restarted.
		if(pause) {	
			panCakeVo.PauseFry();
		}
		
		TutorialManager.OnPanFlipped();
	}
	
	private void StopFry() {
		if(panCakeVo != null) {	
			panCakeVo.StopFry();
		}
	}
	
	private void ResetFry() {
		_panCakeVo = new PanCakeVo(_stats);
		
		panCakeVo.StartFry();
		if(pause) {	
			panCakeVo.PauseFry();
		}
		
		rotateScaler.UpdateSprite(panCakeVo.frontSide);
		
		_filled = true;
	}
	
	public PanCakeVo panCakeVo { get { return _panCakeVo; } }
	
	public float bakeValue { get { return _panCakeVo.bakeValue; } }
	
	public bool isFilling { get { return animationClip == null ? false : animationClip.isFilling; } }
	
	public bool isMoving { get { return moving; } }
	
	public PanIndicatorUI panIndicator { get { return _panIndicator;} set { _panIndicator = value; } }
	
	public bool isFrying { get { return panCakeVo != null && (panCakeVo.isFrying || isFilling || isRotating); } }
	
	private bool _pause;
	public bool pause {
		get {
			return _pause;
		}
		set {
			if(_pause != value) {
				_pause = value;
				if(_pause) {
					// The Vo is skipped while frozen, because freeze has already paused it.
					if(tweenRotateSequence != null) {	
						tweenRotateSequence.Pause();
					}
					animationClip.speed = 0f;
					
					if(panCakeVo != null && !freeze) {
						panCakeVo.PauseFry();
					}
					audioEffects.PauseClip();
					
					animationClip.hidden = value;
				} else {
					animationClip.speed = 1f;
					if(panCakeVo != null && !freeze) {	
						panCakeVo.ResumeFry();
					}
					if(tweenRotateSequence != null) {	
						tweenRotateSequence.Play();
					}
					audioEffects.ResumeClip();
					// On unpause, the animation reappears only if hided is not set.
					if(!hided) {
						animationClip.hidden = value;
					}
				}
				rotateScaler.paused = value;
			}
		}
	}
	
	public Vector3 globalInitPos { get { return _globalInitPos; } }
	
	private bool _hided;
	public bool hided {
		get {
			return _hided;
		}
		set {
			_hided = value;
			
			// While paused, clearing hided leaves an already hidden animation hidden; unpausing
			// shows it later.
			if(!_pause || _hided || !animationClip.hidden) {
				animationClip.hidden = value;
			}
		}
	}
	
	private bool _freeze;
	public bool freeze {
		get {
			return _freeze;
		}
		set {
			if(_freeze != value) {
				_freeze = value;
				// While paused, only the flag changes.
				if(!pause) {	
					if(_freeze) {
						if(panCakeVo != null) {	
							panCakeVo.PauseFry();
						}
						audioEffects.PauseClip();
					} else {
						if(panCakeVo != null) {	
							panCakeVo.ResumeFry();
						}
						audioEffects.ResumeClip();
					}
					hided = value;
				}
			}
		}
	}
	
	private bool _filled;
	public bool filled { get { return _filled; } }
	
	public float overheatDuration { get { return panCakeVo.overheatDuration; } }
	
	public void RemovePanCake(bool trash) {
		// Setting moving blocks tossing and dragging during the exit tween.
		moving = true;
		panIndicator.visible = false;
		
		StopFry();
		
		tweenRotateSequence = DOTween.Sequence();
		
		if(trash) {
			audioEffects.MoveToTrash();
			panCakeVo.trashed = true;
			tweenRotateSequence.Append(transform.DOLocalMoveY(localInitPos.y - 1200f, 0.5f, false).OnComplete(OnRemoveComplete));
		} else {
			audioEffects.Deliver();
			
			// The cake leaves toward the side the drag moved: right if the touch ended right of
			// where it began, otherwise left.
			if(initDragTouchPosition.x < touchPosition.x) {
				tweenRotateSequence.Append(transform.DOLocalMoveX(localInitPos.x + 1200f, 0.5f, false).OnComplete(OnRemoveComplete));
			} else {
				tweenRotateSequence.Append(transform.DOLocalMoveX(localInitPos.x - 1200f, 0.5f, false).OnComplete(OnRemoveComplete));	
			}
		}
	}
	
	private void OnRemoveComplete() {
		// panCakeVo still refers to the removed cake here, because only ResetFry replaces it.
		ResetPanCake();
		if(OnPanCakeRemoved != null) {
			OnPanCakeRemoved(panCakeVo);
		}
	}
	
	public void ResetPanCake() {
		if(tweenRotateSequence != null) {
			// StopFry comes after Complete so that frying stays stopped even if completion
			// callbacks restart it.
			tweenRotateSequence.Complete();
			tweenRotateSequence = null;
		}
		StopFry();
		
		EndDragCake();
		
		panIndicator.visible = false;	
		
		animationClip.Stop();	
		
		moving = false;
		
		visible = false;
		_filled = false;
	}
	
	public void EndDragCake() {
		if(_isDrag) {
			_isDrag = false;
			// The cake goes back under the pan while keeping its world position, regains its
			// sibling slot, then snaps to the saved start.
			transform.SetParent(pan, true);
			ResetSiblingIndex();
			transform.position = globalInitPos;
			
			audioEffects.Fry();
			
			// Undoes the pause set by OnBeginDrag, resuming frying, tweens and the Fry sound.
			pause = false;
		}
	}
	
	public bool IsDrag { get { return _isDrag; } }
	
	protected override void OnBeginDrag() {
		base.OnBeginDrag();
		
		// A drag starts only on a visible, idle cake, and not while the tutorial waits on the
		// rotate popup.
		if(visible && !isRotating && !isFilling && !isMoving && !TutorialManager.IsPendingStep(TutorialStep.PAN_ROTATE_POPUP) && !IsDrag) {
			siblingIndex = transform.GetSiblingIndex();
			// Moving the cake under the pan's parent as the last sibling draws it above the pans;
			// the old index was saved so it can be restored.
			transform.SetParent(pan.parent);
			transform.SetAsLastSibling();
			_isDrag = true;
			
			audioEffects.StopSound();
			pause = true;
		}
	}
	
	protected override void OnDrag() {
		base.OnDrag();
		if(IsDrag) {	
			transform.position = touchPosition;
		}
	}
	
	private StatItemVo _stats;
	public StatItemVo stats { get { return _stats; } set { _stats = value; } }
}
