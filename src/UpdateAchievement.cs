/*
 * POSTs one named field with its value to the Graph node given as id, then returns the raw
 * response text. Callback sends the error to fail, or sends RawResult to success.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class UpdateAchievement : FacebookAction<IGraphResult>
{

    public delegate void UpdateAchievementSuccess(string response);
    private UpdateAchievementSuccess _success;

    string _id;
    string _name;
    string _value;

    public UpdateAchievement(string id, string name, string value, UpdateAchievementSuccess success = null, ErrorCallack fail = null)
    {
        this._id = id;
        this._name = name;
        this._value = value;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // Only one field is sent. For example, a name of "x" with a value of "5" posts the single
        // pair x=5.
        Dictionary<string, string> fields = new Dictionary<string, string>() { { this._name, this._value } };
        // _id is used as the whole Graph path, so the caller supplies the target node.
        FB.API(this._id, HttpMethod.POST, this.Callback, fields);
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
                // The raw response text goes to success without being parsed.
                this._success(result.RawResult);
            }
        }
    }
}
