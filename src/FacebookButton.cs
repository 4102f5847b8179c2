/*
 * Turns a click on a configured button into a Facebook action: logging in, closing the panel
 * overlay with or without its pending action, posting a level-completion status, listing friends'
 * scores or sending invites. The FacebookManager singleton owns the panels, and the plugin
 * singleton does the network work and answers through the callbacks here. Sharing hides ads first,
 * and each callback on that path shows them again.
 */
using System;

using UnityEngine;

using System.Collections;

public class FacebookButton : MonoBehaviour
{
    public GlobalEnums.enumFacebookButtonType type;

    void OnClick()
    {
        switch (type)
        {
            case GlobalEnums.enumFacebookButtonType.Login:
                FacebookManager.Instance.show(GlobalEnums.enumFacebookPanel.Login);
                FacebookPlugin.Instance.Login(null, null);
                break;
            case GlobalEnums.enumFacebookButtonType.Close:
                // Passing true also hides the background and shows ads again if showing a panel
                // had hidden them; the callback stored by show is not run.
                FacebookManager.Instance.DisableAllPanel(true);
                break;
            case GlobalEnums.enumFacebookButtonType.CloseExecuteAction:
                // Close also runs, once, the callback stored by the last show call that passed
                // one.
                FacebookManager.Instance.Close();
                break;
            case GlobalEnums.enumFacebookButtonType.ShareScore:
                // Ads stay hidden until statusCallback or loginFeedFail shows them again.
                AdsManager.Hide();
                if (FacebookPlugin.Instance.isConnected)
                {
                    statusFeed();
                }
                else
                {
                    FacebookPlugin.Instance.Login(loginFeedSucces, loginFeedFail);
                }
                break;
            case GlobalEnums.enumFacebookButtonType.Scores:
                FacebookManager.Instance.show(GlobalEnums.enumFacebookPanel.Scores);
                // The panel is shown before the query, and showScores fills it when the results
                // arrive.
                new GetAllAppScore(showScores, null).Execute();
                break;
            case GlobalEnums.enumFacebookButtonType.InviteFriends:
                FacebookPlugin.Instance.inviteFriends(TextManager.translate["Come Play %1s with me!"].Replace("%1s", TextManager.translate["app_name"]),
                    TextManager.translate["%1s Rocks! Check it out"].Replace("%1s", TextManager.translate["app_name"]), null, null);
                break;
            default:
                break;
        }
    }

    private void statusFeed()
    {
        string title = TextManager.translate["app_name"];
        // The level is shown 1-based, so index 4 posts level 5, and the difficulty's enum name is
        // used as a translation key; statusCallback handles both outcomes.
        FacebookPlugin.Instance.statusFeed(null, PluginScript.Instance.minipage, "http://m.publisher.example/i/game/icon512.png", title, 
            TextManager.translate["%1s is Awesome"].Replace("%1s",title), 
            TextManager.translate["%1s is awesome, I just completed level %2s on %3s mode"].Replace("%1s",title).Replace("%2s",(GlobalVar.Instance.currentLoadedLevelIdx+1).ToString()).Replace("%3s",TextManager.translate[GlobalVar.Instance.currentDifficulty.ToString()]),null, statusCallback, statusCallback);
    }

    /// <summary>
    /// One row a player, copied from the hidden Friend row that the scores panel holds; the rows of
    /// an earlier opening are removed first.
    /// </summary>
    void showScores(string[] ids, string[] names, int[] scores)
    {
        Friend template = null;
        foreach (Transform child in FacebookManager.Instance.scores.transform)
        {
            Friend friend = child.GetComponent<Friend>();
            // Visible Friend rows from an earlier opening are destroyed, and an inactive one is
            // kept as the template, the last one found winning.
            if (friend && child.gameObject.activeSelf) Destroy(child.gameObject);
            else if (friend) template = friend;
        }
        // names and scores are read at the same index as ids, so they must be at least as long.
        for (int i = 0; i < ids.Length; i++)
        {
            GameObject row = NGUITools.AddChild(FacebookManager.Instance.scores.gameObject, template.gameObject);
            // Rows stack downward 84 units apart from the template, so row 2 sits 168 below it.
            row.transform.localPosition = template.transform.localPosition + new Vector3(0, -84 * i, 0);
            row.SetActive(true);
            row.GetComponent<Friend>().init(ids[i], names[i], scores[i]);
        }
    }

    void loginFeedSucces(string r)
    {
        statusFeed();
    }
    void loginFeedFail(string e)
    {
        AdsManager.Show();
    }
    void statusCallback(string s)
    {
        AdsManager.Show();
    }

    IEnumerator closeSendingPopUp()
    {
        // Waits five seconds, then hides every panel and the background.
        yield return new WaitForSeconds(5f);
        FacebookManager.Instance.DisableAllPanel(true);
    }
}
