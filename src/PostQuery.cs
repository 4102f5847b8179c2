/*
 * POSTs a dictionary of string fields to a Graph path given by the caller and returns the raw
 * response text. Callback sends result.Error to fail, or sends RawResult to success.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class PostQuery : FacebookAction<IGraphResult>
{

    public delegate void PostQuerySuccess(string reponse);
    private PostQuerySuccess _success;

    string _query;
    Dictionary<string, string> _data;

    public PostQuery(string query, Dictionary<string,string> data, PostQuerySuccess success = null, ErrorCallack fail = null)
    {
        this._query = query;
        this._data = data;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // Each key and value pair in _data is sent as one form field of the POST request. The
        // dictionary is the one the caller passed in.
        FB.API(_query, HttpMethod.POST, this.Callback, _data);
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
                // The response is passed on unparsed, so any id it holds must be read by the
                // caller.
                this._success(result.RawResult);
            }
        }
    }
}
