using UnityEngine;

/// <summary>
/// Loads levelToLoad once the panel has finished its transition, fading the music out first.
/// </summary>
public class LoadSceneAfterFade : MonoBehaviour {

    public Renderer textRenderer;
    public string levelToLoad;

    UIPanel myPanel;

	// Use this for initialization
	void Start () {
        myPanel = GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so the load starts on the first frame the panel is not
        // transitioning.
        if (!myPanel.IsTransitioning)
        {
            textRenderer.enabled = true;
            JukeboxScript.switchFadeOff(7f);
            Application.LoadLevel(levelToLoad);
        }
	}
}
