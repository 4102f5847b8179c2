/*
 * Reads the current user's app requests and returns them as five parallel string arrays. Execute
 * sends the GET request to /me/apprequests. Callback sends result.Error to fail, or parses
 * RawResult and passes the arrays to success. Index i of each array comes from the same request.
 */
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;
using Ionic.Zlib;
using UnityEngine.UI;

public class GetAllAppRequests : FacebookAction<IGraphResult>
{

    /// <summary>
    /// fromIds and toIds hold the id found inside each request's nested "from" and "to" objects.
    /// </summary>
    public delegate void GetAllAppRequestsSuccess(string[] ids, string[] fromIds, string[] toIds, string[] datas, string[] messages);
    private GetAllAppRequestsSuccess _success;

    public GetAllAppRequests(GetAllAppRequestsSuccess success = null, ErrorCallack fail = null)
    {
        this._success = success;
        this.fail = fail;
    }

    public override void Execute()
    {
        FB.API("/me/apprequests", HttpMethod.GET, this.Callback, null);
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
            // Each array is sized from the count of the "data" list, so a response with three
            // requests gives five arrays of length three.
            string[] ids = new string[nodes["data"].Count];
            string[] fromIds = new string[nodes["data"].Count];
            string[] toIds = new string[nodes["data"].Count];
            string[] datas = new string[nodes["data"].Count];
            string[] messages = new string[nodes["data"].Count];

            for (var i = 0; i < nodes["data"].Count; i++)
            {
                ids[i] = (string)nodes["data"][i]["id"];
                fromIds[i] = (string)nodes["data"][i]["from"]["id"];
                toIds[i] = (string)nodes["data"][i]["to"]["id"];
                // The request's own "data" field is copied as a string, and any structure inside
                // it is left for the caller to parse.
                datas[i] = (string)nodes["data"][i]["data"];
                messages[i] = (string)nodes["data"][i]["message"];
            }

            if (this._success != null)
            {
                _success(ids, fromIds, toIds, datas, messages);
            }
        }
    }
}
