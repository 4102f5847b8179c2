using UnityEngine;

/// <summary>
/// Opens the scene named in GlobalVar asynchronously, or Home when the name is empty.
/// </summary>
public class LoadingManager : MonoBehaviour {

    // Use this for initialization
    void Start() {
        if (GlobalVar.Instance.sceneToLoad == string.Empty)
            Application.LoadLevelAsync("Home");
        else
            Application.LoadLevelAsync(GlobalVar.Instance.sceneToLoad);
    }

    // Update is called once per frame
    void Update() {

    }
}
