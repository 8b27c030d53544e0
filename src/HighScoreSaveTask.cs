using System;
using System.Globalization;
using Executors;

/// <summary>
/// Makes the query of the score-saving request for a player who has finished both rounds.
/// </summary>
public class HighScoreSaveTask : ICallable<string> {

    Player player;
    bool easyMode;

    public HighScoreSaveTask(Player player, bool easyMode)
    {
        this.player = player;
        this.easyMode = easyMode;
    }

    /// <summary>
    /// The player's name, flag, phone, total points, longest landed jump and easy mode, escaped.
    /// </summary>
    public string Call()
    {
        return "name=" + Uri.EscapeDataString(player.name)
            + "&flag=" + player.flagIndex
            + "&tlf=" + Uri.EscapeDataString(player.tlf)
            + "&points=" + player.getTotalScore().ToString(CultureInfo.InvariantCulture)
            + "&length=" + player.getLongestLandedJump().ToString(CultureInfo.InvariantCulture)
            + "&easy=" + (easyMode ? 1 : 0);
    }
}
