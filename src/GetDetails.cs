/*
 * Reads the current user's profile from /me and passes ten separate fields to the success
 * delegate. Callback sends result.Error to fail. Otherwise it parses RawResult once and reads
 * every field from that parsed tree.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetDetails : FacebookAction<IGraphResult>
{

    public delegate void GetDetailsSuccess(string id, string name, string link, string hometownId, string hometownName, string locationId, string locationName, string gender, string timezone, string username);
    private GetDetailsSuccess _success;

    /// <summary>
    /// Both callbacks are required parameters here, unlike the other actions, yet Callback still
    /// checks each one for null before use.
    /// </summary>
    public GetDetails(GetDetailsSuccess success, ErrorCallack fail)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        FB.API("/me", HttpMethod.GET, this.Callback, null);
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
            JSONNode nodes = JSON.Parse(result.RawResult);
            if (this._success != null)
            {
                // Arguments go out in the delegate's order: id, name, link, the hometown pair, the
                // location pair, then gender, timezone and username.
                this._success((string)nodes["id"],
                                (string)nodes["name"],
                                (string)nodes["link"],
                                (string)nodes["hometown"]["id"],
                                (string)nodes["hometown"]["name"],
                                (string)nodes["location"]["id"],
                                (string)nodes["location"]["name"],
                                (string)nodes["gender"],
                                (string)nodes["timezone"],
                                (string)nodes["username"]);
            }
        }
    }
}
