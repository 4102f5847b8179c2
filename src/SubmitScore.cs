/*
 * Posts a score for the current user, gated on the publish_actions permission. Execute sends the
 * score as a form field, asks for the permission the first time it is missing, or calls fail with
 * NoPermission once askedPermission is set. Callback returns the raw result.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class SubmitScore : FacebookAction<IGraphResult>
{
    public delegate void SubmitScoreSuccess(string response);
    private SubmitScoreSuccess _success;

    /// <summary>
    /// The score is held as an int and is turned into text only when it is sent.
    /// </summary>
    int _score;

    public SubmitScore(int score, SubmitScoreSuccess success = null, ErrorCallack fail = null)
    {
        this._score = score;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        bool haveThePermission = Permission.containsPermission(enumPermission.publish_actions);

        if (haveThePermission)
        {
            // For example, a score of 1500 is sent as the field score with the value "1500".
            Dictionary<string, string> scoreData = new Dictionary<string, string>() { { "score", this._score.ToString() } };
            FB.API("/me/scores", HttpMethod.POST, this.Callback, scoreData);
        }
        else if (this.askedPermission)
        {
            if (this.fail != null)
            {
                this.fail.Invoke(FacebookError.NoPermission.ToString());
            }
        }
        else
        {

            // Setting the flag first means that a second call without the permission fails at
            // once.
            this.askedPermission = true;
            Permission perm = new Permission();
            perm.askPermission(enumPermission.publish_actions, this);
        }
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
                // On success the raw response text is passed on unparsed.
                this._success(result.RawResult);
            }
        }
    }
}
