using UnityEngine;

/// <summary>
/// Holds a list of button objects and has no behaviour of its own.
/// </summary>
public class PanelLevelSelector : MonoBehaviour
{
    public GameObject[] buttons;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
