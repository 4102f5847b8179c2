/*
 * Drives a level-select screen built as a rotating cube whose four side panels show pages of
 * levels. Start fits the cube to the screen. It then calls setDifficulty, which loads the level
 * list, and loadPanels turns the cube to the page holding the last unlocked level. Swipes retarget
 * the rotation tween through moveCubeFace, and drags turn the cube directly and shift the tween's
 * target. Each frame, Update works out which page faces front and refills the panels when it
 * changes. Pages are 90 degrees of Y rotation apart, and tr, currentDestinationAngle and
 * lastAngleToAdd are shared by all these paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectorManager : MonoBehaviour {
    public GameObject CubeLevels;
    public PanelManager PanelLevelsPack001;
    public PanelManager PanelLevelsPack002;
    public PanelManager PanelLevelsPack003;
    public PanelManager PanelLevelsPack004;
    public DifficultyButton btnDifficultyEasy;
    public DifficultyButton btnDifficultyMedium;
    public DifficultyButton btnDifficultyHard;
    public UILabel debugLabel;
    /// <summary>
    /// Level data for the current difficulty, replaced by setDifficulty; a level number minus one
    /// is its index.
    /// </summary>
    public List<GlobalVar.levelNfo> levels;
    public GameObject RepereCube;
    public Camera camCube;

    #region instance
    // singleton instance

    private static LevelSelectorManager instance;

    // public property
    public static LevelSelectorManager Instance {
        get { return instance; }
    }
    #endregion

    /// <summary>
    /// Tween on CubeLevels whose from and to angles carry the running rotation. Start fetches it,
    /// and every rotation method needs it.
    /// </summary>
    private TweenRotation tr;
    public float angleLeft;
    public float totalRotation;
    public float rotateFactor;
    public float targetAngle;
    /// <summary>
    /// Page shown at the last panel refresh; -1 forces Update to refill the panels on the next
    /// frame.
    /// </summary>
    private int lastCurrentPanel;
    public int levelsByFace = 32;
    /// <summary>
    /// Highest page index, set by loadPanels; moveCubeFace keeps the destination within 0 to
    /// panelMaxIdx * 90.
    /// </summary>
    public int panelMaxIdx = -1;
    /// <summary>
    /// Last swipe direction, read by Update to follow the running tween.
    /// </summary>
    private FingerGestures.SwipeDirection directionToMove;

    /// <summary>
    /// Y angle the cube is heading to. Every move and clamp keeps it a multiple of 90, so dividing
    /// it by 90 gives a page.
    /// </summary>
    public float currentDestinationAngle;
    /// <summary>
    /// Signed angle of the latest move after clamping; Update scales it by the tween curve.
    /// </summary>
    private int lastAngleToAdd;

    /// <summary>
    /// Keeps one instance: a second copy destroys itself and its object. The first registers itself
    /// and destroys the debug label, so Update's null check then skips the label.
    /// </summary>
    private void Awake() {
        //destroy if duplicate
        if(instance != null && instance != this) {
            Destroy(this);
            Destroy(this.gameObject);
        }
        else {
            instance = this;

            DestroyImmediate(debugLabel);
        }
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so a disabled selector receives no
    /// gestures.
    /// </summary>
    void OnEnable() {
        //start listening on finger event
        FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
    }
    void OnDisable() {
        //stop listening
        FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
    }

    void Start() {
        AdsManager.Hide();

        Vector3 pos = new Vector3(0, 0, 830);

        CubeLevels.transform.localPosition = pos;

        GameObject v = RepereCube;

        Vector3 vecRes = camCube.WorldToScreenPoint(v.transform.position);

        bool quit = false;
        int cnt = 0;

        // Pushes the cube along its own forward axis in 0.01 steps until the marker's screen x is
        // no further right than the screen width, giving up after 200 steps (2 units).
        while (!quit) {
            cnt++;

            if (vecRes.x > Screen.width) {
                Debug.Log("v.x : " + vecRes.x);
                CubeLevels.transform.Translate(Vector3.forward * 0.01f);
                vecRes = camCube.WorldToScreenPoint(v.transform.position);
            }
            else {
                quit = true;
                break;
            }

            if (cnt >= 200) {
                quit = true;
                Debug.Log("exited at cnt : " + cnt);
                break;
            }
        }

        // Fetched before setDifficulty, because loadPanels and moveCubeFace use tr.
        tr = CubeLevels.GetComponent<TweenRotation>();

        setDifficulty(GlobalVar.Instance.currentDifficulty, true);

    }

    public void loadPanels() {
        tr.to = Vector3.zero;
        // -1 makes the next Update refill all four panels for the page it computes.
        lastCurrentPanel = -1;
        // Example: last unlocked index 70 with 32 levels per face gives levelFloor 2; with 128
        // levels, panelMaxIdx is 3.
        LevelMiniInfo info = getlastUnlockedLevel(levels);
        int levelFloor = info.lastUnlockedLevel / levelsByFace;
        // moveCubeFace starts the tween from tr.to, so the cube turns back onto the page from
        // (levelFloor + 1) * 90.
        tr.to = new Vector3(0, (levelFloor * 90f) + 90f, 0);
        // Must be set before moveCubeFace, which clamps against it.
        panelMaxIdx = (levels.Count / (levelsByFace)) - 1;
        // setDifficulty has reset currentDestinationAngle to 0, so this moves the destination to
        // levelFloor * 90, e.g. 180.
        moveCubeFace((int)(-currentDestinationAngle + (levelFloor * 90f)));
        // Only the front page gets clickable buttons; setPanelButtons skips indexes past
        // panelMaxIdx.
        setPanelButtons(PanelLevelsPack001, levelFloor, true);
        setPanelButtons(PanelLevelsPack002, levelFloor + 1, false);
        setPanelButtons(PanelLevelsPack003, levelFloor + 2, false);
        setPanelButtons(PanelLevelsPack004, levelFloor + 3, false);
    }

    public void setPanelButtons(PanelManager pm, int PanelIdx, bool enableButtons) {
        // An out-of-range page leaves the panel as it was.
        if(PanelIdx < 0)
            return;

        if(PanelIdx > panelMaxIdx)
            return;

        // The title shows the page's level range at 32 per page, e.g. page 2 gives 65-96.
        pm.LblLevelTopTitle.text = string.Format(TextManager.translate["Level : {0}"], ((PanelIdx * 32) + 1) + "-" + ((PanelIdx * 32) + 32));

        for (int i = 0; i < 32; i++) {
            BtnLevelSelector btnSel = pm.buttons[i].GetComponent<BtnLevelSelector>();
            // Level numbers start at 1, so the list index is levelNum - 1.
            btnSel.levelNum = PanelIdx * 32 + 1 + i;
            // An error while reading stars is logged, and the button keeps its previous count.
            try {
                btnSel.starCount = levels[btnSel.levelNum - 1].starCount;
            }
            catch (Exception) {
                Debug.Log("pb ??? : " + btnSel.levelNum);
            }

            btnSel.locked = !levels[btnSel.levelNum - 1].unlocked;

            btnSel.GetComponent<BoxCollider>().enabled = enableButtons;
        }

        // Reruns each button's Start after its fields are set, so its setup sees the new values.
        pm.SetupButton();
    }

    void Update() {
        // Escape first closes the Facebook panels if they are open; otherwise it loads the Home
        // scene.
        if(Input.GetKeyDown(KeyCode.Escape)) {

            if(FacebookManager.Instance != null && FacebookManager.Instance.isActive) {
                FacebookManager.Instance.DisableAllPanel(true);
                return;
            }
            else {
                Application.LoadLevel("Home");
            }
        }

        int currentPanel = 0;

        // While the tween runs, the page is estimated from its progress. Example: from.y 90,
        // lastAngleToAdd 90 and curve value 0.6 give (90 + 54) / 90 = 1.6, rounded to page 2. Any
        // other direction leaves the page at 0.
        if (tr.enabled) {
            Vector3 from = Vector3.zero;

            switch (directionToMove) {
                case FingerGestures.SwipeDirection.Left:
                    from = tr.from;
                    currentPanel = Mathf.RoundToInt((from.y + (lastAngleToAdd * tr.animationCurve.Evaluate(tr.tweenFactor))) / 90);
                    break;
                case FingerGestures.SwipeDirection.Right:
                    from = tr.from;
                    currentPanel = Mathf.RoundToInt((from.y + (lastAngleToAdd * tr.animationCurve.Evaluate(tr.tweenFactor))) / 90);
                    break;
            }
        } else {
            currentPanel = Mathf.RoundToInt(currentDestinationAngle / 90);
        }

        if (lastCurrentPanel != currentPanel) {
            // Panel k always shows a page congruent to k - 1 mod 4. The front panel gets the
            // current page, the side panels its neighbours, and the back panel the page two away.
            // A negative page matches no case.
            switch (currentPanel % 4) {
                case 0:
                    setPanelButtons(PanelLevelsPack001, currentPanel, true);
                    setPanelButtons(PanelLevelsPack002, currentPanel + 1, false);
                    setPanelButtons(PanelLevelsPack003, currentPanel + 2, false);
                    setPanelButtons(PanelLevelsPack004, currentPanel - 1, false);
                    break;
                case 1:
                    setPanelButtons(PanelLevelsPack001, currentPanel - 1, false);
                    setPanelButtons(PanelLevelsPack002, currentPanel, true);
                    setPanelButtons(PanelLevelsPack003, currentPanel + 1, false);
                    setPanelButtons(PanelLevelsPack004, currentPanel + 2, false);
                    break;
                case 2:
                    setPanelButtons(PanelLevelsPack001, currentPanel + 2, false);
                    setPanelButtons(PanelLevelsPack002, currentPanel - 1, false);
                    setPanelButtons(PanelLevelsPack003, currentPanel, true);
                    setPanelButtons(PanelLevelsPack004, currentPanel + 1, false);
                    break;
                case 3:
                    setPanelButtons(PanelLevelsPack001, currentPanel + 1, false);
                    setPanelButtons(PanelLevelsPack002, currentPanel + 2, false);
                    setPanelButtons(PanelLevelsPack003, currentPanel - 1, false);
                    setPanelButtons(PanelLevelsPack004, currentPanel, true);
                    break;
            }

            // Refills happen only when the page changes.
            lastCurrentPanel = currentPanel;
        }

        if(debugLabel != null) {
            debugLabel.text = "panel : " + currentPanel;
        }
    }

    /// <summary>
    /// Rotate Cube faces depending to the swipe direction
    /// </summary>
    /// <param name="fingerIndex"></param>
    /// <param name="startPos"></param>
    /// <param name="direction"></param>
    /// <param name="velocity"></param>
    private void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {

        // Gestures are ignored while the Facebook overlay is active.
        if(FacebookManager.Instance.isActive)
            return;

        // Velocity over screen width picks the number of faces: below 4 one, below 6 two, below 8
        // three, otherwise the truncated value. Example: 5000 on a 1000-pixel-wide screen gives 5,
        // so two faces.
        float velocityMoveSelect = velocity / Screen.width;

        int moveSelect = 1;
        if(velocityMoveSelect < 4) {
            moveSelect = 1;
        }
        else if(velocityMoveSelect < 6) {
            moveSelect = 2;
        }
        else if(velocityMoveSelect < 8) {
            moveSelect = 3;
        }
        else {
            moveSelect = (int)velocityMoveSelect;
        }

        // Left swipes add angle and right swipes remove it; the direction is kept for Update.
        switch(direction) {
            case FingerGestures.SwipeDirection.Left:
                directionToMove = FingerGestures.SwipeDirection.Left;
                gotoNextCubeFace(moveSelect);
                break;
            case FingerGestures.SwipeDirection.Right:
                directionToMove = FingerGestures.SwipeDirection.Right;
                gotoPreviousCubeFace(moveSelect);
                break;
        }
    }

    /// <summary>
    /// -1 when no drag is in progress; only the finger that began the drag turns the cube.
    /// </summary>
    private int dragFingerIndex = -1;

    /// <summary>
    /// Pause current Cube face rotation
    /// </summary>
    /// <param name="fingerIndex"></param>
    /// <param name="fingerPos"></param>
    /// <param name="startPos"></param>
    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
        if(FacebookManager.Instance.isActive)
            return;

        dragFingerIndex = fingerIndex;

        // A running rotation is stopped so dragging takes over; the target angle becomes the angle
        // reached, the share of the turn already done.
        if(tr.enabled) {
            Vector3 ang = tr.to;
            tr.to = new Vector3(ang.x, tr.from.y + ((ang.y - tr.from.y) * tr.animationCurve.Evaluate(tr.tweenFactor)), ang.z);
            tr.enabled = false;
        }
    }

    /// <summary>
    /// Rotate current Cube face depending to the finger movement speed
    /// </summary>
    /// <param name="fingerIndex"></param>
    /// <param name="fingerPos"></param>
    /// <param name="delta"></param>
    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
        if (FacebookManager.Instance.isActive)
            return;

        if (fingerIndex == dragFingerIndex) {
            // Turns the cube by -delta.x times the frame time, in degrees around Y, and shifts
            // tr.to by the same amount. The next moveCubeFace therefore starts its tween from the
            // dragged angle, while currentDestinationAngle stays unchanged.
            float fingerMove = -delta.x;
            Vector3 deltaMove = new Vector3(0, fingerMove, 0);
            CubeLevels.transform.Rotate(deltaMove * Time.deltaTime);

            tr.to += (deltaMove * Time.deltaTime);
        }
    }

    /// <summary>
    /// Start Cube face rotation
    /// </summary>
    /// <param name="fingerIndex"></param>
    /// <param name="fingerPos"></param>
    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
        if (FacebookManager.Instance.isActive)
            return;

        // Ending a drag starts no tween; the cube stays where it was dragged until the next move.
        if (fingerIndex == dragFingerIndex) {
            dragFingerIndex = -1;
            rotateFactor = 0;
        }
    }

    /// <summary>
    /// Move to the previous cube face
    /// </summary>
    /// <param name="count">number of the face</param>
    public void gotoPreviousCubeFace(int count) {
        moveCubeFace(-90 * count);
    }

    /// <summary>
    /// Move to the next cube face
    /// </summary>
    /// <param name="count">number of the face</param>
    public void gotoNextCubeFace(int count) {
        moveCubeFace(90 * count);
    }

    /// <summary>
    /// Move the cube clock-wise or counter clock-wise depending of the angle to be added
    /// </summary>
    /// <param name="angleToAdd">the angle to be added to current's Cube face rotation angle</param>
    public void moveCubeFace(int angleToAdd) {
        // Clamps the destination to 0..panelMaxIdx * 90. Example: at 90, adding -270 gives -180,
        // so angleToAdd becomes -90 and the target is 0; with panelMaxIdx 3, adding 270 at 180
        // becomes 90.
        if (currentDestinationAngle + angleToAdd < 0) {
            angleToAdd -= (int)currentDestinationAngle + angleToAdd;
        } else if (currentDestinationAngle + angleToAdd > panelMaxIdx * 90) {
            angleToAdd = (panelMaxIdx * 90) - (int)currentDestinationAngle;
        }

        lastAngleToAdd = angleToAdd;

        tr.enabled = false;
        currentDestinationAngle += angleToAdd;
        // from takes the previous target rather than the cube's current angle, so a move made
        // mid-tween starts from that target.
        tr.from = tr.to;
        tr.to = new Vector3(0, currentDestinationAngle, 0);
        tr.enabled = true;
        tr.ResetToBeginning();
        tr.Play();
    }

    /// <summary>
    /// Result of getlastUnlockedLevel: the zero-based index of the last unlocked level and the sum
    /// of star counts.
    /// </summary>
    public class LevelMiniInfo {
        public int lastUnlockedLevel;
        public int totalStarsCount;

        public LevelMiniInfo() {

        }
    }

    /// <summary>
    /// Scans the whole level list. The highest unlocked index wins, 0 if none is unlocked, and
    /// negative star counts are left out of the total.
    /// </summary>
    private LevelMiniInfo getlastUnlockedLevel(List<GlobalVar.levelNfo> lvls) {
        LevelMiniInfo levelInfo = new LevelMiniInfo();

        for (int i = 0; i < levels.Count; i++) {
            if (levels[i].unlocked) {
                levelInfo.lastUnlockedLevel = i;
            }

            if(levels[i].starCount > -1)
                levelInfo.totalStarsCount += levels[i].starCount;
        }

        return levelInfo;
    }

    public void setDifficulty(GlobalEnums.enumDifficulty difficulty, bool computeStartPanel) {
        // Reset so that loadPanels computes its move from angle 0.
        currentDestinationAngle = 0;

        GlobalVar.Instance.currentDifficulty = difficulty;

        // Highlights the chosen button; with computeStartPanel, the level list is reloaded and the
        // cube turned to its page. A value outside the three cases changes no button and reloads
        // nothing here.
        switch (difficulty) {
            case GlobalEnums.enumDifficulty.Easy:
                btnDifficultyEasy.selectMe();
                btnDifficultyMedium.unSelectMe();
                btnDifficultyHard.unSelectMe();

                if (computeStartPanel) {
                    levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
                    loadPanels();
                }

                break;
            case GlobalEnums.enumDifficulty.Normal:
                btnDifficultyEasy.unSelectMe();
                btnDifficultyMedium.selectMe();
                btnDifficultyHard.unSelectMe();

                if (computeStartPanel) {
                    levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
                    loadPanels();
                }

                break;
            case GlobalEnums.enumDifficulty.Hard:
                btnDifficultyEasy.unSelectMe();
                btnDifficultyMedium.unSelectMe();
                btnDifficultyHard.selectMe();

                if (computeStartPanel) {
                    levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
                    loadPanels();
                }

                break;
        }

        // Only the level list is replaced and no tween starts, though currentDestinationAngle is
        // now 0.
        if(!computeStartPanel) {
            levels = GlobalVar.Instance.getLevels(GlobalVar.Instance.currentDifficulty);
        }

        // The chosen difficulty is saved in every case.
        GlobalVar.Instance.saveLastDifficulty();
    }
}
