/*
 * Tutorial hand: imgHand sweeps repeatedly from targetCam's screen position to targetContainer's,
 * projected by Camera.main and scaled to UIRoot units. activateTuto shows the three objects and
 * starts the loop, hideTuto stops it, and while a move is in progress the hand is hidden and
 * targetCam's shared material is dimmed.
 */
using UnityEngine;

public class TutoHand : MonoBehaviour {
	
	public GameObject imgHand;
	public GameObject targetCam;
	public GameObject targetContainer;
	
	private Vector3 vCam;
	private Vector3 vContainer;
	
	private bool tutoIsActive = false;
	
	public UIRoot uiRootOfHand;
	
	private void Start () {
		
		setupHand(); // Initialize the first points of the vectors to the default position of NGUI ( bottom-left screen ) otherwise, it wont move until the height of the screen is modified
	}
	
	public void activateTuto (){
		tutoIsActive = true;
		
		imgHand.SetActiveRecursively(true);
		targetCam.SetActiveRecursively(true);
		targetContainer.SetActiveRecursively(true);
		
		setupHand();
		
		targetCam.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor",new Color(1,1,1,1));
	}
	private void setupHand(){
		computeVectors();
		imgHand.transform.localPosition = vContainer;
	}
	
	private float factor = 0;
	
	void Update (){
		
		if ( !tutoIsActive ) return;
		
		// At 0.5 per second, a sweep lasts two seconds; factor then wraps to 0 and the hand jumps
		// back to targetCam.
		factor += 0.5f * Time.deltaTime;
		
		
		computeVectors();
		
		// Both ratios reduce to activeHeight/Screen.height: with activeHeight 720 on a screen 1440
		// pixels tall, pixel 200 becomes 100 before the offset.
		float x_ratio = uiRootOfHand.activeHeight * ((float)Screen.width / (float)Screen.height) / Screen.width;
        float y_ratio = (float)uiRootOfHand.activeHeight / Screen.height;
		Vector3 newContainer = new Vector3( (vContainer.x*x_ratio)+60, (vContainer.y*y_ratio)+66, vContainer.z ) ;
		Vector3 newCam = new Vector3( (vCam.x*x_ratio)+60, (vCam.y*y_ratio)+66, vCam.z ) ;
		
		imgHand.transform.localPosition = Vector3.Lerp(newCam,newContainer, factor);

		if ( factor >= 1f ) {
			factor = 0;
		}
		
		// SquareMoveManager is read when MoveManager.Instance is absent.
		bool isMoving = MoveManager.Instance ? MoveManager.Instance.isMoving : SquareMoveManager.Instance.isMoving;
		if ( isMoving && imgHand.active ) {
			imgHand.SetActiveRecursively(false);
			targetCam.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", new Color(1,1,1,0.05f) );
		
		} else if ( !isMoving && !imgHand.active ) {
			imgHand.SetActiveRecursively(true);
			targetCam.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor",new Color(1,1,1,1));
			
		}
	}
	

	
	
	private void computeVectors(){
		vContainer = Camera.main.WorldToScreenPoint(targetContainer.transform.position);
		vCam = Camera.main.WorldToScreenPoint(targetCam.transform.position);
	}
	
	public void hideTuto (){
		tutoIsActive = false;
		imgHand.SetActiveRecursively(false);
		targetCam.SetActiveRecursively(false);
		targetContainer.SetActiveRecursively(false);
	}
}
