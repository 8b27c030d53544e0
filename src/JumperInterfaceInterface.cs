/// <summary>
/// Where the ski jumper and the GUI meet: the jumper writes the state of its jump, which the GUI
/// reads through the methods; the GUI writes country and pleaseReset, which the jumper reads.
/// </summary>
public static class JumperInterfaceInterface {

    public static int country;
    public static bool pleaseReset;

    public static bool readyToStart;
    public static bool readyToJump;
    public static bool readyToLand;
    public static bool acceptingRotationInput;
    public static bool showSmallSuper;
    public static bool showBigSuper;
    public static bool resultReady;
    public static bool easyMode;

    public static float jumpLength;
    public static float score;
    public static bool fall;
    /// <summary>The five judges' style marks of the last jump.</summary>
    public static float[] styles = new float[5];

    public static bool IsReadyToStart() { return readyToStart; }
    public static bool IsReadyToJump() { return readyToJump; }
    public static bool IsReadyToLand() { return readyToLand; }
    public static bool IsAcceptingRotationInput() { return acceptingRotationInput; }
    public static bool ShowSmallSuper() { return showSmallSuper; }
    public static bool ShowBigSuper() { return showBigSuper; }
    public static bool JumpLengthStyleAndScoreIsReady() { return resultReady; }
    public static bool EasyMode() { return easyMode; }

    public static float JumpLength() { return jumpLength; }
    public static float Score() { return score; }
    public static bool Fall() { return fall; }
    public static float Style1() { return styles[0]; }
    public static float Style2() { return styles[1]; }
    public static float Style3() { return styles[2]; }
    public static float Style4() { return styles[3]; }
    public static float Style5() { return styles[4]; }
}
