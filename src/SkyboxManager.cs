/*
 * Tints the six faces of a box-style skybox by writing one colour into each face's shared
 * material. It can also fade that tint toward black and back in a loop.
 */
using UnityEngine;

public class SkyboxManager : MonoBehaviour {
	public Color SkyboxColor = Color.white;
	/// <summary>
	/// Compared with SkyboxColor every frame, so a colour changed at runtime is reapplied.
	/// </summary>
	private Color lastColor = Color.black;
	
	public GameObject front;
	public GameObject back;
	public GameObject left;
	public GameObject right;
	public GameObject top;
	public GameObject bottom;
	

	public bool colorRotation;
	public float colorDuration = 5f;
	/// <summary>
	/// Blend factor toward black; colorChangeDirection decides whether it rises or falls.
	/// </summary>
	private float t;
	private bool colorChangeDirection;
	// Use this for initialization
	void Start () {
		setColor();
	}


	/// <summary>
	/// Uses sharedMaterial, so other renderers sharing these materials change colour too.
	/// </summary>
	private void setColor(){
		lastColor = SkyboxColor;
		front.GetComponent<Renderer>().sharedMaterial.color = SkyboxColor; 
		back.GetComponent<Renderer>().sharedMaterial.color = SkyboxColor; 
		left.GetComponent<Renderer>().sharedMaterial.color = SkyboxColor; 
		right.GetComponent<Renderer>().sharedMaterial.color = SkyboxColor; 
		top.GetComponent<Renderer>().sharedMaterial.color = SkyboxColor; 
		bottom.GetComponent<Renderer>().sharedMaterial.color = SkyboxColor; 
	}
	
	// Update is called once per frame
	void Update () {
		if(SkyboxColor != lastColor){
			setColor();
		}
		if(colorRotation){
			front.GetComponent<Renderer>().sharedMaterial.color = Color.Lerp(SkyboxColor, Color.black,t); 
			back.GetComponent<Renderer>().sharedMaterial.color  = Color.Lerp(SkyboxColor, Color.black,t); 
			left.GetComponent<Renderer>().sharedMaterial.color  = Color.Lerp(SkyboxColor, Color.black,t); 
			right.GetComponent<Renderer>().sharedMaterial.color = Color.Lerp(SkyboxColor, Color.black,t); 
			top.GetComponent<Renderer>().sharedMaterial.color   = Color.Lerp(SkyboxColor, Color.black,t); 
			bottom.GetComponent<Renderer>().sharedMaterial.color= Color.Lerp(SkyboxColor, Color.black,t); 
			
			// t moves by 1/colorDuration per second and flips direction at 0 and 1. With
			// colorDuration 5, a full dark-and-back cycle takes about 10 s. t may step slightly
			// past the bounds, which Color.Lerp clamps.
			if(colorChangeDirection == false){
				t += Time.deltaTime/colorDuration;
			}else{
				t -= Time.deltaTime/colorDuration;
			}
			
			if(t >= 1f){
				colorChangeDirection = true;
			}else if(t <= 0f){
				colorChangeDirection = false;
			}
		}
	}
}
