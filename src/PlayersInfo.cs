using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The players of the game, stored in PlayerPrefs under their numbers, and the longest jump so far.
/// </summary>
public static class PlayersInfo {

    public static List<Player> players = new List<Player>();

    public static void AddPlayer(string name, int flag, string tlf)
    {
        PlayerPrefs.SetString("playerName" + players.Count, name);
        PlayerPrefs.SetInt("playerFlag" + players.Count, flag);
        PlayerPrefs.SetString("playerTlf" + players.Count, tlf);
        players.Add(new Player(name, flag, tlf));
    }

    public static string getPlayerName(int index)
    {
        return PlayerPrefs.GetString("playerName" + index, "Player " + (index + 1));
    }

    public static int getPlayerFlag(int index)
    {
        return PlayerPrefs.GetInt("playerFlag" + index, 0);
    }

    public static string getPlayerTlf(int index)
    {
        return PlayerPrefs.GetString("playerTlf" + index, string.Empty);
    }

    public static int getNumberOfPlayers()
    {
        return players.Count;
    }

    public static Player getPlayer(int index)
    {
        return players[index];
    }

    public static float getTopLength()
    {
        return PlayerPrefs.GetFloat("topLength", 0);
    }

    /// <summary>
    /// Only a longer jump replaces the top length.
    /// </summary>
    public static void trySetTopLength(float length)
    {
        if (length > getTopLength())
        {
            PlayerPrefs.SetFloat("topLength", length);
        }
    }

    /// <summary>
    /// Best total first; players with equal totals keep their order.
    /// </summary>
    public static List<Player> getPlayersSortedOnScore()
    {
        return players.OrderByDescending(p => p.getTotalScore()).ToList();
    }
}
