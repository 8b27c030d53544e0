using UnityEngine;

/// <summary>
/// Shows the flag of currentCountry, one frame a country on the sprite sheet beside it, and
/// nothing while isHidden.
/// </summary>
public class SuperFlag : MonoBehaviour {

    public bool isHidden;
    public int currentCountry;
    PackedSprite flags;

    void Start()
    {
        flags = GetComponent<PackedSprite>();
    }

    void Update()
    {
        Color shown = Color.white;
        shown.a = isHidden ? 0 : 1;
        flags.SetColor(shown);
        flags.frame = currentCountry;
    }
}
