/*
 * Opens the platform's app request dialog with the given title and message. Callback sends the
 * error to fail, or sends the raw result text to success.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class InviteFriends : FacebookAction<IAppRequestResult>
{
    public delegate void InviteFriendsSuccess(string response);
    private InviteFriendsSuccess _success;

    string _title;
    string _message;

    public InviteFriends(string title,string message, InviteFriendsSuccess success, ErrorCallack fail)
    {
        this._title = title;
        this._message=message;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // The arguments are the message, no preset recipients, no filters, no excluded ids, a
        // recipient limit of int.MaxValue, no data, then the title and the callback.
        FB.AppRequest(_message, null, null, null, int.MaxValue, null, _title, Callback);
    }

    protected override void Callback(IAppRequestResult result)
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
                this._success(result.RawResult);
            }
        }
    }
}
