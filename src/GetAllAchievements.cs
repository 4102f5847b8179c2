/*
 * Fetches the app's achievement list from the Graph API and returns it to the caller as eight
 * parallel string arrays. Execute sends the GET request, and Callback either passes result.Error
 * to fail or parses RawResult and calls the success delegate. Index i of every array describes the
 * same achievement.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetAllAchievements : FacebookAction<IGraphResult>
{

    /// <summary>
    /// Each array has one slot per entry of the response's "data" list, in response order, so
    /// urls[2], titles[2] and ids[2] all belong to the third achievement.
    /// </summary>
    public delegate void GetAllAchievementsSuccess(string[] urls, string[] types, string[] titles, string[] images, string[] description, string[] updated, string[] points, string[] ids);
    private GetAllAchievementsSuccess _success;

    public GetAllAchievements(GetAllAchievementsSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // The path is built from FB.AppId, so the request targets the app's node rather than the
        // current user.
        FB.API("/" + FB.AppId + "/achievements", HttpMethod.GET, this.Callback, null);
    }

    protected override void Callback(IGraphResult result)
    {
        // An error stops here: nothing is parsed, success is not called, and when fail is null the
        // caller gets no signal at all.
        if (result.Error != null)
        {
            if (this.fail != null)
            {
                this.fail.Invoke(result.Error);
            }
        }
        else
        {
            JSONNode nodes = JSON.Parse(result.RawResult);
            string[] urls = new string[nodes["data"].Count];
            string[] types = new  string[nodes["data"].Count];
            string[] titles = new string[nodes["data"].Count];
            string[] images = new string[nodes["data"].Count];
            string[] description = new string[nodes["data"].Count];
            string[] updated = new string[nodes["data"].Count];
            string[] points = new string[nodes["data"].Count];
            string[] ids = new string[nodes["data"].Count];

            for (var i = 0; i < nodes["data"].Count; i++)
            {
                urls[i] = (string)nodes["data"][i]["url"];
                types[i] = (string)nodes["data"][i]["type"];
                titles[i] = (string)nodes["data"][i]["title"];
                // Only the first element of each entry's "image" list is read, and any further
                // images are dropped.
                images[i] = (string)nodes["data"][i]["image"][0]["url"];
                description[i] = (string)nodes["data"][i]["description"];
                updated[i] = (string)nodes["data"][i]["updated_time"];
                // Points sit one level deeper, inside the entry's own nested "data" object, not
                // beside the other fields.
                points[i] = (string)nodes["data"][i]["data"]["points"];
                ids[i] = (string)nodes["data"][i]["id"];
            }
            if (this._success != null)
            {
                this._success(urls, types, titles, images, description, updated, points, ids);
            }
        }
    }
}
