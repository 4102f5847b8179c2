/*
 * Runs the paged level selector: each page shows 32 levels of the current difficulty, built by
 * createPanel and slid to x = 0 by a per-frame lerp. Swipes, the next/previous buttons and
 * setDifficulty only set directionToMove. checkCurrentPanel runs from Update once startMeNow has
 * set started; while no finger drags, it consumes that direction, clamps the page index and calls
 * reloadPanel to replace the panels. A drag moves panelActual by hand and disables button clicks
 * until it ends, after which the lerp pulls the panel back. The static Instance is assigned in
 * Start and used by BtnDifficulty.
 */
using UnityEngine;

using System;
using AndroidPlugin;
using System.Collections.Generic;

public class HomeLevelSelectorManager : MonoBehaviour {
	 
	public GameObject btnLevelSelectorPrefab;
	public GameObject PanelLevelsPrefab;
	
	public GameObject tempPanels;
	
	public GameObject panelPrefab;
	public GameObject customPanelPrefab;
	
	/// <summary>
	/// Buttons of the panel built last; createPanel deactivates the old set before replacing it,
	/// and the drag handlers enable or disable their BtnLevelSelector components.
	/// </summary>
	private List<GameObject> levelsButtons;
	
	/// <summary>
	/// Zero-based page index; page p holds levels p*32+1 to p*32+32.
	/// </summary>
	private int currentVisiblePanel = 0;
	
	private List<GlobalVar.levelNfo> levels;
	private List<GlobalVar.customLevelNfo> customLevels;
	
	public int forceScreenWidth = -1;
	public int forceScreenHeight = -1;
	
	public int buttonsByLine = 256;
	public int buttonsRows = 5;
	
	public ParticleSystem stars;
	public float topMarginPercent = 60;
	
	public GlobalEnums.enumVerticalPosition verticalPosition = GlobalEnums.enumVerticalPosition.middle;
	
	public BtnDifficulty btnDifficultyEasy;
	public BtnDifficulty btnDifficultyMedium;
	public BtnDifficulty btnDifficultyHard;
	
	public GameObject panelActual;
	public GameObject panelPrevious;
	
	public GameObject btnLevelsPrevious;
	public GameObject btnLevelsNext;
	
	public GameObject PanelAnchorBase;
	public GameObject panelLevelsBase;
	
	private bool started = false;
	
	private GameObject panel;

	/// <summary>
	/// Target x of panelActual; it stays -1 until the first reloadPanel, and while it is -1 the
	/// tween in checkCurrentPanel is skipped.
	/// </summary>
	private float moveTo = -1;
	private float moveToCurrent = -1;
	/// <summary>
	/// Finger currently dragging, or -1; while it is set, queued moves and the tween are both
	/// skipped.
	/// </summary>
	private int dragFingerIndex  = -1;
	private static HomeLevelSelectorManager instance;
	private int screenWidth;
	private int screenHeight;
	/// <summary>
	/// False until startMeNow finishes and while reloadPanel rebuilds; checkCurrentPanel returns at
	/// once while it is false.
	/// </summary>
	private bool canMovePanels = false;
	private bool canScrollPanels = false;
	private FingerGestures.SwipeDirection moveToDirection;
	/// <summary>
	/// Pending page move: Left means next page, Right means previous page; checkCurrentPanel resets
	/// it to None once it has applied it.
	/// </summary>
	private FingerGestures.SwipeDirection directionToMove;
	private int lastVisiblePanelCache = -2;
	public class LevelMiniInfo{
		public int lastUnlockedLevel; // position of the last unlocked level
		public int totalStarsCount; // total of the earned stars
	}
	
	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable, so a disabled selector gets no
	/// gesture callbacks.
	/// </summary>
	void OnEnable() {
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
    }
    void OnDisable() {
        FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
    }
	
	private GameObject createPanel(string name, int startX, int PanelNum){
	
		if ( levelsButtons.Count > 0 ) { // disable Buttons for last visible panel
			for (int i=0;i<levelsButtons.Count;i++){
				levelsButtons[i].SetActive(false);
			}
		}
		levelsButtons = new List<GameObject>();
		
		if ( PanelAnchorBase == null ) {
			PanelAnchorBase = GameObject.Find("UISelectLevel/Camera/Anchor");
		}
		panel = NGUITools.AddChild(GameObject.Find("UISelectLevel/Camera/Anchor"),panelPrefab);
		
		// Moving Left (next page) starts the new panel at x = 800 and moving Right starts it at
		// -800; the tween then brings it to 0.
		panel.transform.localPosition = new Vector3( ( moveToDirection == FingerGestures.SwipeDirection.Left ? 800 : - 800 ) , 0,0); // gotta put it off screen according for moving direction
 
		panel.name = name;
		
		GameObject[] btns = panel.GetComponent<PanelManager>().buttons;
		for ( int i = 0 ; i < btns.Length; i ++ ) {
			// Global numbering: for PanelNum 2, button 0 is named btnLevel65 and reads levels[64].
			btns[i].name = "btnLevel"+(PanelNum*32+i+1);
			btns[i].GetComponent<BtnLevelSelector>().levelNum = (PanelNum*32+i+1);
			btns[i].GetComponent<BtnLevelSelector>().starCount = levels[PanelNum*32+i].starCount;
			btns[i].GetComponent<BtnLevelSelector>().locked = !levels[PanelNum*32+i].unlocked;
			
			// Locked levels lose their UIButton, so they take no clicks, and get a dark label.
			if (! levels[PanelNum*32+i].unlocked ) {
				Destroy(btns[i].GetComponent<UIButton>());
				btns[i].GetComponent<BtnLevelSelector>().setLblDarkColor();
			}
			levelsButtons.Add( btns[i] ); // In this var we register the buttons level in order to get / set some vars easily
		}
		
		if ( panelActual != null ) panelPrevious = panelActual; // If we click too quickly on Next or previous we need to store the 'TWO previous'
		panelActual = panel;
		return panel;
		
	}
	
	public void createButtonsLevelPanel () {
		
		levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
		
		
		levelsButtons = new List<GameObject>();
		

		verticalPosition = GlobalEnums.enumVerticalPosition.middle;
		
		// Each button takes an 84-unit cell; the margins are what is left of the screen size, and
		// half of each is used below to centre the grid.
		int w = (84*buttonsByLine) ; // total width of screen used by buttons
		int h = (84*buttonsRows) ; // total height of screen used by buttons
		
		int marginX = (screenWidth-w) ;
		int marginY = (screenHeight-h) ;
		
		int yy = 0;
		
		int xx = -1;
		int ajustX = 720; // adjust the btn inside scrollview
		
		UIScrollView sv = panelLevelsBase.GetComponent<UIScrollView>();
		
		int nbColumn = 4;
		
		panelLevelsBase.GetComponent<PanelLevelSelector>().buttons = new GameObject[ajustX*nbColumn];
		
		// Every nbColumn buttons start a new column: i = 0 to 3 fill column 0, rows 0 to 3, and i
		// = 4 moves to column 1, row 0, so i = 5 sits at column 1, row 1.
		for (int i=0;i<2944;i++){
			if ( i%nbColumn == 0 ){
				xx++;
				yy = 0;
			}
			
			GameObject newButton = NGUITools.AddChild(panelLevelsBase, btnLevelSelectorPrefab);

			
			switch ( verticalPosition ){
				
				
				case GlobalEnums.enumVerticalPosition.middle :
					// x steps 84 per column with a 44 offset plus half the horizontal margin; y
					// goes down 84 per row from minus half the vertical margin.
					newButton.transform.localPosition = new Vector3( (xx*84)+44 + ( marginX/2 ) , -(84*yy) - ( marginY/2 ) ,0);
					break;
				case GlobalEnums.enumVerticalPosition.top :
					newButton.transform.localPosition = new Vector3( (xx*84)+44 + ( marginX/2 ) , -(84*yy) - 44 - ( ( 8 * topMarginPercent ) ) ,0);
					break;
				case GlobalEnums.enumVerticalPosition.bottom :
					newButton.transform.localPosition = new Vector3( (xx*84)+44 + ( marginX/2 ) , -(84*yy) - marginY - 40 ,0);
					break;
					
			}
			
			// Linking each button to the scroll view lets a drag that starts on a button still
			// scroll the list.
			newButton.GetComponent<UIDragScrollView>().scrollView = sv;
			
			newButton.GetComponent<BtnLevelSelector>().levelNum = (i+1);
			 
			 
			newButton.GetComponent<BtnLevelSelector>().starCount = levels[i].starCount;
			newButton.GetComponent<BtnLevelSelector>().locked = !levels[i].unlocked;
			if (! levels[i].unlocked ) {
				Destroy(newButton.GetComponent<UIButton>());
			}
			newButton.name = "btnLevel"+(i+1);
			levelsButtons.Add( newButton ); // In this var we register the buttons level in order to get / set some vars easily
			
			yy++;
		}
		
	}
	
	private GameObject createCustomPanel(string name, int startX, int PanelNum){
		return null;
	}
	
	void reloadPanel(){
		// Cleared during the rebuild so checkCurrentPanel does nothing in the meantime.
		canMovePanels = false;
		
		// Keeps at most two panels alive so two tweens never fight over one transform: the panel
		// before the current one goes before the new one is made, and the current one slides out.
		Destroy(panelPrevious); // DELETE the previous panel - so we get only 1 panelActual and 1 panelPrevious and move Tweening has no conflicts
		if ( GlobalVar.Instance.customImages ) {
			createCustomPanel("CustomPanelLevels00"+currentVisiblePanel, 0, currentVisiblePanel );
		} else {
			createPanel("PanelLevels00"+currentVisiblePanel, 0, currentVisiblePanel );
		}
		
		// Both directions end with the new panel heading for x = 0, whatever value
		// checkCurrentPanel set before.
		moveTo = 0;
		
		canMovePanels = true;
		canScrollPanels = true;
	}
	
	public static HomeLevelSelectorManager Instance {
		get {
			return instance;
		}
	}
	
	private void disableButtons (){
		// Gesture callbacks are subscribed in OnEnable, which runs before Start, so they can
		// arrive before startMeNow has created the list.
		if ( levelsButtons == null ) return;
		for (int i=0;i<levelsButtons.Count;i++){
			levelsButtons[i].GetComponent<BtnLevelSelector>().enabled = false;
		}
	}
	
	private void enableButtons (){
		if ( levelsButtons == null ) return;
		for (int i=0;i<levelsButtons.Count;i++){
			levelsButtons[i].GetComponent<BtnLevelSelector>().enabled = true;
		}
	}
	
	void Start () {
		stars.Play(true);
		// Instance is only set here, so other objects get null from it until this selector has
		// started.
		instance = this;
		startMeNow();
	}
	
	
	

	/// 
	/// Relies on Screen.width/height unless forced sizes are set
	/// 
	public void startMeNow(){
		
		// Get the screen sizes 
		if ( forceScreenWidth > -1 ){
			screenWidth = forceScreenWidth;
		} else {
			screenWidth = Screen.width;
		}
		if ( forceScreenHeight > -1 ){
			screenHeight = forceScreenHeight;
		} else {
			screenHeight = Screen.height;
		}
		
		
		int lastUnlockedLevelPosition = 0;
		if ( !GlobalVar.Instance.customImages ) {
			levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
			lastUnlockedLevelPosition = getlastUnlockedLevel(levels).lastUnlockedLevel; // Get last level unclocked

		}
		
		levelsButtons = new List<GameObject>();
		
		// if last unlocked is bigger than 10 we open the matching panel, otherwise the first panel
		// divided by 32 because : 32 buttons on Panel
		if ( lastUnlockedLevelPosition > 10 ) {
			// For lastUnlockedLevelPosition 40 this gives 40/32+1 = 2; setDifficulty below sets
			// the page again with the same formula when customImages is off.
			currentVisiblePanel = ( lastUnlockedLevelPosition / 32 ) + 1;
		} else {
			currentVisiblePanel = 0;
		}
		

		// On the first call canMovePanels is still false, so this returns at once; the move queued
		// by setDifficulty is applied by the first Update after started is set.
		checkCurrentPanel(); // check current panel, in start function, be carefull Awake should be clear of codes
		
		lastVisiblePanelCache = currentVisiblePanel;
		
		// Passing true makes setDifficulty set the page to lastUnlocked/32+1 and queue a Right
		// move, which checkCurrentPanel turns into that value minus one: last unlocked index 40
		// gives 2, then page 1, which holds indices 32 to 63.
		setDifficulty(GlobalVar.Instance.currentDifficulty,true);
		
		
		canMovePanels = true;
		canScrollPanels = true;
		started = true;
	}
	
	
	/// <summary>
	/// Scans the whole list: lastUnlockedLevel is the highest unlocked index, not a count, and
	/// stars of -1 are skipped. For unlocked [true, true, false] with stars [3, 1, -1] it returns 1
	/// and 4; an empty list returns 0 and 0.
	/// </summary>
	private LevelMiniInfo getlastUnlockedLevel (List<GlobalVar.levelNfo> lvls){
		LevelMiniInfo res = new LevelMiniInfo();
		for (int i=0;i<lvls.Count;i++){
			if ( lvls[i].unlocked ) { 
				res.lastUnlockedLevel = i;
			}
			if ( lvls[i].starCount > -1 ){
				res.totalStarsCount += lvls[i].starCount;
			}
		}
		
		return res;
	}
	
	void Update () {
		if ( !started ) return;
		checkCurrentPanel();
		
		// The previous button is hidden on page 0 and the next button on the last page.
		if ( currentVisiblePanel == 0 ) {
			if ( btnLevelsPrevious.active ) {
				btnLevelsPrevious.SetActiveRecursively(false);
			}
		} else {
			if ( !btnLevelsPrevious.active ) {
				btnLevelsPrevious.SetActiveRecursively(true);
			}
		}
		// Last page index by integer division: 96 levels give 96/32-1 = 2.
		int nbMax = ((GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty).Count) / 32 ) -1;
		if ( currentVisiblePanel == nbMax ) {
			if ( btnLevelsNext.active ) {
				btnLevelsNext.SetActiveRecursively(false);
			}
		} else {
			if ( !btnLevelsNext.active ) {
				btnLevelsNext.SetActiveRecursively(true);
			}
		}
	}
	
	public void forceCheckCurrentPanel(){
		// Jumps to page 0 and runs a check, so any pending direction is applied from there.
		lastVisiblePanelCache = 1;
		currentVisiblePanel = 0;
		checkCurrentPanel();
	}
	
	// 
	// User clicked next panel button
	public void nextPanel(){
		// Only queues the move; checkCurrentPanel applies it at once if no finger is dragging,
		// otherwise on a later Update.
		directionToMove = FingerGestures.SwipeDirection.Left;
		checkCurrentPanel();
	}
	// 
	// User clicked previous panel button
	public void previousPanel(){
		directionToMove = FingerGestures.SwipeDirection.Right;
		checkCurrentPanel();
	}
	///
	/// Check/Change for current panel
	private void checkCurrentPanel (){
		
		if ( !canMovePanels ) return;
		
		// If Swipe Action is detected
		if ( dragFingerIndex == -1 &&  directionToMove != FingerGestures.SwipeDirection.None ) {
			
			if ( directionToMove == FingerGestures.SwipeDirection.Left ){
				moveTo = 0;
				moveToDirection = FingerGestures.SwipeDirection.Left;
				currentVisiblePanel ++; // next panel	
			} else if ( directionToMove == FingerGestures.SwipeDirection.Right ){
				moveTo = 800;
				moveToDirection = FingerGestures.SwipeDirection.Right;
				currentVisiblePanel --; // Previous panel	
			}
			
			directionToMove = FingerGestures.SwipeDirection.None; // to cancel further swipe actions

			moveToCurrent = moveTo;
			
			// Clamps to 0 through count/32-1, so a move past either end rebuilds the same page.
			if ( currentVisiblePanel < 0 ) {
				currentVisiblePanel = 0;
			} else if ( currentVisiblePanel > (GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty).Count / 32) - 1 ) {
				currentVisiblePanel = (GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty).Count / 32) - 1;
			}
			
			reloadPanel();
		}

		// TWEEEEENING OF THE PANELS
		if ( moveTo != -1 && dragFingerIndex == -1 ) {
			
			Vector3 v1 = panelActual.transform.localPosition;
			Vector3 v2 = new Vector3( moveTo , v1.y , v1.z ) ;
			// Each frame covers 5*deltaTime of the remaining distance, about 8% at 60 fps, so the
			// panel eases toward moveTo.
			panelActual.transform.localPosition = Vector3.Lerp(v1,v2,5*Time.deltaTime);
			moveToCurrent = moveTo - panelActual.transform.localPosition.x;
			
			// While panelActual is more than 5 units from its target, the previous panel is kept
			// 800 units away from it on the side it leaves by: moving Left from 800, when the new
			// panel is at x = 400 the old one sits at -400.
			if ( !( moveToCurrent >= -5 && moveToDirection == FingerGestures.SwipeDirection.Left || moveToCurrent <= 5 && moveToDirection == FingerGestures.SwipeDirection.Right ) ) {
				if ( panelPrevious != null && dragFingerIndex == -1 ) {
					Vector3 v1Previous = panelActual.transform.localPosition;
					if ( moveToDirection == FingerGestures.SwipeDirection.Left ) {
						panelPrevious.transform.localPosition = new Vector3( v1Previous.x - 800 , v1Previous.y, v1Previous.z);
					} else if ( moveToDirection == FingerGestures.SwipeDirection.Right ) {
						panelPrevious.transform.localPosition = new Vector3( v1Previous.x + 800 , v1Previous.y, v1Previous.z);
					}
				}
			}
		}
	}
	
	
	
	private void FingerGestures_OnFingerSwipe (int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
		switch ( direction ) {
			case FingerGestures.SwipeDirection.Left : // Swipe to Left
					// A Left swipe means next page and is ignored on the last page; a Right swipe
					// is ignored on page 0.
					if ( currentVisiblePanel >= (GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty).Count / 32) -1 ) return;
					directionToMove  = FingerGestures.SwipeDirection.Left;
				break;
			case FingerGestures.SwipeDirection.Right : // Swipe to Right
					if ( currentVisiblePanel <= 0 ) return;
					directionToMove = FingerGestures.SwipeDirection.Right;
				break;
		}
	}
	private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
		// Records the finger; its moves then drive the panel directly.
		dragFingerIndex = fingerIndex;
    }
	
    private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		
		if ( fingerIndex == dragFingerIndex ) {
			if ( panelActual == null ) return;
			
			Vector3 v1 = panelActual.transform.localPosition;
			// Only the x delta is applied, so the panel slides horizontally.
			panelActual.transform.localPosition = new Vector3( v1.x + delta.x , v1.y , v1.z) ;
			disableButtons(); // When we drag the panel the ui should't accept clicks on buttons
			canScrollPanels = false;
			
		}
		
    }

    private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
		
        if (fingerIndex == dragFingerIndex) {
			dragFingerIndex = -1;
		}
		
		// Runs for any finger that ends a drag, not only the tracked one.
		enableButtons(); // User can now scroll levels panel, enable again

    }
	
	static public Vector3 GetWorldPos(Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        // Intersects the camera ray with the plane z = 0: t is the distance along the ray at which
        // z reaches 0.
        float t = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(t);
    }
	
	static public GameObject PickObject(Vector2 screenPos) {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        // Returns the first collider hit, or null when the ray hits nothing.
        if (Physics.Raycast(ray, out hit))
            return hit.collider.gameObject;
        return null;
    }
	
	#region DIFFICULTY
	public void setDifficulty (GlobalEnums.enumDifficulty difficulty, bool computeStartPanel) {
		
		// Stored first so the level lists read below, and in checkCurrentPanel, use the new
		// difficulty.
		GlobalVar.Instance.currentDifficulty = difficulty;
		
		switch ( difficulty ) {
			case GlobalEnums.enumDifficulty.Easy :
				btnDifficultyEasy.selectMe();
				btnDifficultyMedium.unSelectMe();
				btnDifficultyHard.unSelectMe();
				if ( computeStartPanel ) {
					if (!GlobalVar.Instance.customImages ) {
						LevelMiniInfo l = getlastUnlockedLevel(GlobalVar.Instance.getLevels(difficulty));
						currentVisiblePanel = ( l.lastUnlockedLevel / 32 ) + 1;
					}
				}
				// Each case queues a Right move, so the next checkCurrentPanel lowers the page
				// computed here by one and rebuilds the panel.
				directionToMove = FingerGestures.SwipeDirection.Right;
				break;
			case GlobalEnums.enumDifficulty.Normal :
				btnDifficultyEasy.unSelectMe();
				btnDifficultyMedium.selectMe();
				btnDifficultyHard.unSelectMe();
				if ( computeStartPanel ) {
					if (!GlobalVar.Instance.customImages ) {
						LevelMiniInfo l = getlastUnlockedLevel(GlobalVar.Instance.getLevels(difficulty));
						currentVisiblePanel = ( l.lastUnlockedLevel / 32 ) + 1;
	
					}
				}
				directionToMove = FingerGestures.SwipeDirection.Right;
				break;
			case GlobalEnums.enumDifficulty.Hard :
				btnDifficultyEasy.unSelectMe();
				btnDifficultyMedium.unSelectMe();
				btnDifficultyHard.selectMe();
				if ( computeStartPanel ){
					if (!GlobalVar.Instance.customImages ) {
						LevelMiniInfo l = getlastUnlockedLevel(GlobalVar.Instance.getLevels(difficulty));
						currentVisiblePanel = ( l.lastUnlockedLevel / 32 ) + 1;

					}
				}
				directionToMove = FingerGestures.SwipeDirection.Right;
				break;
		}
		
		// Only one of the two lists is refreshed, depending on customImages.
		if ( GlobalVar.Instance.customImages ) { 
			customLevels = GlobalVar.Instance.getCustomLevels(GlobalVar.Instance.currentDifficulty);
		} else {
			levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
		}
		
		// Persists the choice through GlobalVar.
		GlobalVar.Instance.saveLastDifficulty();
		
	}
	
	#endregion
}
