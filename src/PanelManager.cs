using UnityEngine;

/// <summary>
/// Holds one cube face's level buttons and title label.
/// </summary>
public class PanelManager : MonoBehaviour {
    public GameObject[] buttons;
    public UILabel LblLevelTopTitle;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SetupButton() {
        for (int i = 0; i < buttons.Length; i++) {
            // Calls Start again so each button redraws its new level number, stars and lock state.
            buttons[i].GetComponent<BtnLevelSelector>().Start();
        }
    }
}
