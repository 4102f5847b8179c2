/*
 * Fetches the app's score list, but only after checking that the user_friends permission is held.
 * Execute either sends the GET request, asks for the permission once, or fails if it has already
 * asked. Callback parses each entry's user id, user name and numeric score into parallel arrays.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetAllAppScore : FacebookAction<IGraphResult>
{

    public delegate void GetAllAppScoreSuccess(string[] ids, string[] names, int[] scores);
    private GetAllAppScoreSuccess _success;

    public GetAllAppScore(GetAllAppScoreSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        bool haveThePermission = Permission.containsPermission(enumPermission.user_friends);
        // For example, if the first call finds no permission, it sets askedPermission and asks for
        // it. If a later Execute still finds no permission, it calls fail with the NoPermission
        // value as text instead of asking again.
        if (haveThePermission)
        {
            FB.API("/" + FB.AppId + "/scores", HttpMethod.GET, this.Callback, null);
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

            this.askedPermission = true;
            Permission perm = new Permission();
            // The action passes itself to askPermission, so the request is tied to this same
            // instance.
            perm.askPermission(enumPermission.user_friends, this);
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
            JSONNode nodes = JSON.Parse(result.RawResult.ToString());
            string[] ids = new string[nodes["data"].Count];
            string[] names = new string[nodes["data"].Count];
            int[] scores = new int[nodes["data"].Count];

            for (var i = 0; i < nodes["data"].Count; i++)
            {
                ids[i] = (string)nodes["data"][i]["user"]["id"];
                names[i] = (string)nodes["data"][i]["user"]["name"];
                // The score is cast to a string and then parsed, so a value that is not a whole
                // number makes int.Parse throw before success runs.
                scores[i] = int.Parse((string)nodes["data"][i]["score"]);
            }

            if (this._success != null)
            {
                this._success(ids, names, scores);
            }
        }
    }

}
