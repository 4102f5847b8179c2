/*
 * Lists the user's invitable friends as parallel id and name arrays, gated on the user_friends
 * permission. Execute either sends the request, asks for the permission the first time it is
 * missing, or calls fail with NoPermission once askedPermission is set. Callback turns each entry
 * of the "data" list into one slot of both arrays.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetInvitableFriends : FacebookAction<IGraphResult>
{
    public delegate void GetInvitableFriendsSuccess(string[] ids, string[] names);
    private GetInvitableFriendsSuccess _success;

    public GetInvitableFriends(GetInvitableFriendsSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        bool haveThePermission = Permission.containsPermission(enumPermission.user_friends);
        if (haveThePermission)
        {
            // The request is made only after containsPermission reports user_friends, which is the
            // same permission GetFriends checks.
            FB.API("/me/invitable_friends ", HttpMethod.GET, this.Callback, null);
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
            // Passing this ties the permission request to this same instance and its
            // askedPermission flag.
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

            // A response with four entries gives two arrays of length four, with ids[i] and
            // names[i] taken from the same entry.
            for (var i = 0; i < nodes["data"].Count; i++)
            {
                names[i] = (string)nodes["data"][i]["name"];
                ids[i] = (string)nodes["data"][i]["id"];
            }

            if (this._success != null)
            {
                // The arguments are ids first, then names.
                this._success(ids, names);
            }
        }
    }
}
