/*
 * Marks an achievement as reached for the current user by posting its URL to /me/achievements.
 * Execute skips the request when no URL was given. Callback sends the error to fail, or sends the
 * raw result text to success.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class UnlockAchievement : FacebookAction<IGraphResult>
{
    public delegate void UnlockAchievementSuccess(string response);
    private UnlockAchievementSuccess _success;

    string _url;

    public UnlockAchievement(string url, UnlockAchievementSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
        this._url = url;
    }

    public override void Execute()
    {
        // A null or empty url returns here, so no request is made and neither callback is called.
        if (string.IsNullOrEmpty(this._url))
        {
            return;
        }
        // The URL is sent as the single field named achievement.
        Dictionary<string, string> achiv = new Dictionary<string, string>() { { "achievement", this._url } };
        FB.API("/me/achievements", HttpMethod.POST, this.Callback, achiv);
    }

    protected override void Callback(IGraphResult result)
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
                // The response is passed on unparsed.
                this._success(result.RawResult);
            }
        }
    }
}
