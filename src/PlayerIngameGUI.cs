using UnityEngine;

/// <summary>
/// A player's panel: the name and each round's length and points, with the total.
/// </summary>
public class PlayerIngameGUI : MonoBehaviour {

    public SpriteText playerName;
    public SpriteText meter1;
    public SpriteText meter2;
    public SpriteText score1;
    public SpriteText score2;
    public SpriteText total;

    /// <summary>
    /// Fills one row of the standings, e.g. "1. Bo".
    /// </summary>
    public void publishScores(Player player, int place)
    {
        playerName.Text = place + ". " + player.name;
        meter1.Text = player.meters1 + "m";
        score1.Text = player.score1 + "p";
        meter2.Text = player.meters2 + "m";
        score2.Text = player.score2 + "p";
        total.Text = player.getTotalScore() + "p";
    }
}
