/*
 * Uploads an image file from persistent storage, with a message, to the user's photos. The upload
 * is gated on the publish_actions permission. Execute reads the file and posts it as form data,
 * asks for the permission the first time it is missing, or calls fail with NoPermission once
 * askedPermission is set. Callback returns the raw result.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using System.IO;
using UnityEngine.UI;

public class SendScreenShot : FacebookAction<IGraphResult>
{

    public delegate void SendScreenShotSuccess(string response);
    private SendScreenShotSuccess _success;

    string _message;
    string _name;

    public SendScreenShot(string message, string name, SendScreenShotSuccess success = null, ErrorCallack fail = null)
    {
        this._message = message;
        this._name = name;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        bool haveThePermission = Permission.containsPermission(enumPermission.publish_actions);

        if (haveThePermission)
        {
                // _name is joined to Application.persistentDataPath, so the file must already have
                // been saved there under that name.
                string path = Application.persistentDataPath + "/" + _name;
                // File.ReadAllBytes throws if the file is missing, and then no request is sent and
                // neither callback runs.
                byte[] bytes = File.ReadAllBytes(path);
                var wwwForm = new WWWForm();
                // The bytes go in a form field named image, with the full path given as the file
                // name.
                wwwForm.AddBinaryData("image", bytes, path);
                wwwForm.AddField("message", _message);
                FB.API("me/photos", HttpMethod.POST, this.Callback, wwwForm);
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
            // This asks for publish_actions, the same permission checked above.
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
                this._success(result.RawResult);
            }
        }
    }
}
