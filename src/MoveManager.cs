using UnityEngine;
using System.Collections;

/// <summary>
/// This class rotates the image layers.
/// The rotation can be controlled by dragging or using the arrow keys.
/// </summary>
public class MoveManager : MonoBehaviour {

	public bool tutorialMode = true; // this is the tutorial mode
	private int tutoLevel = 2;   // tutorialMode : 0=left-right level 1=up-down  2=free drag

	private bool gameStarted = false;

	public float moveSpeed = 1;		// rotation speed factor

	public bool clampPitchAngle = true;
	public float minPitch = -20;
	public float maxPitch = 80;

	public float yawSensitivity = 80;
	public float pitchSensitivity = 80;

	public bool smoothMotion = true;
	public float smoothOrbitSpeed = 4;
	
	public bool displayDebugInfo = false;

	static MoveManager instance;

	public Transform target;		// these are the 6 rotating 2D layers
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;

	public UILabel tmpDebugInfoLabel;	// debug info

	public GameObject cameraSkybox;		// the camera skybox (needed to unroll everything at the end of the level (check for win))

	public bool isMoving;				// isMoving : true while the layers are still rotating towards the ideal angles

	public float yaw;
	public float pitch;

	public float idealYaw;
	public float idealPitch;

	private float lastPanTime = 0;

	private bool GameEnded = false;		// GameEnded : true if image is found
	private bool WinAnimDone;			// WinAnimDone :same

	private GameObject fake;

	/// <summary>
	/// Grows by one per second while an arrow key is held, clamped to 1..6, so key speed can rise
	/// to six times its start; it drops back to 1 on the first frame with no arrow key.
	/// </summary>
	private float cntKey = 1;			// acceleration when the user press a key: the longer he presses, the faster the camera will rotate

	public static MoveManager Instance // singleton
	{
		get { return instance; } 
	}

	public void setMoveSpeed(float speed){
		moveSpeed = speed;
	}

	// prends en parametres -1/0/1/2  : -1=solution rapide 0=tuto gauche droite  1=tuto haut/bas  2:tuto drag libre
	public void setTutoLevel(int level){
		if (level == -1) {
			tutorialMode = false;
			tutoLevel = -1;
		} else {
			tutorialMode = true;
			tutoLevel = level;
		}
	}

	public float IdealYaw
	{
		get { return idealYaw; }
		set { idealYaw = value; }
	}

	public float Pitch
	{
		get { return pitch; }
	}

	public float IdealPitch
	{
		get { return idealPitch; }
		set { idealPitch = value; }
	}
	
	void OnEnable(){
			FingerGestures.OnDragMove += FingerGestures_OnDragMove;
	}

	void OnDisable(){
			FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
	}

	/// <summary>
	/// Drag only moves the ideal angles; Apply in LateUpdate eases the real angles toward them.
	/// Input is ignored until the game is ready, the hint panel is hidden and the short start delay
	/// has passed.
	/// </summary>
	void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (!GlobalVar.Instance.gameIsReady)
			return ;
		if (GameManager.Instance.uiRootHint.gameObject.activeSelf)
			return ;
		if (!gameStarted)
			return ;

		if (target)
		{
				if (tutorialMode){
					switch (tutoLevel){
					// Tutorial step 0 accepts only rightward drags, so yaw can only go up toward
					// the solved angle.
					case 0:
						if (delta.x > 0)
							idealYaw += ((delta.x) * 0.02f * yawSensitivity )*moveSpeed;
						break;
					// Tutorial step 1 accepts only upward drags, which lower pitch.
					case 1:
						if (delta.y > 0)
							idealPitch -= ((delta.y) * 0.03f * pitchSensitivity)*moveSpeed;
						break;
					case 2:
						// Pitch takes 0.03 per pixel against 0.02 for yaw, so with equal
						// sensitivities a vertical drag turns 1.5 times as far as a horizontal
						// one.
						idealYaw += ((delta.x) * 0.02f * yawSensitivity ) * moveSpeed;
						idealPitch -= ((delta.y) * 0.03f * pitchSensitivity) * moveSpeed;
						break;
					}
				}else{
					idealYaw += ((delta.x) * 0.02f * yawSensitivity ) * moveSpeed;
					idealPitch -= ((delta.y) * 0.03f * pitchSensitivity) * moveSpeed;
				}
		}
	}

	/// <summary>
	/// A second instance destroys the old one and takes its place, so Instance always points to the
	/// newest MoveManager.
	/// </summary>
	void Awake()
	{
		if (instance != null)
		{
			Destroy (instance);
			Debug.Log("MoveManager deja instancé !");
		}
		instance = this;
	}

	/// <summary>
	/// Order matters: Reset clears the layers to zero before the start angles are read back from
	/// the first layer and replaced by the tutorial or random targets.
	/// </summary>
	public void StartOrRestartLevel()
	{

		if (!displayDebugInfo)
			Destroy (tmpDebugInfoLabel);		// destroy info label if necessary

		Reset();						// go to initial position

		GameEnded = false;
		gameStarted = false;

		Vector3 angles = target.transform.eulerAngles;
		yaw = idealYaw = angles.y;		// for the moment yaw and idealYaw are the same value
		pitch = idealPitch = angles.x;	// same with pitch

		if (tutorialMode) {

			switch (tutoLevel){
			case 0:
				yaw=0;pitch=0;
				// A far-off target, with gameStarted still false, makes Apply keep easing, so the
				// picture visibly spins from its solved state into the scramble.
				idealYaw=-1000;		// tuto level 0 : only yaw is set ideal to -1000 (launch rotation manager update)
				idealPitch=0;
				break;
			case 1:
				idealYaw=0;
				idealPitch=1000;	// same for level 1 with pitch 
				break;
			case 2:
				idealYaw=-1000;		// and same for level 2 with both pitch and yaw
				idealPitch=-1000;
				break;
			}

		} else {

			// set random start position

			float tmpY = UnityEngine.Random.Range(1000f, 3200f);
			float tmpP = UnityEngine.Random.Range(2000f, 3600f);
			idealYaw = (UnityEngine.Random.Range(0, 2) == 0 ? tmpY : -tmpY);
			idealPitch = (UnityEngine.Random.Range(0, 2) == 0 ? tmpP : -tmpP);
		}

		Apply();
		// gameStarted turns true only after this delay, so a finger already down at load cannot
		// drag the layers at once, and no win check runs on the solved start pose.
		StartCoroutine(gameIsReadyIn(0.1f)); // gameStarted will be true in 0.1 s ( removes user rotation on start , that is when user leaves the finger down at startup)
	}

	IEnumerator gameIsReadyIn(float seconds){
		yield return new WaitForSeconds(seconds);
		gameStarted = true;
	}

	public void Reset()
	{
		// Random sky offset, chosen again on each reset, so the background differs from level to
		// level.
		skyrotation = new Vector3(UnityEngine.Random.Range(0f, 360f),
		                          UnityEngine.Random.Range(0f, 360f),
		                          UnityEngine.Random.Range(0f, 360f));
	
		WinAnimDone = false;

		yaw = 0;
		pitch = 0;
		idealYaw = 0;
		idealPitch = 0;
		
		target.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target2.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target3.localRotation = Quaternion.Euler(new Vector3(0,0,0));	// set them all to (0,0,0)
		target4.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target5.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		target6.localRotation = Quaternion.Euler(new Vector3(0,0,0));

		Apply();
	}

	Vector3 skyrotation;
	float finalFactor;


	/// <summary>
	/// The sky follows the first layer every frame, even while paused or not ready, so it stays
	/// lined up with the picture.
	/// </summary>
	void Update()
	{

		cameraSkybox.transform.localRotation = target.localRotation;	// copy sky rotation (will be rotated sligtly further)
		cameraSkybox.transform.Rotate(skyrotation);						// rotate sky with a random rotation

		// Keys are read before the started check, so arrow keys change the targets during the
		// start delay.
		if (!GlobalVar.Instance.gameIsReady || GameManager.Instance.isPaused)
			return ;

		bool activeKey = false;

	
		// system to accelerate the rotation while the user press a key

		cntKey += 1*Time.deltaTime;
		cntKey = Mathf.Clamp(cntKey,1.0f,6.0f);


		if (Input.GetKey(KeyCode.LeftArrow))
		{
			activeKey = true;
			idealYaw -= 1 * (0.02f*cntKey) * yawSensitivity*moveSpeed;
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			activeKey = true;
			idealYaw += 1 * (0.02f*cntKey) * yawSensitivity*moveSpeed;
		}
		if (Input.GetKey(KeyCode.UpArrow))
		{
			activeKey = true;
			// Pitch keys use yawSensitivity, so changing pitchSensitivity does not change key
			// speed.
			idealPitch -= 1 * (0.02f*cntKey) * yawSensitivity*moveSpeed;
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			activeKey = true;
			idealPitch += 1 * (0.02f*cntKey) * yawSensitivity*moveSpeed;
		}

		if (!activeKey)						// reset acceleration when no key is pressed
			cntKey = 1;

		// don't check for win if game has not started to avoid  unprediciable behavior
		if (!gameStarted || WinAnimDone)
			return ;

		if (displayDebugInfo) // display debug info
		{
			tmpDebugInfoLabel.text = "x : " + target.localRotation.x + " / y : " + target.localRotation.y + " | ";
			tmpDebugInfoLabel.text += "\n" + "w : " + Screen.width + " / h : " + Screen.height + " / dpi : " + Screen.dpi;
		}

		// GameEnded keeps this block to one frame: scoring, tracking, achievements and adding
		// PieceFallDown must happen once only.
		if (isPictureFound() && !GameEnded)	// must set GameEnded to prevent this to be done twice : image found
		{

			GameManager.Instance.finished=true;
			GameManager.Instance.hideGameUI();			// this is to hide pause button etc.
		
			string diff = string.Empty;

			switch (GlobalVar.Instance.currentDifficulty)
			{
			case GlobalEnums.enumDifficulty.Easy:
				diff = "easy";
				break;
			case GlobalEnums.enumDifficulty.Normal:
				diff = "normal";
				break;
			case GlobalEnums.enumDifficulty.Hard:
				diff = "hard";
				break;
			}
			// Level numbers in tracking and stars are one-based, hence currentLoadedLevelIdx+1.
			PluginScript.Instance.track("/End/GoodJob/Level/"+diff+"/"+Common.int2String000000(GlobalVar.Instance.currentLoadedLevelIdx+1)+"/stars/"+GameManager.Instance.getStarsLevel());
			GlobalVar.Instance.setLevelStar(GlobalVar.Instance.currentLoadedLevelIdx+1, GameManager.Instance.getStarsLevel(),true, GlobalVar.Instance.currentDifficulty);

			switch (GlobalVar.Instance.currentDifficulty)
			{
			case GlobalEnums.enumDifficulty.Easy:
				GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ReachedLevelEasy, GlobalVar.Instance.currentLoadedLevelIdx+1);
				break;
			case GlobalEnums.enumDifficulty.Normal:
				GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ReachedLevelNormal, GlobalVar.Instance.currentLoadedLevelIdx+1);
				break;
			case GlobalEnums.enumDifficulty.Hard:
				GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ReachedLevelHard, GlobalVar.Instance.currentLoadedLevelIdx+1);
				break;
			}


			// add falling component to pieces
			for (int i = 0; i < PlaneManager3.Instance.planes.Count; i++)
				PlaneManager3.Instance.planes[i].AddComponent<PieceFallDown>();

			GameEnded = true;

			GameManager.Instance.tutoHand.hideTuto();
			GameManager.Instance.ActivateWinGlow();			// win glow

			// force all layers to be where the should be (0°,0°)
		
			target.localRotation = Quaternion.Euler(new Vector3(0,0,target.localRotation.eulerAngles.z));
			target2.localRotation = Quaternion.Euler(new Vector3(0,0,target2.localRotation.eulerAngles.z));
			target3.localRotation = Quaternion.Euler(new Vector3(0,0,target3.localRotation.eulerAngles.z));
			target4.localRotation = Quaternion.Euler(new Vector3(0,0,target4.localRotation.eulerAngles.z));
			target5.localRotation = Quaternion.Euler(new Vector3(0,0,target5.localRotation.eulerAngles.z));
			target6.localRotation = Quaternion.Euler(new Vector3(0,0,target6.localRotation.eulerAngles.z));
			
			finalVectorFrom1 = target.localRotation.eulerAngles;
			finalVectorFrom2 = target2.localRotation.eulerAngles;
			finalVectorFrom3 = target3.localRotation.eulerAngles;			// memorize current rotations
			finalVectorFrom4 = target4.localRotation.eulerAngles;
			finalVectorFrom5 = target5.localRotation.eulerAngles;
			finalVectorFrom6 = target6.localRotation.eulerAngles;

			finalFactor = 0;
		}else{

			if (GameEnded) {

				// rotate back all layers

				if (finalFactor >= 1){
					finalFactor = 1;
					GameManager.Instance.GameWon(); // this launches clear falling tiles and winScreen
					WinAnimDone = true;
				}else{
					finalFactor+=0.5f*Time.deltaTime;
				}
				// Lerp works on Euler angles from 0 to 360, so an angle such as 350 turns most of
				// the way round instead of the short 10 degrees.
				target.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom1,new Vector3(0,0,0), finalFactor));
				target2.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom2,new Vector3(0,0,0), finalFactor));
				target3.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom3,new Vector3(0,0,0), finalFactor));
				target4.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom4,new Vector3(0,0,0), finalFactor));
				target5.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom5,new Vector3(0,0,0), finalFactor));
				target6.localRotation = Quaternion.Euler(Vector3.Lerp(finalVectorFrom6,new Vector3(0,0,0), finalFactor));
			}
		}

	}

	
	Vector3 finalVectorFrom1;
	Vector3 finalVectorFrom2;
	Vector3 finalVectorFrom3;
	Vector3 finalVectorFrom4;
	Vector3 finalVectorFrom5;
	Vector3 finalVectorFrom6;

		
	// check for win depending on Level
	private bool isPictureFound()
	{
		switch (GlobalVar.Instance.currentDifficulty)
		{
		case GlobalEnums.enumDifficulty.Easy:
			return target.localRotation.x < 0.0045f && target.localRotation.x > -0.0045f &&	// one layer is enough for each level
					target.localRotation.y < 0.0045f && target.localRotation.y > -0.0045f;
		case GlobalEnums.enumDifficulty.Normal:
			return target.localRotation.x < 0.003f && target.localRotation.x > -0.003f &&
					target.localRotation.y < 0.003f && target.localRotation.y > -0.003f;
		case GlobalEnums.enumDifficulty.Hard:
		// An unknown difficulty falls through to the strictest (hard) limit.
		default:
			return target.localRotation.x < 0.0015f && target.localRotation.x > -0.0015f &&
					target.localRotation.y < 0.0015f && target.localRotation.y > -0.0015f;
		}
	}
	
	
	
	/// <summary>
	/// Runs from LateUpdate so key and drag changes made this frame are applied at once. While
	/// gameStarted is false it always eases, whatever smoothMotion is set to; once started, without
	/// smoothMotion the whole gap is turned in one frame.
	/// </summary>
	private void Apply()
	{

		// apply only if not reaching destination point
	
		if (( Mathf.Abs(idealYaw - yaw)>0.01f || Mathf.Abs(idealPitch - pitch) >0.01f ) || !gameStarted)
		{
			float k = (smoothMotion || !gameStarted) ? 0.2f : 0f;
			// Each call moves 20% of the remaining gap, so it slows as it nears the target. For
			// example, gap 100 gives 80 left, then 64.
			yaw = Mathf.Lerp(yaw, idealYaw, k);
			pitch = Mathf.Lerp(pitch , idealPitch , k);

			// The remaining gap, divided by sensitivity, is added as world rotation on top of the
			// eased value. With the default sensitivity of 80, a gap of 80 adds 1 degree this
			// frame.
			float deltaPitch = (idealPitch - pitch)/pitchSensitivity;
			float deltaYaw = (idealYaw - yaw)/yawSensitivity;

			Vector3 deltaRotVect =new Vector3(deltaPitch,deltaYaw,0);			// for this code : (x-axis rotation,y-axis roatation,unused) degree angles to add at each rotate
			if (k == 0f) { yaw = idealYaw; pitch = idealPitch; }		// not smooth: the gap is turned at once

			target.transform.Rotate(deltaRotVect, Space.World);

			Vector3 eulfor1 = target.transform.localRotation.eulerAngles;

			// In tutorial step 0, once yaw passes into 0..10 degrees the layer snaps to zero, so
			// the player does not have to hit the exact angle.
			if (tutorialMode && tutoLevel==0){
				if (eulfor1.y >0 && eulfor1.y<10){
					target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
					eulfor1 = target.transform.localRotation.eulerAngles;
				}
			}else if (tutorialMode && tutoLevel==1){
				// Tutorial step 1 does the same for pitch between 320 and 360 degrees, that is
				// within 40 degrees below zero.
				if (eulfor1.x <360 && eulfor1.x >320){
					target.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
					eulfor1 = target.transform.localRotation.eulerAngles;
				}
			}

			// apply 2*angle to layer 2, 4*angle to...3, 8*angle to 4, 16*angle to 5, 32*angle to 6
			// in order to get hd pictures

			Quaternion q = target.localRotation;
			float xAngle1 = q.eulerAngles.x;
			float yAngle1 = q.eulerAngles.y;

			// Layer n turns at 2^(n-1) times the first layer's angle, so all layers line up only
			// when the first one is near zero. For example, 10 degrees on layer 1 puts layer 6 at
			// 320.
			target2.localRotation = Quaternion.Euler(xAngle1*2,yAngle1*2,eulfor1.z);
			target3.localRotation = Quaternion.Euler(xAngle1*4,yAngle1*4,eulfor1.z);
			target4.localRotation = Quaternion.Euler(xAngle1*8,yAngle1*8,eulfor1.z);
			target5.localRotation = Quaternion.Euler(xAngle1*16,yAngle1*16,eulfor1.z);
			target6.localRotation = Quaternion.Euler(xAngle1*32,yAngle1*32,eulfor1.z);

			isMoving = true;
		}else if (gameStarted){		// snap to the destination when it is reached
			yaw = idealYaw;
			pitch = idealPitch;
			isMoving = false;
		}else
			isMoving = true;

		
	}

	private Quaternion Normalize(Quaternion q)
	{
		float lengthSquared = q.w * q.w + q.x * q.x + q.y * q.y + q.z * q.z;
		if (Mathf.Abs(lengthSquared - 1f) > 0.0001f)
		{
			float length = Mathf.Sqrt(lengthSquared);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
		return q;
	}
	
	/// <summary>
	/// Stops after the win, so the unroll in Update is not overwritten.
	/// </summary>
	void LateUpdate()
	{
		if (!GameEnded)
			Apply();
	}

	/// <summary>
	/// One wrap of 360 is applied, then the clamp, so inputs beyond plus or minus 720 still come
	/// out at the bounds.
	/// </summary>
	static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	
}
