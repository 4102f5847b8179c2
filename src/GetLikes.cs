/*
 * Reads the pages the user likes and returns their ids, names, categories and creation times as
 * parallel arrays. Unlike the friend lookups, it is gated on the user_likes permission. Execute
 * either requests the likes field of the user node, asks for the permission once, or calls fail
 * with NoPermission after having asked. Callback reads the nested list and calls success.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetLikes : FacebookAction<IGraphResult>
{
    public delegate void GetLikesSuccess(string[] ids, string[] names, string[] categories, string[] createdTimes);
    private GetLikesSuccess _success;

    public GetLikes(GetLikesSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // The check here is for user_likes, and askPermission further down asks for the same
        // permission.
        bool haveThePermission = Permission.containsPermission(enumPermission.user_likes);
        if (haveThePermission)
        {
            // Only the likes field is requested, so the response is a user object whose likes list
            // is nested under "likes".
            FB.API("me?fields=likes", HttpMethod.GET, this.Callback, null);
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
            perm.askPermission(enumPermission.user_likes, this);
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
            // The likes come as a field of "me": the list is read from "likes" then "data".
            JSONNode nodes = JSON.Parse(result.RawResult.ToString());
            // All four arrays are sized from the same count, so slot i in each array refers to the
            // same liked page.
            string[] categories = new string[nodes["likes"]["data"].Count];
            string[] names = new string[nodes["likes"]["data"].Count];
            string[] createdTimes = new string[nodes["likes"]["data"].Count];
            string[] ids = new string[nodes["likes"]["data"].Count];

            for (var i = 0; i < nodes["likes"]["data"].Count; i++)
            {
                categories[i] = (string)nodes["likes"]["data"][i]["category"];
                names[i] = (string)nodes["likes"]["data"][i]["name"];
                createdTimes[i] = (string)nodes["likes"]["data"][i]["created_time"];
                ids[i] = (string)nodes["likes"]["data"][i]["id"];
            }

            if (this._success != null)
            {
                // The arguments are ids, names, categories and createdTimes, which is not the
                // order in which the arrays were filled.
                this._success(ids, names, categories, createdTimes);
            }
        }
    }
}
