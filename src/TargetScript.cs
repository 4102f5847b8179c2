using UnityEngine;

public class TargetScript : MonoBehaviour {
	public GameObject BB;
	private int countDirection;
	private enum enumDirection {up, down};
	private enumDirection direction;
	// Use this for initialization
	void Start () {
		Vector3 distanceToBB = Camera.main.transform.position - BB.transform.position;
		distanceToBB.Normalize ();
		// Pushes the target out by the camera's near clip distance along the BB-to-camera
		// direction. Update overwrites the position on the first frame anyway.
		this.transform.position += distanceToBB * Camera.main.near;
		direction = enumDirection.up;

	}
	
	// Update is called once per frame
	void Update () {
		//move it always to the main camera's position
		this.transform.position = Camera.main.transform.position; 
		//move it little along the vector going from the player to the big blue goofy thing (BB)
		Vector3 distanceToBB = Camera.main.transform.position - BB.transform.position; //distance from camera to BB
		distanceToBB.Normalize ();
		// Half the camera-to-BB distance, so subtracting it along the normalized direction puts
		// the target at the midpoint between camera and BB.
		float middleToMove = Vector3.Distance (Camera.main.transform.position, BB.transform.position) / 2;
		this.transform.position -= (distanceToBB * (middleToMove));
		//rotate the target perpednicular to the player "looking" at the target
		transform.LookAt (Camera.main.transform);
		//and animate the scale to move to make it seem like it is bouncing up and down
		this.animateTarget ();
	}

	/// <summary>
	/// Scales x and y by 1.005 per frame for 20 frames, then divides by 1.005 for 20 frames, so the
	/// size returns to its start after every 40 frames. Z is left untouched.
	/// </summary>
	public void animateTarget(){
		// A disabled script still has this method run if something calls it directly, so the pulse
		// only advances while the component is enabled.
		if (!this.enabled)
			return;
		countDirection++;
		switch (direction) {
		case enumDirection.up:
			transform.localScale = new Vector3 (transform.localScale.x *1.005f, transform.localScale.y * 1.005f, transform.localScale.z);
			break;
		case enumDirection.down:
			transform.localScale = new Vector3(transform.localScale.x / 1.005f, transform.localScale.y / 1.005f, transform.localScale.z);
			break;
		}
		// The counter resets to zero on each flip, so each direction lasts exactly 20 calls.
		if (countDirection >= 20) {
			switch (direction) {
			case enumDirection.up:
				direction = enumDirection.down;
				break;
			case enumDirection.down:
				direction = enumDirection.up;
				break;
			}
			countDirection = 0;
		} 
	}
}
