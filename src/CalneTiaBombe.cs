using System;
using UnityEngine;

/// <summary>
/// The odds list of the domestic end screen: one row a game, from oddsUrl's "match;odds;live"
/// lines, live 1 or 0.
/// </summary>
public class CalneTiaBombe : MonoBehaviour {

    public string oddsUrl;
    public CalneTiaGameItem[] rows;
    public GameObject loading;
    public GameObject error;

    WWW fetch;
    bool failed;
    string[] games;

    public void fetchGames()
    {
        failed = false;
        games = null;
        fetch = new WWW(oddsUrl);
    }

    /// <summary>
    /// Shows the loading object while the fetch runs and the error object when it failed; rows
    /// past the games, and all rows until they are fetched, are hidden.
    /// </summary>
    public void updateTheVisualState()
    {
        if (fetch != null && fetch.isDone)
        {
            failed = fetch.error != null;
            if (failed)
            {
                Debug.Log("odds fetch failed: " + fetch.error);
            }
            else
            {
                games = fetch.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            }
            fetch = null;
        }
        loading.SetActiveRecursively(fetch != null);
        error.SetActiveRecursively(failed);
        for (int i = 0; i < rows.Length; i++)
        {
            bool shown = games != null && i < games.Length;
            if (rows[i].gameObject.active != shown)
            {
                rows[i].gameObject.SetActiveRecursively(shown);
            }
            if (shown)
            {
                string[] fields = games[i].Split(';');
                rows[i].subtext.Text = fields[0];
                rows[i].score.Text = fields[1];
                rows[i].isLiveMatch = fields[2] == "1";
            }
        }
    }
}
