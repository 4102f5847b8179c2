using System;
using System.Collections.Generic;
using Facebook.Unity;
using SimpleJSON;

/// <summary>
/// The permissions the player granted, as read from /me/permissions, and the request for a missing
/// one.
/// </summary>
public class Permission
{
    private static List<string> granted = new List<string>();

    /// <summary>
    /// Nothing is granted while logged out.
    /// </summary>
    public static bool containsPermission(enumPermission permission)
    {
        return FB.IsLoggedIn && granted.Contains(permission.ToString());
    }

    /// <summary>
    /// Refreshes the granted list; Login calls it after a successful login.
    /// </summary>
    public static void getApiPermissions()
    {
        readPermissions(null);
    }

    /// <summary>
    /// The answer is {"data":[{"permission":"email","status":"granted"}, ...]}; only granted ones
    /// are kept. On an error the list stays as it was. done runs after the answer either way.
    /// </summary>
    private static void readPermissions(Action done)
    {
        FB.API("/me/permissions", HttpMethod.GET, delegate(IGraphResult result)
        {
            if (result.Error == null)
            {
                granted.Clear();
                JSONNode nodes = JSON.Parse(result.RawResult);
                for (int i = 0; i < nodes["data"].Count; i++)
                {
                    if ((string)nodes["data"][i]["status"] == "granted")
                    {
                        granted.Add((string)nodes["data"][i]["permission"]);
                    }
                }
            }
            if (done != null)
            {
                done();
            }
        }, null);
    }

    /// <summary>
    /// Asks the login for this one permission (publishing for publish_actions, reading otherwise),
    /// refreshes the granted list, then runs the action again. The action has set askedPermission
    /// before asking, so that run either proceeds or reports NoPermission.
    /// </summary>
    public void askPermission<T>(enumPermission permission, FacebookAction<T> action)
    {
        List<string> permissions = new List<string> { permission.ToString() };
        FacebookDelegate<ILoginResult> loggedIn = delegate(ILoginResult result)
        {
            readPermissions(action.Execute);
        };
        if (permission == enumPermission.publish_actions)
        {
            FB.LogInWithPublishPermissions(permissions, loggedIn);
        }
        else
        {
            FB.LogInWithReadPermissions(permissions, loggedIn);
        }
    }
}
