/*
 * Logs the user in with three read permissions. Callback treats an error, or the lack of a
 * logged-in session, as a failure, and calls success otherwise. After a successful login it also
 * calls Permission.getApiPermissions.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class Login : FacebookAction<ILoginResult>
{

    public delegate void LoginSuccess(string reponse);
    private LoginSuccess _success;

    public Login(LoginSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute() 
    {
        // The permissions asked for are public_profile, email and user_friends, passed as the
        // names of their enum values.
        FB.LogInWithReadPermissions(new List<string>{
            {enumPermission.public_profile.ToString()},
            { enumPermission.email.ToString()},
            { enumPermission.user_friends.ToString()}
        }, Callback);
    }

    protected override void Callback(ILoginResult result)
    {
        if (result.Error != null)
        {
            if (this.fail != null)
            {
                this.fail.Invoke(result.Error);
            }
        } 
        else if (!FB.IsLoggedIn)
        {
            if (this.fail != null)
            {
                this.fail.Invoke(FacebookError.Cancelled.ToString());
            }
        }
        else 
        {
            if (this._success != null)
            {
                this._success(result.RawResult);
            }
            // This runs only on success, and only after the success callback has returned.
            Permission.getApiPermissions();
        }
    }
}
