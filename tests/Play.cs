using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example does, from a fresh start: no players, nothing stored.
/// </summary>
static class Play
{
    public static T scene<T>(string name, params string[] options) where T : MonoBehaviour
    {
        PlayersInfo.players.Clear();
        PlayerPrefs.DeleteAll();
        JumperInterfaceInterface.pleaseReset = false;
        Screen.width = 960;
        Screen.height = 640;
        return (T)Program.load(name, options);
    }

    public static T find<T>(string name) where T : Component
    {
        return EngineLoop.objects.Find(o => o.name == name).GetComponent<T>();
    }

    public static List<string> requests()
    {
        return Program.server.getRequests();
    }

    public static PlayerHighScoreItem row(HighscoreManager manager, int index)
    {
        return manager.scrollList.GetItem(index).GetComponent<PlayerHighScoreItem>();
    }

    /// <summary>
    /// What a row shows, once it is checked to be shown.
    /// </summary>
    public static string[] shownTexts(PlayerHighScoreItem row)
    {
        Assert.True(row.gameObject.active);
        return new[] { row.playerPlacement.Text, row.playerName.Text, row.playerScore.Text, row.superFlag.currentCountry.ToString() };
    }

    public static string[] names(List<ScoreItem> scores)
    {
        return scores.Select(s => s.placement + " " + s.nick + " " + s.pointValue).ToArray();
    }
}
