using UnityEngine;

/// <summary>
/// Added to every tile on a win: the tile falls under gravity with a small spin until it is
/// fallDistance below where it started (well below the picture), then this component switches
/// itself off. The tile is not destroyed; the next level's build removes it.
/// </summary>
public class PieceFallDown : MonoBehaviour {

	public float gravity = 9.81f;
	public float fallDistance = 20f;

	private Vector3 velocity;
	private Vector3 spin;
	private float stopY;

	void Start() {
		velocity = Vector3.zero;
		spin = new Vector3(0f, 0f, UnityEngine.Random.Range(-20f, 20f));
		stopY = transform.position.y - fallDistance;
	}

	void Update() {
		velocity.y -= gravity * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;
		transform.Rotate(spin * Time.deltaTime);
		if (transform.position.y <= stopY) {
			enabled = false;
		}
	}
}
