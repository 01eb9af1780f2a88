/*
 * Owns the pans: each child whose name contains "Pan_" gets a PanUI wired to report removed
 * pancakes. StartGame picks the burner sprite and clears the baked list. It then adds up the stats
 * of the last item in each category and gives them, along with the pan type, to every pan. Finally
 * it shows the unlocked pans and activates all of them. A removed pancake adds its conditionPrice
 * to cash, is kept in bakedPanCakes and is passed to panCakeRemoveCallback. The pause, hide and
 * allowFill properties pass their values to every pan.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanManagerUI : ClipUI { 
	public System.Action<PanCakeVo> panCakeRemoveCallback;
	
	private List<PanUI> _panList = new List<PanUI>();
	
	private List<PanCakeVo> _bakedPanCakes = new List<PanCakeVo>();
	
	private SpriteHolder burners;
	private SpriteRenderer spriteRenderer;
	
	protected override void OnInit() {
		base.OnInit();
		
		visible = true;
		// Dough starts at 17 times the number of active pans.
		ClientDataVo.userData.dough = ClientDataVo.userData.activePans * 17;
		burners = GetComponent<SpriteHolder>();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	private void SelectBurnerSprite() { 
		ItemDataVo item = ClientDataVo.userData.GetLastCategoryItem(ItemCategory.BURNER);
		
		Sprite burnerSprite;
		// With no burner item the key is "burner-0-city-<id>"; item type 2 in city 3 gives
		// "burner-2-city-3". If no sprite matches, the current one stays.
		if(item == null) {	
			burnerSprite = burners.GetSprite("burner-0-city-"+ClientDataVo.userData.city.id);
		} else {
			burnerSprite = burners.GetSprite("burner-"+item.type+"-city-"+ClientDataVo.userData.city.id);
		}
		
		if(burnerSprite != null) {	
			spriteRenderer.sprite = burnerSprite;
		}
	}
	
	protected override ChildrenParseResult OnChildParse(Transform child, int index) {
		if(child.name.Contains("Pan_")) {
			InitPan(AddComponent<PanUI>(child));
			return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse (child, index);
	}
	
	private void InitPan(PanUI pan) {
		if(pan != null) {
			panList.Add(pan);
			pan.panCakeRemoveCallback = PanRemoved;
			pan.panCackeAddCallback = PanAdded;
			// Pans stay inactive until StartGame.
			pan.activePan = false;
		}
	}
	
	public void Reset() {
		for (int i = 0; i < panList.Count; i++) {
			panList[i].Reset();
		}
	}
	
	private void PanAdded() {
		
	}
	
	private void PanRemoved(PanCakeVo panCake) {
		ClientDataVo.userData.cash += panCake.conditionPrice;
		
		bakedPanCakes.Add(panCake);
		
		if(panCakeRemoveCallback != null) {	
			panCakeRemoveCallback(panCake);
		}
	}
	
	/// <summary>
	/// Also true for an empty pan list.
	/// </summary>
	public bool allPansRemoved { get {for (int i = 0; i < panList.Count; i++) {	if(panList[i].isFrying) { return false; }	} return true; } }
	
	public void StopGame() {
		allowFill = false;
		
		for (int i = 0; i < panList.Count; i++) {
			panList[i].activePan = false;
		}
	}
	
	public void StartGame(TimerUI gameTimerUI) {
		SelectBurnerSprite();
		
		bakedPanCakes.Clear();
		
		UpdateStats();
		
		for (int i = 0; i < panList.Count; i++) {	
			panList[i].allowFill = true;
			
			// Locked pans are hidden but still get allowFill and activePan set; only unlocked pans
			// are passed to the tutorial.
			if(panList[i].isLocked) {
				panList[i].visible = false;
			} else {
				panList[i].visible = true;
				TutorialManager.OnGameStart(panList[i], gameTimerUI);
			}
			
			panList[i].activePan = true;
		}
	}
	
	private void UpdateStats() {
		int panType = 0;
		ItemDataVo item;
		// A single StatItemVo collects every category, and the same instance is handed to every
		// pan.
		StatItemVo stats = new StatItemVo(null);
		
		foreach (ItemCategory category in System.Enum.GetValues(typeof(ItemCategory))) {
			item = ClientDataVo.userData.GetLastCategoryItem(category);
			if(item != null) {	
				stats.IncreaseStats(item.stats);
				if(category == ItemCategory.PAN) {
					// The pan image comes from the last PAN item's type, or 0 if there is none.
					panType = item.type;
				}
			}
		}
		
		for (int i = 0; i < panList.Count; i++) {
			panList[i].panImage = panType;
			panList[i].stats = stats;
		}
	}
	
	/// <summary>
	/// Matches each pan's index property, not its list position; returns null if there is no match.
	/// </summary>
	public PanUI getPanByIndex(int index) {
		for (int i = 0; i < panList.Count; i++) {
			if(panList[i].index == index) {	
				return panList[i];	
			}
		}
		return null;
	}
	
	public List<PanCakeVo> bakedPanCakes { get { return _bakedPanCakes; } }
	
	private bool _pause;
	public bool pause {
		get {
			return _pause;
		}
		set {
			if(_pause != value) {
				_pause = value;
				for (int i = 0; i < panList.Count; i++) {
					panList[i].pause = value;
				}
			}
		}
	}
	
	private bool _hided;
	public bool hide {
		get {
			return _hided;
		}
		set {
			if(_hided != value) {
				_hided = value;
				
				for (int i = 0; i < panList.Count; i++) {
					panList[i].hided = value;
				}
			}
		}
	}
	
	public bool hasAnimationRunning {
		get {
			for (int i = 0; i < panList.Count; i++) {
				if(panList[i].isAnimationRunning) {
					return true;
				}
			}
			return false;
		}
	}
	
	public bool allowFill {
		set {
			for (int i = 0; i < panList.Count; i++) {
				panList[i].allowFill = value;
			}
		}
	}
	
	public float overheatDuration {
		get {
			float total = 0;
			for (int i = 0; i < panList.Count; i++) {
				total += panList[i].overheatDuration;
			}
			return total;
		}
	}
	
	public List<PanUI> panList { get { return _panList; } }
}
