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
	/// The picture callbacks check the id, so an older request that finishes last does not
	/// overwrite a later init.
	/// </summary>
	void success(string id, string url, Texture2D texture){
		if (id == ID) pictTexture.mainTexture = texture;
	}
	void fail(string id){
		if (id == ID) pictTexture.mainTexture = defaultTexture;
	}
}
