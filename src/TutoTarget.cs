using UnityEngine;

/// <summary>
/// Keeps this object halfway between the main camera and the container, facing the camera.
/// </summary>
public class TutoTarget : MonoBehaviour {
	
	public GameObject container;
	
	private void Start () {
		
		if ( container != null ){
			// Runs before Update first places the object, so this offset by the near clip distance
			// is overwritten on the first frame.
			Vector3 fromTargetToSrc = (Camera.main.transform.position - container.transform.position); // make sure camera does not touch the target
			fromTargetToSrc.Normalize();
			transform.position += fromTargetToSrc * Camera.main.near;
		}
	}
	
	private void Update () {
		if ( container != null ){
			transform.position = Camera.main.transform.position; // Start from the camera position
			Vector3 fromTargetToSrc = (Camera.main.transform.position - container.transform.position); // make sure camera does not touch the target
			fromTargetToSrc.Normalize();
			// Half the camera-to-container distance, so the object sits at the midpoint.
			float dist = Vector3.Distance(Camera.main.transform.position, container.transform.position)/2;
			transform.position -= fromTargetToSrc * dist; // That fixe the weird div black hole after the pivot
			
		}
		transform.LookAt(Camera.main.transform);
	}
}
