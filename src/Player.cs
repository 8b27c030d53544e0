/// <summary>
/// One player of a game: who it is, and the length, points and fall of each round's jump.
/// </summary>
public class Player {

    public string name;
    public int flagIndex;
    public string tlf;

    public float score1;
    public float meters1;
    public bool fall1;
    public float score2;
    public float meters2;
    public bool fall2;

    public Player(string name, int flagIndex, string tlf)
    {
        this.name = name;
        this.flagIndex = flagIndex;
        this.tlf = tlf;
    }

    /// <summary>
    /// Both rounds' points together.
    /// </summary>
    public float getTotalScore()
    {
        return score1 + score2;
    }

    /// <summary>
    /// The longer of the landed jumps, or 0 when the player fell in both rounds.
    /// </summary>
    public float getLongestLandedJump()
    {
        float first = fall1 ? 0 : meters1;
        float second = fall2 ? 0 : meters2;
        return first > second ? first : second;
    }
}
