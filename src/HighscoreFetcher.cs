using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Fetches the all-time, daily and competition lists from the game server in one request, and
/// keeps the local points and lengths lists in PlayerPrefs.
/// </summary>
public class HighscoreFetcher : MonoBehaviour {

    public GameObject progressAnim;
    public GameObject errorMessage;
    public bool wasError;

    WWW fetch;
    /// <summary>
    /// The lists of the last answer by name; null until a fetch has succeeded.
    /// </summary>
    Dictionary<string, List<ScoreItem>> lists;

    const string localPointsKey = "localHighscorePoints";
    const string localLengthsKey = "localHighscoreLengths";

    public void loadHighscoreData()
    {
        wasError = false;
        fetch = new WWW(RegisterStart.serverUrl + "highscores");
    }

    /// <summary>
    /// Each line of the answer is "LIST;placement;nick;points;country".
    /// </summary>
    void Update()
    {
        if (fetch == null || !fetch.isDone)
            return;
        if (fetch.error != null)
        {
            wasError = true;
            Debug.Log("highscore fetch failed: " + fetch.error);
        }
        else
        {
            lists = new Dictionary<string, List<ScoreItem>>();
            foreach (string line in fetch.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] fields = line.Split(';');
                if (!lists.ContainsKey(fields[0]))
                {
                    lists[fields[0]] = new List<ScoreItem>();
                }
                lists[fields[0]].Add(new ScoreItem { placement = int.Parse(fields[1]), nick = fields[2], pointValue = fields[3], country = fields[4] });
            }
        }
        fetch = null;
    }

    public bool doneFetching()
    {
        return lists != null;
    }

    public void doProgressionFeedback()
    {
        progressAnim.SetActiveRecursively(fetch != null);
        errorMessage.SetActiveRecursively(wasError);
    }

    List<ScoreItem> getList(string name)
    {
        return lists.ContainsKey(name) ? lists[name] : new List<ScoreItem>();
    }

    public List<ScoreItem> getScoreAllTimeScores() { return getList("scoreAllTime"); }
    public List<ScoreItem> getLengthAllTimeScores() { return getList("lengthAllTime"); }
    public List<ScoreItem> getScoreDailyScores() { return getList("scoreDaily"); }
    public List<ScoreItem> getLengthDailyScores() { return getList("lengthDaily"); }

    /// <summary>
    /// Null when the answer held no competition list.
    /// </summary>
    public List<ScoreItem> getCompoScores()
    {
        return lists.ContainsKey("compo") ? lists["compo"] : null;
    }

    /// <summary>
    /// The local list, best first, placed from 0.
    /// </summary>
    public static List<ScoreItem> fetchLocalHighscores(bool lengthNotPoints)
    {
        List<ScoreItem> scores = new List<ScoreItem>();
        foreach (string line in readLocal(lengthNotPoints ? localLengthsKey : localPointsKey))
        {
            string[] fields = line.Split(';');
            scores.Add(new ScoreItem { placement = scores.Count, nick = fields[0], pointValue = fields[1], country = fields[2] });
        }
        return scores;
    }

    /// <summary>
    /// Puts the player's total points, and the longest landed jump if any, in the local lists.
    /// </summary>
    public static void tryToPushScoreToLocalHighScore(Player player)
    {
        pushLocal(localPointsKey, player, player.getTotalScore());
        float longest = player.getLongestLandedJump();
        if (longest > 0)
        {
            pushLocal(localLengthsKey, player, longest);
        }
    }

    /// <summary>
    /// Stored as "nick;value;country" lines, kept best first; an equal value goes after the old.
    /// </summary>
    static void pushLocal(string key, Player player, float value)
    {
        List<string> lines = readLocal(key);
        int place = lines.FindIndex(l => float.Parse(l.Split(';')[1], CultureInfo.InvariantCulture) < value);
        lines.Insert(place < 0 ? lines.Count : place, player.name + ";" + value.ToString(CultureInfo.InvariantCulture) + ";" + player.flagIndex);
        PlayerPrefs.SetString(key, string.Join("\n", lines));
    }

    static List<string> readLocal(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
    }
}
