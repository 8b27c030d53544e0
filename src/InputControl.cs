using UnityEngine;

public static class InputControl {

    /// <summary>
    /// True on the frame the player taps.
    /// </summary>
    public static bool ResetInput()
    {
        return Input.GetMouseButtonDown(0);
    }
}
