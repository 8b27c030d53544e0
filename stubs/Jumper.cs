// Stand-in for the ski jumper, whose simulation is not among these sources: it plays the jumps it
// is given, one after another, through JumperInterfaceInterface. A jump is a line of
// "length points style1 style2 style3 style4 style5 fell", fell 1 or 0.
using System;
using System.Globalization;
using UnityEngine;

public class Jumper : MonoBehaviour
{
    public string[] jumps;
    float[][] figures;
    int jumpIndex;
    float clock;

    void Start()
    {
        figures = Array.ConvertAll(jumps, jump => Array.ConvertAll(jump.Split(' ', StringSplitOptions.RemoveEmptyEntries), f => float.Parse(f, CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Two seconds at the top, one and a half each for the run-in and the flight, then landed; the
    /// figures are ready half a second after landing and stay until the GUI asks for a reset.
    /// </summary>
    void Update()
    {
        if (JumperInterfaceInterface.pleaseReset)
        {
            JumperInterfaceInterface.pleaseReset = false;
            jumpIndex++;
            clock = 0;
        }
        clock += Time.deltaTime;
        JumperInterfaceInterface.showSmallSuper = JumperInterfaceInterface.readyToStart = clock < 2;
        JumperInterfaceInterface.readyToJump = clock >= 2 && clock < 3.5f;
        JumperInterfaceInterface.acceptingRotationInput = JumperInterfaceInterface.readyToLand = clock >= 3.5f && clock < 5;
        JumperInterfaceInterface.showBigSuper = clock >= 5;
        JumperInterfaceInterface.resultReady = clock >= 5.5f;

        float[] values = figures[jumpIndex % figures.Length];
        bool ready = JumperInterfaceInterface.resultReady;
        JumperInterfaceInterface.jumpLength = ready ? values[0] : 0;
        JumperInterfaceInterface.score = ready ? values[1] : 0;
        for (int i = 0; i < 5; i++)
            JumperInterfaceInterface.styles[i] = ready ? values[2 + i] : 0;
        JumperInterfaceInterface.fall = ready && values[7] == 1;
    }
}
