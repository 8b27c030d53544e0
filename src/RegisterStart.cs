using System.Collections;
using UnityEngine;

/// <summary>
/// The edition's settings and the requests that register play with the game server.
/// </summary>
public static class RegisterStart {

    /// <summary>
    /// False only in the domestic edition.
    /// </summary>
    public static bool international = true;
    public static bool showCompoList;
    /// <summary>
    /// The game server's address, ending in "/".
    /// </summary>
    public static string serverUrl = string.Empty;

    public static IEnumerator saveScore(string query)
    {
        return send(serverUrl + "savescore?" + query);
    }

    public static IEnumerator logFirstRoundJumpEvent(bool easyMode)
    {
        return send(serverUrl + "event?name=firstRoundJump&easy=" + (easyMode ? 1 : 0));
    }

    static IEnumerator send(string url)
    {
        WWW request = new WWW(url);
        yield return request;
        if (request.error != null)
        {
            Debug.Log("request failed: " + url + ": " + request.error);
        }
    }
}
