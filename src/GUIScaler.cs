using UnityEngine;

/// <summary>
/// Scales the GUI, made for a 1.5 width-to-height ratio, to fit this screen.
/// </summary>
public static class GUIScaler {

    public static float theScale
    {
        get { return getAspectScale(1.5f); }
    }

    /// <summary>
    /// The screen's ratio over the given one, at most 1: a 1024x768 screen gives 0.889 for 1.5.
    /// </summary>
    public static float getAspectScale(float aspect)
    {
        return Mathf.Min(1.0f, (float)Screen.width / Screen.height / aspect);
    }
}
