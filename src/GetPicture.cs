/*
 * Loads a user's profile picture as a texture, keeping a static cache keyed by ID. Execute returns
 * a cached picture at once, or asks the Graph API for the picture URL. Callback reads that URL and
 * starts a coroutine that downloads the image. The coroutine stores the result in the cache and
 * then calls success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetPicture : FacebookAction<IGraphResult>
{
    [System.Serializable]
    public class Pict
    {
        public string url;
        public Texture2D texture;

        public Pict(string _url, Texture2D _texture)
        {
            this.url = _url;
            this.texture = _texture;
        }
    }

    /// <summary>
    /// This cache is shared by every GetPicture instance. Entries are added only after a successful
    /// download, and an entry for the same ID is overwritten.
    /// </summary>
    public static Dictionary<string, Pict> pictures = new Dictionary<string, Pict>();
    public delegate void GetPictureSuccess(string id, string url, Texture2D texture);

    private string _ID;
    private string _url;
    private GetPictureSuccess _success;

    public GetPicture(string ID, GetPictureSuccess success, ErrorCallack fail)
    {
        this._ID = ID;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        if (pictures.ContainsKey(this._ID))
        {
            // On a cache hit, success is called at once with the stored url and texture, and no
            // request is made.
            this._success(this._ID, pictures[this._ID].url, pictures[this._ID].texture);
        }
        else
        {
            // With redirect=false the Graph API returns JSON that holds the picture URL, which is
            // read from data.url. The picture is requested at 128 by 128.
            FB.API(this._ID + "/picture?redirect=false&width=128&height=128", HttpMethod.GET, this.Callback, null);
        }
    }

    protected override void Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            if (this.fail != null)
            {
                // The fail callback receives the requested ID, not the error text.
                this.fail.Invoke(this._ID);
            }
        }
        else
        {
            JSONNode nodes = JSON.Parse(result.RawResult);
            this._url = (string)nodes["data"]["url"];
            // The download runs as a coroutine on FacebookPlugin.Instance.
            FacebookPlugin.Instance.StartCoroutine(this.getTextureByUrl());
        }
    }

    IEnumerator getTextureByUrl()
    {
        WWW www = new WWW(this._url);
        yield return www;
        // A failed download still gives a placeholder texture, so the error tells a failure.
        if (!string.IsNullOrEmpty(www.error))
        {
            if (this.fail != null)
            {
                this.fail.Invoke(this._ID);
            }
        }
        else
        {
            // The picture is cached before success is called, so a later GetPicture for the same
            // ID is served from the cache.
            pictures[this._ID] = new Pict(this._url, www.texture);
            if (this._success != null)
            {
                this._success(this._ID, this._url, www.texture);
            }
        }
    }
}
