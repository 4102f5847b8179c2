/*
 * Opens a feed share dialog built from the link, picture, text and media source given to the
 * constructor. Callback sends the error to fail, or sends the raw result text to success.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class StatusFeed : FacebookAction<IShareResult>
{
    public delegate void StatusFeedSuccess(string response);
    private StatusFeedSuccess _success;

    string _feedToId;
    string _feedLink;
    /// <summary>
    /// The picture link is kept as a Uri, while the feed link is kept as a string.
    /// </summary>
    System.Uri _pictureLink;
    string _name;
    string _caption;
    string _description;
    string _feedMediaSource;

    public StatusFeed(string feedToId, string feedLink, string pictureLink, string name, string caption, string description,string feedMediaSource, StatusFeedSuccess success = null, ErrorCallack fail = null)
    {
        this._feedToId = feedToId;
        this._feedLink = feedLink;
        // This conversion runs in the constructor, so a null or malformed pictureLink throws
        // before Execute can be called.
        this._pictureLink = new System.Uri(pictureLink);
        this._name = name;
        this._caption = caption;
        this._description = description;
        this._feedMediaSource = feedMediaSource;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // The feed link is converted to a Uri only here, so a malformed feedLink throws at Execute
        // instead of at construction.
        FB.FeedShare(this._feedToId, new System.Uri(this._feedLink), this._name, this._caption, this._description, this._pictureLink, this._feedMediaSource, this.Callback);
    }

    protected override void Callback(IShareResult result)
    {
        if (result.Error != null)
        {
            if (this.fail != null)
            {
                this.fail.Invoke(result.Error);
            }
        }
        else
        {
            if (this._success != null)
            {
                this._success(result.RawResult);
            }
        }
    }
}
