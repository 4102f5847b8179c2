using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Entry point of the social actions, kept across scenes like the other managers: each call builds
/// the matching action with the caller's arguments and runs it. GetPicture also starts its download
/// coroutine on this component.
/// </summary>
public class FacebookPlugin : MonoBehaviour {

	private static FacebookPlugin instance = null;
	public static FacebookPlugin Instance {
		get { return instance; }
	}

	void Awake() {
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}

		DontDestroyOnLoad (this);

		// A login kept from an earlier run still needs its granted list read.
		if (FB.IsLoggedIn) {
			Permission.getApiPermissions();
		}
	}

	public bool isConnected {
		get { return FB.IsLoggedIn; }
	}

	public void Login(Login.LoginSuccess success, FacebookAction<ILoginResult>.ErrorCallack fail) {
		new Login(success, fail).Execute();
	}

	public void submitScore(int score, SubmitScore.SubmitScoreSuccess success, FacebookAction<IGraphResult>.ErrorCallack fail) {
		new SubmitScore(score, success, fail).Execute();
	}

	public void inviteFriends(string title, string message, InviteFriends.InviteFriendsSuccess success, FacebookAction<IAppRequestResult>.ErrorCallack fail) {
		new InviteFriends(title, message, success, fail).Execute();
	}

	public void statusFeed(string feedToId, string feedLink, string pictureLink, string name, string caption, string description, string feedMediaSource,
	                       StatusFeed.StatusFeedSuccess success, FacebookAction<IShareResult>.ErrorCallack fail) {
		new StatusFeed(feedToId, feedLink, pictureLink, name, caption, description, feedMediaSource, success, fail).Execute();
	}

	public void getPicture(string id, GetPicture.GetPictureSuccess success, FacebookAction<IGraphResult>.ErrorCallack fail) {
		new GetPicture(id, success, fail).Execute();
	}
}
