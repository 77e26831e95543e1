// Stands in for the pre-7 Facebook Unity SDK (global FB and FBResult, namespace Facebook): a plain
// sign-in with no network that answers from its own state. Feed writes the post to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
    }

    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isGameShown);
    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
}

public sealed class FB
{
    private static bool s_isLoggedIn;
    private static readonly List<string> s_permissions = new List<string>();

    /// <summary>
    /// A new session starts logged out; the init callback runs at once.
    /// </summary>
    public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null)
    {
        s_isLoggedIn = false;
        s_permissions.Clear();
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static bool IsLoggedIn { get { return s_isLoggedIn; } }

    /// <summary>
    /// Logs in and grants every permission of the comma-separated scope.
    /// </summary>
    public static void Login(string scope, Facebook.FacebookDelegate callback = null)
    {
        s_isLoggedIn = true;
        foreach (string permission in scope.Split(','))
        {
            string p = permission.Trim();
            if (p.Length > 0 && !s_permissions.Contains(p))
            {
                s_permissions.Add(p);
            }
        }
        if (callback != null)
        {
            callback(new FBResult("{\"is_logged_in\":true}"));
        }
    }

    /// <summary>
    /// Answers "/me/permissions" with the granted permissions, as the Graph API lists them; any
    /// other query, or a query while logged out, answers an error.
    /// </summary>
    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        FBResult result;
        if (!s_isLoggedIn)
        {
            result = new FBResult(string.Empty, "not logged in");
        }
        else if (query == "/me/permissions")
        {
            List<string> entries = new List<string>();
            foreach (string p in s_permissions)
            {
                entries.Add("{\"permission\":\"" + p + "\",\"status\":\"granted\"}");
            }
            result = new FBResult("{\"data\":[" + string.Join(",", entries) + "]}");
        }
        else
        {
            result = new FBResult(string.Empty, "unsupported query " + query);
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    /// <summary>
    /// Writes the post to the log, one field per line, and answers with a post id.
    /// </summary>
    public static void Feed(
        string toId = "",
        string link = "",
        string linkName = "",
        string linkCaption = "",
        string linkDescription = "",
        string picture = "",
        string mediaSource = "",
        string actionName = "",
        string actionLink = "",
        string reference = "",
        Dictionary<string, string[]> properties = null,
        Facebook.FacebookDelegate callback = null)
    {
        Debug.Log("FB.Feed post:"
            + "\n  toId: " + toId
            + "\n  link: " + link
            + "\n  linkName: " + linkName
            + "\n  linkCaption: " + linkCaption
            + "\n  linkDescription: " + linkDescription
            + "\n  picture: " + picture
            + "\n  mediaSource: " + mediaSource
            + "\n  actionName: " + actionName
            + "\n  actionLink: " + actionLink
            + "\n  reference: " + reference);
        if (callback != null)
        {
            callback(new FBResult("{\"id\":\"post\"}"));
        }
    }
}
