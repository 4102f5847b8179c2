/*
 * Keeps one persistent overlay that shows at most one Facebook panel at a time over a shared
 * background. It hides ads while it is up and shows them again when it fully closes, if it was the
 * one that hid them. show picks the panel and may store a callback that only Close runs.
 */
using UnityEngine;

public class FacebookManager : MonoBehaviour {
	private static FacebookManager instance;
	public bool isActive=false;

	public GameObject Background;
	public UIPanel login;
	public UIPanel loginError;
	public UIPanel sending;
	public UIPanel sent;
	public UIPanel askPermission;
	public UIPanel scores;
	
	private GlobalEnums.enumFacebookPanel nextPanel;

    System.Action myCallBack = ()=>{};
    bool callBackSet = false;
    bool needReactivePub = false;
	public static FacebookManager Instance{
		get{
			return instance;
		}
	}
	void Awake(){
		// A later duplicate removes itself and its GameObject, so the first instance stays as
		// Instance.
		if(instance!=null && instance!=this) {
			Destroy(this);
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
	}

    public void show(GlobalEnums.enumFacebookPanel p, System.Action cb = null)
    {
        // A null cb keeps whatever callback an earlier show stored, so that callback still runs at
        // the next Close.
        if (cb != null)
        {
            myCallBack = cb;
            callBackSet = true;
        }
        if (AdsManager.active)
        {
            AdsManager.Hide();
            // Set only when ads were showing, so closing never shows ads that were already hidden.
            needReactivePub = true;
        }
		DisableAllPanel();
        Background.SetActive(true);
        isActive = true;
        switch (p)
        {
            case  GlobalEnums.enumFacebookPanel.Login:
                login.gameObject.SetActive(true);
                break;
            case GlobalEnums.enumFacebookPanel.Error:
                loginError.gameObject.SetActive(true);
                break;
            case GlobalEnums.enumFacebookPanel.Sending:
                sending.gameObject.SetActive(true);
                break;
            case GlobalEnums.enumFacebookPanel.Sent:
                sent.gameObject.SetActive(true);
                break;
            case GlobalEnums.enumFacebookPanel.Scores:
                scores.gameObject.SetActive(true);
                break;
			case GlobalEnums.enumFacebookPanel.AskPermission:
				askPermission.gameObject.SetActive(true);
				break;
            default:
                break;
        }
    }

	void DisableAllPanel(){
		login.gameObject.SetActive(false);
		loginError.gameObject.SetActive(false);
		sending.gameObject.SetActive(false);
		sent.gameObject.SetActive(false);
        scores.gameObject.SetActive(false);
        askPermission.gameObject.SetActive(false);
    }

	/// <summary>
	/// false only switches the panels off and leaves the background up; true also ends the overlay.
	/// </summary>
	public void DisableAllPanel(bool everything){
		DisableAllPanel();
        if (everything)
        {
            Background.SetActive(false);
            isActive = false;
            if (needReactivePub)
            {
                needReactivePub = false;
                AdsManager.Show();
            }
        }

	}

    public void Close()
    {
        DisableAllPanel(true);
        // The flag makes the stored callback run at most once per registration.
        if (callBackSet)
        {
            myCallBack();
            callBackSet = false;
        }
    }
}
