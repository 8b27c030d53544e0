/// <summary>
/// One entry of a high-score list; country is the flag's number as text.
/// </summary>
public class ScoreItem {

    public string nick;
    public int placement;
    public string pointValue;
    public string country;
}
