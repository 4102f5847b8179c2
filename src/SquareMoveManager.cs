/*
 * Turns a picture scrambled across six nested targets back into place from drag and arrow-key
 * input. Drags and keys only add to idealYaw and idealPitch. Each LateUpdate, Apply eases yaw and
 * pitch toward those goals and turns target by the gap that remains. It then gives target2 to
 * target6 multiples of target's angles and sets every square to the summed turn.
 * StartOrRestartLevel must run first: it resets everything, sets far-off goals to scramble the
 * picture and opens input after 0.1 seconds. Update checks each frame whether target is near
 * identity, then runs a two-second unwind of all targets before reporting the win.
 */
using UnityEngine;
using System.Collections;


public class SquareMoveManager : MonoBehaviour
{
	static SquareMoveManager instance;
	
	/// <summary>
	/// target is the piece the player turns; the other five are driven from it in Apply and are
	/// reset and unwound together with it.
	/// </summary>
	public Transform target;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;
	
	/// <summary>
	/// False from StartOrRestartLevel until gameIsReadyIn fires; while false, drags are ignored,
	/// Apply always takes its easing branch and the win check is skipped.
	/// </summary>
	private bool gameStarted;
	
	// The speed multiplier applied to drag and key input.
	public float moveSpeed = 1.0f;
	// Should pitch angle be clamped?
	public bool clampPitchAngle = true;
	// The minimum pitch angle (looking down)
	public float minPitch = -20.0f;
	// The maximum pitch angle (looking up)
	public float maxPitch = 80.0f;
	// The horizontal mouse sensitivity.
	public float yawSensitivity = 80.0f;
	// The vertical mouse sensitivity.
	public float pitchSensitivity = 80.0f;
	
    /// <summary>
    /// Only written when displayDebugInfo is set; otherwise StartOrRestartLevel destroys the label
    /// component.
    /// </summary>
    public UILabel	tmpDebugInfoLabel;
    public bool		displayDebugInfo = false;

	/// <summary>
	/// When off, Apply turns the whole remaining gap in one frame once the game has started.
	/// </summary>
	public bool	smoothMotion = true;
	public float smoothOrbitSpeed = 4;

	/**
	 * Static property to get the instance of the most recently awakened SquareMoveManager.
	 * @return The most recently awakened instance of SquareMoveManager.
	 */
	public static SquareMoveManager Instance {
		get {
			return instance;
		}
	}
	
	// Functional variables
	public float yaw;
	/// <summary>
	/// yaw and pitch trail idealYaw and idealPitch; Apply turns target by the gap between them,
	/// divided by the matching sensitivity.
	/// </summary>
	public float pitch;
	public float idealYaw;
	public float idealPitch;
	public float IdealYaw {
		get {
			return idealYaw;
		}
		set {
			idealYaw = value;
		}
	}
	
	public float Pitch {
		get {
			return pitch;
		}
	}
	public float IdealPitch {
		get {
			return idealPitch;
		}
		set {
			idealPitch = value;
		}
	}
	// Used to keep track of whether the MouseLook is moving or not.
	public bool isMoving = false;
	
	/// <summary>
	/// Key-repeat ramp: it grows by 1 per second while any arrow key is held, is capped at 6 and
	/// drops back to 1 on any frame with no key, so held keys speed up to six times.
	/// </summary>
	float cntKey = 1;
	
	
	/// <summary>
	/// Drag events reach FingerGestures_OnDragMove only while enabled; OnDisable removes the same
	/// handler.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
	}

	void OnDisable()
	{
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
	}
	
	
	private float	lastPanTime;
	
	/// <summary>
	/// SquaresManager.setDifficulty passes 2 divided by the difficulty level, so level 6 gives
	/// about 0.33 and every drag and key step is a third as large.
	/// </summary>
	public void setMoveSpeed(float speed)
	{
		moveSpeed = speed;
	}
	
	public bool tutorialMode = true;
	/// <summary>
	/// Selects which drag axes are allowed and how StartOrRestartLevel scrambles; only 0, 1 and 2
	/// have cases, so any other level in tutorial mode takes no drag and gets no scramble.
	/// </summary>
	int tutoLevel = 2;
	
	/// <summary>
	/// -1 turns tutorial mode off; any other value turns it on at that level.
	/// </summary>
	public void setTutoLevel(int level)
	{
		if(level == -1)
		{
			tutorialMode = false;
			tutoLevel = -1;
		}
		else
		{
			tutorialMode = true;
			tutoLevel = level;
		}
	}
	
	/// <summary>
	/// Turns a drag delta into goal changes: delta.x*0.02*yawSensitivity*moveSpeed is added to
	/// idealYaw, and delta.y*0.03*pitchSensitivity*moveSpeed is subtracted from idealPitch. With
	/// the defaults, a 10-pixel drag to the right adds 16 to idealYaw. Drags are ignored until the
	/// global game is ready, while the hint UI is shown and before gameStarted.
	/// </summary>
	void FingerGestures_OnDragMove( Vector2 fingerPos, Vector2 delta )
	{
		if(!GlobalVar.Instance.gameIsReady)
			return;
		
		if(SquareGameManager.Instance.uiRootHint.gameObject.activeSelf)
			return;

		if(!gameStarted)
			return;
		
		
        if ( target )
        {
			// Tutorial 0 lets only rightward drags through and tutorial 1 only upward ones,
			// matching the one-axis scramble each of these levels sets up.
			if(tutorialMode)
			{
				switch(tutoLevel)
				{
				case 0: 
					if(delta.x > 0)
						idealYaw += delta.x * 0.02f * yawSensitivity * moveSpeed;
					break;
				case 1:
					if(delta.y > 0)
						idealPitch -= delta.y * 0.03f * pitchSensitivity * moveSpeed;
					break;
				case 2: 
					idealYaw += delta.x * 0.02f * yawSensitivity * moveSpeed;
					idealPitch -= delta.y * 0.03f * pitchSensitivity * moveSpeed;
					break;
				}
			}
			else
			{
				idealYaw += delta.x * 0.02f * yawSensitivity * moveSpeed;
				idealPitch -= delta.y * 0.03f * pitchSensitivity * moveSpeed;
			}
		}
	}
	

	/**
	 * Sets the current instance on awake and destroys any previous instance.
	 */
	void Awake()
	{
		if (instance != null) {
			Destroy(instance);
			Debug.Log("SquareMoveManager deja instancé !");
		}
		
		instance = this;
	}
	
	public GameObject	cameraSkybox;
	
	/// <summary>
	/// Calls Reset, then sets goals far from the current angles so the easing in Apply spins the
	/// picture away before play. Outside the tutorial, each goal gets a random sign and a size of
	/// 1000 to 3200 for yaw or 2000 to 3600 for pitch. With smoothMotion on, the eased turns add up
	/// to about four times the gap over sensitivity, so a yaw goal of 1000 at sensitivity 80 turns
	/// target about 50 degrees.
	/// </summary>
	public void StartOrRestartLevel(){
		
		if(!displayDebugInfo)
			Destroy(tmpDebugInfoLabel);
		
		
		Reset();
	
		// gameStarted is cleared before Apply, so this call and the next frames take the easing
		// branch.
		GameEnded = false;
		gameStarted = false;
		
		Vector3 tmp = target.transform.eulerAngles;
		yaw = idealYaw = tmp.y;
		pitch = idealPitch = tmp.x;
		
		// Tutorial 0 scrambles about yaw only, tutorial 1 about pitch only and tutorial 2 about
		// both; the snap windows in Apply finish the first two once the player turns back near the
		// start.
		if(tutorialMode)
		{
			switch(tutoLevel)
			{
			case 0: 
				yaw = 0;
				pitch = 0;
				idealYaw = -1000;
				idealPitch = 0;
				break;
			case 1:
				idealYaw = 0;
				idealPitch = 1000;
				break;
			case 2: 
				idealYaw = -1000;
				idealPitch = -1000;
				break;
			}
		}
		else
		{
			float r1 = Random.Range(1000f, 3200f);
			float r2 = Random.Range(2000f, 3600f);
			
			idealYaw = Random.Range(0, 2) == 0 ? r1 : -r1;
			idealPitch = Random.Range(0, 2) == 0 ? r2 : -r2;
		}
		
		Apply();
		
		// Input and the win check open 0.1 seconds later, once the scramble has begun.
		StartCoroutine(gameIsReadyIn(0.1f));
	}
	
	/// <summary>
	/// Waits the given seconds, then sets gameStarted, which lets drags, the win check and the
	/// snap-when-close branch of Apply take effect.
	/// </summary>
	IEnumerator gameIsReadyIn(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		
		gameStarted = true;
	}
	
	/// <summary>
	/// Puts every target and goal back at zero and picks a new random skybox offset. It ends with
	/// Apply so the squares and the derived targets match the cleared state. gmx and gmy are
	/// cleared here because Apply only ever adds to them.
	/// </summary>
	public void Reset()
	{
		skyrotation = new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f));
		
		WinAnimDone = false;
		
		yaw = 0;
		pitch = 0;
		idealYaw = 0;
		idealPitch = 0;
		
		gmx = 0;
		gmy = 0;
		
		target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target2.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target3.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target4.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target5.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target6.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		
		Apply();
	}
	
	/// <summary>
	/// GameEnded starts the unwind and stops LateUpdate from calling Apply; WinAnimDone marks the
	/// unwind's end and stops Update right after the readiness and key handling.
	/// </summary>
	bool GameEnded = false;
	bool WinAnimDone = false;
	
	GameObject fake;
	
	
	/// <summary>
	/// Angles captured when the picture is found; Update lerps each target from these to zero as
	/// finalFactor goes from 0 to 1.
	/// </summary>
	Vector3 finalVectorFrom1;
	Vector3 finalVectorFrom2;
	Vector3 finalVectorFrom3;
	Vector3 finalVectorFrom4;
	Vector3 finalVectorFrom5;
	Vector3 finalVectorFrom6;
	float finalFactor;
	/// <summary>
	/// Fixed random offset applied after the skybox copies target's rotation, so the sky turns with
	/// the picture but from a different start each level.
	/// </summary>
	Vector3 skyrotation;
	
	/// <summary>
	/// Running sums of every turn Apply has given target, in degrees about x and y; each square
	/// gets them as plain Euler angles.
	/// </summary>
	float gmx;
	float gmy;
	void Update(){
		
		
		cameraSkybox.transform.localRotation = target.transform.localRotation;
		cameraSkybox.transform.Rotate(skyrotation);
		
		
		if(!GlobalVar.Instance.gameIsReady)
			return;
		
		bool keyPressed = false;
		cntKey += 1 * Time.deltaTime;
		cntKey = Mathf.Clamp(cntKey, 1, 6);

        // With the defaults and moveSpeed 1, one frame of a held key moves a goal by 1.6 at first
        // and by 9.6 after five seconds.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
			keyPressed = true;
			idealYaw -= 1 * (0.02f*cntKey) * yawSensitivity * moveSpeed;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
			keyPressed = true;
			idealYaw += 1 * (0.02f*cntKey) * yawSensitivity * moveSpeed;
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
			keyPressed = true;
			idealPitch -= 1 *  (0.02f*cntKey) * yawSensitivity * moveSpeed; 
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
			keyPressed = true;
			idealPitch += 1 *  (0.02f*cntKey) * yawSensitivity * moveSpeed; 
        }
		
		if(!keyPressed)
			cntKey = 1;
		
		// The keys above still change the goals during the start delay, and Apply eases toward
		// them.
		if(!gameStarted)
			return;
		
		if(WinAnimDone)
			return;
		
        if (displayDebugInfo) {
            tmpDebugInfoLabel.text = "x : " + target.localRotation.x + " / y : " + target.localRotation.y + " | ";
            tmpDebugInfoLabel.text += "\nw : " + Screen.width + " / h : " + Screen.height + " / dpi : " + Screen.dpi;
        }
        
		// GameEnded is set inside, so this block runs once per level and later frames go to the
		// unwind.
		if(isPictureFound() && !GameEnded)
		{
			SquareGameManager.Instance.finished = true;
			SquareGameManager.Instance.hideGameUI();
			
			// Levels passed on are one-based: the loaded index plus one.
			GlobalVar.Instance.setLevelStar(GlobalVar.Instance.currentLoadedLevelIdx+1, SquareGameManager.Instance.getStarsLevel(), true, GlobalVar.Instance.currentDifficulty);
			switch(GlobalVar.Instance.currentDifficulty)
			{
			case GlobalEnums.enumDifficulty.Easy:
				GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ReachedLevelEasy, GlobalVar.Instance.currentLoadedLevelIdx + 1);
				break;
			case GlobalEnums.enumDifficulty.Normal:
				GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ReachedLevelNormal, GlobalVar.Instance.currentLoadedLevelIdx + 1);
				break;
			case GlobalEnums.enumDifficulty.Hard:
				GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ReachedLevelHard, GlobalVar.Instance.currentLoadedLevelIdx + 1);
				break;
			}
			
			for (int i = 0;i<SquaresManager.Instance.planes.Count;i++)
			{
				SquaresManager.Instance.planes[i].AddComponent<PieceFallDown>();
			}
			GameEnded = true;
			
			SquareGameManager.Instance.tutoHand.hideTuto();
			
			SquareGameManager.Instance.ActivateWinGlow();
			
			// Dropping x and y but keeping z leaves each target only its roll; the unwind then
			// lerps that roll to zero.
			target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,target.transform.localRotation.eulerAngles.z));
			target2.transform.localRotation = Quaternion.Euler(new Vector3(0,0,target2.transform.localRotation.eulerAngles.z));
			target3.transform.localRotation = Quaternion.Euler(new Vector3(0,0,target3.transform.localRotation.eulerAngles.z));
			target4.transform.localRotation = Quaternion.Euler(new Vector3(0,0,target4.transform.localRotation.eulerAngles.z));
			target5.transform.localRotation = Quaternion.Euler(new Vector3(0,0,target5.transform.localRotation.eulerAngles.z));
			target6.transform.localRotation = Quaternion.Euler(new Vector3(0,0,target6.transform.localRotation.eulerAngles.z));
			
			finalVectorFrom1 = target.transform.localRotation.eulerAngles;
			finalVectorFrom2 = target2.transform.localRotation.eulerAngles;
			finalVectorFrom3 = target3.transform.localRotation.eulerAngles;
			finalVectorFrom4 = target4.transform.localRotation.eulerAngles;
			finalVectorFrom5 = target5.transform.localRotation.eulerAngles;
			finalVectorFrom6 = target6.transform.localRotation.eulerAngles;
			finalFactor = 0;
		}
		else if(GameEnded)
		{
			// finalFactor rises 0.5 per second, so the unwind takes about two seconds. On the
			// frame it reaches 1 it is pinned there, GameWon is called once and WinAnimDone stops
			// any further Update work.
			if(finalFactor >= 1)
			{
				finalFactor = 1;
				SquareGameManager.Instance.GameWon();
				WinAnimDone = true;
			}
			else
			{
				finalFactor += 0.5f * Time.deltaTime;
			}
			
			target.transform.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom1, new Vector3(0,0,0), finalFactor));
			target2.transform.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom2, new Vector3(0,0,0), finalFactor));
			target3.transform.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom3, new Vector3(0,0,0), finalFactor));
			target4.transform.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom4, new Vector3(0,0,0), finalFactor));
			target5.transform.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom5, new Vector3(0,0,0), finalFactor));
			target6.transform.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom6, new Vector3(0,0,0), finalFactor));
			
		}
	}
	
	/// <summary>
	/// Tests the x and y parts of target's local quaternion, not its Euler angles, against a band
	/// that widens as difficulty eases: 0.0015 for Hard and for any unlisted value, 0.003 for
	/// Normal and 0.0045 for Easy. A quaternion x of 0.0015 is about 0.17 degrees of turn about x.
	/// </summary>
	bool isPictureFound()
	{
		switch(GlobalVar.Instance.currentDifficulty)
		{
		default :
		case GlobalEnums.enumDifficulty.Hard:
			return target.localRotation.x < 0.0015f && target.localRotation.x > -0.0015f && target.localRotation.y < 0.0015f && target.localRotation.y > -0.0015f;
		case GlobalEnums.enumDifficulty.Normal:
			return target.localRotation.x < 0.003f && target.localRotation.x > -0.003f && target.localRotation.y < 0.003f && target.localRotation.y > -0.003f;
		case GlobalEnums.enumDifficulty.Easy:
			return target.localRotation.x < 0.0045f && target.localRotation.x > -0.0045f && target.localRotation.y < 0.0045f && target.localRotation.y > -0.0045f;
		}
	}

	
	/**
	 * Calculate the yaw and pitch values based on the current settings and mouse input.
	 */
	void Apply(){
		
		// Before the game starts the easing branch always runs, so the scramble plays out even
		// once the gap is small; once started, without smoothMotion the whole gap is turned at once.
		if (((Mathf.Abs(idealYaw - yaw) > 0.01f) || (Mathf.Abs(idealPitch-pitch) > 0.01f)) || !gameStarted)
		{
			// 0.2 makes yaw and pitch close a fifth of the remaining gap each frame; 0 leaves them
			// in place, so the full gap is turned and they are then snapped to the goals.
			float effectiveSmoothSpeed = (smoothMotion || !gameStarted) ? 0.2f : 0f;
			yaw = Mathf.Lerp(yaw, idealYaw, effectiveSmoothSpeed);
			pitch = Mathf.Lerp(pitch, idealPitch, effectiveSmoothSpeed);
			
			// The turn applied is the gap left after easing, divided by sensitivity. For example,
			// with yaw 0, idealYaw 1000 and sensitivity 80, yaw becomes 200 and target turns
			// 800/80 = 10 degrees about world y this frame.
			float verticalRotationCorrected = (idealPitch- pitch) / pitchSensitivity;
			float horizontalRotationCorrected = (idealYaw - yaw) / yawSensitivity;
			if (effectiveSmoothSpeed == 0f)
			{
				yaw = idealYaw;
				pitch = idealPitch;
			}
			Vector3 tmpEarthRotation = new Vector3(verticalRotationCorrected, horizontalRotationCorrected, 0);
			// In world space, yaw and pitch always act about the fixed world axes, whatever the
			// current orientation.
			target.Rotate(tmpEarthRotation, Space.World);
			
			
			Vector3 tmpDeltarot = target.localRotation.eulerAngles;
			
			// In tutorials 0 and 1, once target's angle on the practiced axis enters the window
			// just before zero (y between 0 and 10, or x between 320 and 360), target snaps to
			// identity, which then passes isPictureFound.
			if(tutorialMode)
			{
				if(tutoLevel == 0)
				{
					if(tmpDeltarot.y > 0 && tmpDeltarot.y < 10)
					{
						target.localRotation = Quaternion.Euler(new Vector3(0,0,0));
						tmpDeltarot = target.localRotation.eulerAngles;
					}
				}
				else if(tutoLevel == 1)
				{
					if(tmpDeltarot.x < 360 && tmpDeltarot.x > 320)
					{
						target.localRotation = Quaternion.Euler(new Vector3(0,0,0));
						tmpDeltarot = target.localRotation.eulerAngles;
					}
					
				}
			}
			
			// target2 to target6 take 2, 4, 8, 16 and 32 times target's x and y angles, so an
			// error grows along the chain: 1 degree off, read as 359, becomes 11488 degrees on
			// target6, which is 32 degrees off. All of them reach zero together only when target
			// does.
			Quaternion targetRotation = target.localRotation;
			float targetRotX = targetRotation.eulerAngles.x;
			float targetRotY = targetRotation.eulerAngles.y;
			
			target2.localRotation = Quaternion.Euler(targetRotX * 2, targetRotY * 2, tmpDeltarot.z);
			target3.localRotation = Quaternion.Euler(targetRotX * 4, targetRotY * 4, tmpDeltarot.z);
			target4.localRotation = Quaternion.Euler(targetRotX * 8, targetRotY * 8, tmpDeltarot.z);
			target5.localRotation = Quaternion.Euler(targetRotX * 16, targetRotY * 16, tmpDeltarot.z);
			target6.localRotation = Quaternion.Euler(targetRotX * 32, targetRotY * 32, tmpDeltarot.z);
			
			gmx += verticalRotationCorrected;
			gmy += horizontalRotationCorrected;
			
			Debug.Log("gmx : " + gmx + " / gmy : " + gmy);
			for (int i = 0;i<SquaresManager.Instance.squares.Count;i++)
			{
				SquaresManager.Instance.squares[i].transform.localRotation = Quaternion.Euler(new Vector3(gmx, gmy, 0));
			}
			
			// Used to determine whether the mouselook is in motion or not
			isMoving = true;
		}
		else
		{
			// Once both gaps are under 0.01, the leftover is dropped and movement is reported as
			// stopped.
			if(gameStarted)
			{
				yaw = idealYaw;
				pitch = idealPitch;
				
				// Used to determine whether the mouselook is in motion or not
				isMoving = false;
			}
			else
			{
				isMoving = true;
			}
		}
	}

	/**
	 * Normalizes a given quaternion for stability.
	 * @param q The quaternion to normalize.
	 * @return The normalized quaternion.
	 */
	Quaternion Normalize(Quaternion q){
		// Don't normalize if we don't have to
		float mag = (q.w*q.w + q.x*q.x + q.y*q.y + q.z*q.z);
		// mag is the squared length; when it is within 0.0001 of 1 the quaternion is returned as
		// is, otherwise every part is divided by the length.
		float tolerance = 0.0001f;
		if(Mathf.Abs(mag - 1.0f) > tolerance){
			float sqrt = Mathf.Sqrt(mag);
			return new Quaternion(q.x / sqrt, q.y / sqrt, q.z / sqrt, q.w / sqrt);
		} else {
			return q;
		}
	}

	/**
	 * Applies the current rotation while the game has not ended.
	 */
	void LateUpdate(){
		// Apply runs after Update, so input gathered this frame is turned in the same frame; it
		// stops once the unwind owns the targets.
		if(!GameEnded)
			Apply();
	}

	/**
	 * Used to clamp angles.
	 * @param angle The angle to clamp
	 * @param min The minimum clamp value
	 * @param max The maximum clamp value
	 * @return The clamped angle.
	 */
	private static float ClampAngle(float angle, float min, float max){
		// Wraps by 360 at most once before clamping, so -400 becomes -40 and is then clamped to
		// the range.
		if(angle < -360)
			angle += 360;
		if(angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
