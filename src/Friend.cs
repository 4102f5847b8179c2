using UnityEngine;

public class Friend : MonoBehaviour {
	public UITexture pictTexture;
	public UILabel lblName;
	public UILabel lblScore;
	public Texture2D defaultTexture;
	public string ID;

	/// <summary>
	/// The default picture is shown until the download finishes, and again if it fails.
	/// </summary>
	public void init(string _ID, string _name, int _score){
		ID=_ID;
		gameObject.name = _name;
		lblName.text = _name;
		lblScore.text = ""+_score;
		pictTexture.mainTexture = defaultTexture;
		FacebookPlugin.Instance.getPicture(_ID,new GetPicture.GetPictureSuccess(success),new FacebookAction<Facebook.Unity.IGraphResult>.ErrorCallack(fail));
	}

	/// <summary>
	/// The picture callbacks do not check the id, so a later init can be overwritten by an older
	/// request that finishes last.
	/// </summary>
	void success(string id, string url, Texture2D texture){
		pictTexture.mainTexture = texture;
	}
	void fail(string id){
		pictTexture.mainTexture = defaultTexture;
	}
}
