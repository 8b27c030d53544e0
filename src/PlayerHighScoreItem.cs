using UnityEngine;

/// <summary>
/// The parts of one high-score row.
/// </summary>
public class PlayerHighScoreItem : MonoBehaviour {

    public SpriteText playerName;
    public SpriteText playerPlacement;
    public SpriteText playerScore;
    public SuperFlag superFlag;
}
