/*
 * Reads the user's location from the user node and returns its id and name, gated on the
 * user_location permission. Execute either requests the location field, asks for the permission
 * once, or calls fail with NoPermission after having asked. Callback reads both values from the
 * nested location object.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetLocation : FacebookAction<IGraphResult>
{
    public delegate void GetLocationSuccess(string id,string name);
    private GetLocationSuccess _success;

    public GetLocation(GetLocationSuccess success=null, ErrorCallack fail=null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        bool haveThePermission = Permission.containsPermission(enumPermission.user_location);
        if (haveThePermission)
        {
            // Only the location field is requested, which keeps the response down to that one
            // object.
            FB.API("me?fields=location", HttpMethod.GET, this.Callback, null);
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

            // The flag is set before asking, so a later call that still lacks the permission fails
            // instead of asking again.
            this.askedPermission = true;
            Permission perm = new Permission();
            perm.askPermission(enumPermission.user_location, this);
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
            string name = (string)nodes["location"]["name"];
            string id = (string)nodes["location"]["id"];
            if (this._success != null)
            {
                // The id is passed first and the name second, the reverse of the order in which
                // they were read.
                this._success(id, name);
            }
        }
    }
}
