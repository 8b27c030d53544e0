using UnityEngine;

/// <summary>
/// One row of the odds list; its flags are applied to its objects every frame.
/// </summary>
public class CalneTiaGameItem : MonoBehaviour {
    public GameObject cell;
    public SpriteText subtext;
    public SpriteText score;
    public GameObject liveSymbol;

    public bool isLiveMatch;
    public bool isOddCell = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        liveSymbol.SetActiveRecursively(isLiveMatch);
        cell.SetActiveRecursively(isOddCell);
	}
}
