using UnityEngine;

/// <summary>
/// Plays the music; the jukebox that started last is the one switchFadeOff fades.
/// </summary>
public class JukeboxScript : MonoBehaviour {

    public AudioSource music;
    static JukeboxScript playing;
    float fadeSpeed;

    void Start()
    {
        playing = this;
    }

    /// <summary>
    /// Fades the volume down to 0 over the given seconds; calls during a fade leave it as it is.
    /// </summary>
    public static void switchFadeOff(float seconds)
    {
        if (playing != null && playing.fadeSpeed == 0)
        {
            playing.fadeSpeed = playing.music.volume / seconds;
        }
    }

    void Update()
    {
        music.volume = Mathf.Max(0, music.volume - fadeSpeed * Time.deltaTime);
    }
}
