/*
 * Sends a Graph path given by the caller as a GET request and returns the raw response text
 * without parsing it. Callback sends result.Error to fail, or sends RawResult to success.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetQuery : FacebookAction<IGraphResult>
{

    public delegate void GetQuerySuccess(string reponse);
    private GetQuerySuccess _success;

    string _query;

    public GetQuery(string query, GetQuerySuccess success=null, ErrorCallack fail=null)
    {
        this._query = query;
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        // _query is used as given, so any fields or parameters must already be part of the string.
        FB.API(_query, HttpMethod.GET, this.Callback, null);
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
                // RawResult is handed over unparsed, and the caller must read the JSON itself.
                this._success(result.RawResult);
            }
        }
    }
}
