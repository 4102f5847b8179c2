/*
 * Lists the user's friends from /me/friends as parallel id and name arrays, gated on the
 * user_friends permission. Execute sends the request when the permission is held. On the first
 * call without it, Execute asks for it. Once askedPermission is set, any later call without the
 * permission fails with NoPermission.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetFriends : FacebookAction<IGraphResult>
{
    public delegate void GetFriendsSuccess(string[] ids, string[] names);
    private GetFriendsSuccess _success;

    public GetFriends(GetFriendsSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        bool haveThePermission = Permission.containsPermission(enumPermission.user_friends);
        if (haveThePermission)
        {
            FB.API("/me/friends", HttpMethod.GET, this.Callback, null);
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

            // The flag is set before asking, so a second Execute without the permission fails
            // instead of asking again.
            this.askedPermission = true;
            Permission perm = new Permission();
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
            string[] names = new string[nodes["data"].Count];
            string[] ids = new string[nodes["data"].Count];

            // Entry i fills both names[i] and ids[i], so the two arrays stay aligned. An empty
            // "data" list gives two empty arrays.
            for (var i = 0; i < nodes["data"].Count; i++)
            {
                names[i] = (string)nodes["data"][i]["name"];
                ids[i] = (string)nodes["data"][i]["id"];
            }

            if (this._success != null)
            {
                // The arrays are passed as (ids, names), which is the reverse of the order in
                // which they are filled.
                this._success(ids, names);
            }
        }
    }
}
