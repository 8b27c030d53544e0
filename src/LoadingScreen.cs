/*
 * Runs a loading sequence as a three-state machine in Update: fade the animation in, wake the game
 * scene, then fade the black cover out and disable the loading scene. fadeTimer counts up to
 * fadeLengthSeconds in the first state and back down in the last, so both fades take about
 * fadeLengthSeconds. Loading messages rotate every frame alongside.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

    public enum LoadState { LOAD_FADE_START, LOAD_MESSAGES, LOAD_FADE_OUT };
    public PackedSprite anim;
    public GameObject theLoadScene;
    public GameObject theGameScene;
    public SimpleSprite black;

    public LoadState state;
    public SpriteText funnyMessage;

    public string[] funnyMessagesWhileLoading;
    int currMessage;
    public float showEachMessageSeconds = 5.0f;
    float messageTimer;

    public float fadeLengthSeconds = 2.0f;
    public float fadeTimer;

	// Use this for initialization
	void Start () {
        state = LoadState.LOAD_FADE_START;
        fadeTimer = 0;
	}

    /// <summary>
    /// Cycles the messages every showEachMessageSeconds, wrapping to the first; with an empty array
    /// no text is set and the index stays 0.
    /// </summary>
    private void funnyMessageStuff()
    {
        if (currMessage<funnyMessagesWhileLoading.Length ) {
            funnyMessage.Text = funnyMessagesWhileLoading[currMessage];
        }
        
        messageTimer += Time.deltaTime;
        if (messageTimer >= showEachMessageSeconds)
        {
            messageTimer = 0;
            currMessage++;
            if (currMessage >= funnyMessagesWhileLoading.Length)
            {
                currMessage = 0;
            }
        }
    }

    IEnumerator wakeUpTheGame()
    {
        theGameScene.SetActiveRecursively(true);
        yield return new WaitForSeconds(4.5f);
    }

    void Update() {

        switch (state)
        {
            // Alpha rises with the timer; for example, 1 s into a 2 s fade gives 0.5.
            case LoadState.LOAD_FADE_START:
                fadeTimer += Time.deltaTime;
                Color col = Color.white;
                col.a = Mathf.Clamp(fadeTimer / fadeLengthSeconds
                , 0, 1);
                anim.SetColor(col);
                if (fadeTimer >= fadeLengthSeconds)
                {
                    state = LoadState.LOAD_MESSAGES;
                    funnyMessage.gameObject.SetActiveRecursively(false);
                    anim.gameObject.SetActiveRecursively(false);
                }
                break;
            // This state lasts a single frame: it resets the colours to opaque, activates the game
            // scene and moves on.
            case LoadState.LOAD_MESSAGES:
                Color wc = Color.white;
                funnyMessage.SetColor(wc);
                anim.SetColor(wc);
                state = LoadState.LOAD_FADE_OUT;
                theGameScene.SetActiveRecursively(true);
                break;
            // fadeTimer starts from where the fade-in stopped, so the cover's alpha falls from 1
            // to 0.
            case LoadState.LOAD_FADE_OUT:
                fadeTimer -= Time.deltaTime;
                Color wfCol = Color.white;
                wfCol.a = Mathf.Clamp(fadeTimer / fadeLengthSeconds
                , 0, 1);
                black.SetColor(wfCol);
                if (fadeTimer <= 0)
                {
                    theLoadScene.SetActiveRecursively(false);
                }
                break;
        }
        funnyMessageStuff();
    }
}
