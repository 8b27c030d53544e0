/*
 * Drives the in-game overlay for a multi-player, two-round jump competition by reading the jump
 * state from JumperInterfaceInterface every frame. doGUIUpdate detects when a new jumper comes up,
 * advances currPlayer and the round counter jumpCount, and fills the name, score and tips panels.
 * Once a jump's results are ready, whenLandedStuff stores them on the player. After the judges
 * have been shown long enough, it either requests the next jump or shows the sorted end-game
 * table. Second-round scores are saved to the local highscore list and submitted through an
 * executor, and Update polls the returned futures to pass each result to RegisterStart.saveScore.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Executors;

public class IngameGUIMaster : MonoBehaviour {


    /// <summary>
    /// Save tasks are submitted here; their futures are kept in highScorePlayers and polled in
    /// Update.
    /// </summary>
    private IExecutor myExecutor = new ImmediateExecutor();
    /// <summary>
    /// Set once fetchGames has been called and never cleared outside Start, so games are fetched at
    /// most once per Start.
    /// </summary>
    private bool haveWeGottenOddsGame;


    public GameObject BrameTec;
    public bool inShowManyOdds;
    public LottoBanner lotto;
    public CalneTiaBombe oddsBombe;
    private bool displayLotto;
    /// <summary>
    /// Lets the odds panel be activated once per end game; it is cleared when the round cycle
    /// wraps.
    /// </summary>
    bool didTryToFetchOdds = false;
	int currPlayer;
    /// <summary>
    /// Seconds since the small panel was last shown; doGUIUpdate zeroes it every frame that panel
    /// is up, so it measures time spent on the results.
    /// </summary>
    public float judgeTimer;
    public float showJudgesFor = 10.0f;

    /// <summary>
    /// One slot per player, sized in Start; a slot holds a pending save until Update consumes it
    /// and sets it back to null.
    /// </summary>
    Future<string>[] highScorePlayers;

    public GameObject tipsJump;
    public GameObject tipsLand;
    public GameObject tipsStart;
    public GameObject tapControll;

    public GameObject endGame;
    public GameObject windDisplay;

    public GameObject smallSuper;
    public GameObject super;
    public GameObject superJudge;
    public GameObject topScore;
    public GameObject superScore;

    public PlayerIngameGUI playerGame;
    public PlayerIngameGUI playerGameRound1;

    public PlayerIngameGUI[] playersEnd;


    EZScreenPlacement superScreenPlacement;

    /// <summary>
    /// Lets the first jumper of the scene keep player 0 instead of advancing past it.
    /// </summary>
    bool firstTime = true;

    public SpriteText roundOf;

    public SpriteText scoreTop;
    public SpriteText scoreTopLabel;
    public SpriteText[] judges;

    public SuperFlag playerFlag;

    bool showLottoBanner;

    /// <summary>
    /// 1 during the first round and 2 during the second; doGUIUpdate wraps it back to 1 after the
    /// second round.
    /// </summary>
    int jumpCount = 1;

    bool haveTriedPushingScore = false;

    public bool international = true;


    IEnumerator Start()
    {
        if (!international)
        {
            BrameTec.SetActiveRecursively(false);
        }

        // With no registered players, a single player is added from the info for index 0, so the
        // lookups and arrays below have an entry.
        if (PlayersInfo.getNumberOfPlayers() == 0)
        {
            currPlayer = 0;
            PlayersInfo.AddPlayer(PlayersInfo.getPlayerName(currPlayer), PlayersInfo.getPlayerFlag(currPlayer), PlayersInfo.getPlayerTlf(currPlayer));
        }
        highScorePlayers = new Future<string>[PlayersInfo.getNumberOfPlayers()];
        superScreenPlacement = super.GetComponent<EZScreenPlacement>();
        playerGame.playerName.Text = PlayersInfo.getPlayer(currPlayer).name;
        playerGameRound1.playerName.Text = PlayersInfo.getPlayer(currPlayer).name;
        JumperInterfaceInterface.country = PlayersInfo.getPlayer(currPlayer).flagIndex;
        writeRound1Score(currPlayer);
        writeRound2Score(currPlayer);
        scoreTop.Text = PlayersInfo.getTopLength() + "m";
        haveWeGottenOddsGame = false;

        // The banner is decided once, after the lotto fetcher has initialised; showLottoBanner
        // stays false if the banner should not be tried.
        if (!international)
        {
            showLottoBanner = false;
            yield return StartCoroutine(lotto.initFetcher());
            if (lotto.shouldTryBanner())
            {
                showLottoBanner = lotto.trySettingBanner();
            }
        }
    }

    /// <summary>
    /// Writes the five judges' style marks with one decimal; for example, 18 shows as "18.0".
    /// </summary>
    private void writeJudgeScore()
    {
        judges[0].Text = string.Format("{0:0.0}", JumperInterfaceInterface.Style1());
        judges[1].Text = string.Format("{0:0.0}", JumperInterfaceInterface.Style2());
        judges[2].Text = string.Format("{0:0.0}", JumperInterfaceInterface.Style3());
        judges[3].Text = string.Format("{0:0.0}", JumperInterfaceInterface.Style4());
        judges[4].Text = string.Format("{0:0.0}", JumperInterfaceInterface.Style5());
    }

    private void writeRound1Score(int index)
    {
        playerGame.meter1.Text = PlayersInfo.getPlayer(index).meters1 + "m";
        playerGame.score1.Text = PlayersInfo.getPlayer(index).score1 + "p";
        playerGame.total.Text = PlayersInfo.getPlayer(index).getTotalScore() + "p";
        writeJudgeScore();
    }


    private void writeRound2Score(int index)
    {
        playerGame.meter2.Text = PlayersInfo.getPlayer(index).meters2 + "m";
        playerGame.score2.Text = PlayersInfo.getPlayer(index).score2 + "p";
        playerGame.total.Text = PlayersInfo.getPlayer(index).getTotalScore() + "p";
        writeJudgeScore();
    }


    private void pushScore()
    {
        // Saves only after a second-round jump, and only once per jump; doGUIUpdate clears the flag
        // for the next jumper.
        if (jumpCount != 1 && !haveTriedPushingScore)
        {
            HighscoreFetcher.tryToPushScoreToLocalHighScore(PlayersInfo.getPlayer(currPlayer));
            // Only players that existed when Start sized highScorePlayers get a remote save.
            if (currPlayer < highScorePlayers.Length)
            {
                highScorePlayers[currPlayer] = myExecutor.Submit(new HighScoreSaveTask(PlayersInfo.getPlayer(currPlayer), JumperInterfaceInterface.EasyMode()));
            }
            haveTriedPushingScore = true;
        }
    }


    /// <summary>
    /// Points the jumper's country at the next player, wrapping after the last, and asks the jump
    /// to reset; currPlayer itself advances later, when doGUIUpdate sees the small panel appear
    /// again.
    /// </summary>
    public void theResetStuff()
    {
        int nextTry = currPlayer + 1;
        if (nextTry >= PlayersInfo.getNumberOfPlayers())
        {
            nextTry = 0;
        }
        JumperInterfaceInterface.country = PlayersInfo.getPlayer(nextTry).flagIndex;
        JumperInterfaceInterface.pleaseReset = true;
        Debug.Log("doing  reset thing");
    }

    /// <summary>
    /// Keeps the end-game table from being rebuilt every frame; it is cleared when a new jumper
    /// comes up or the odds overlay opens.
    /// </summary>
    bool hasTurnedOnEndGame = false;
    private void turnOnEndGame()
    {
        if (hasTurnedOnEndGame)
            return;
        hasTurnedOnEndGame = true;
        endGame.SetActiveRecursively(true);
        super.SetActiveRecursively(false);
        windDisplay.SetActiveRecursively(false);
        int num = 0;

        // Slots are filled in sorted order with rank num + 1; slots beyond the player count are
        // hidden.
        List<Player> sortPlayers = PlayersInfo.getPlayersSortedOnScore();

        foreach (PlayerIngameGUI pGui in playersEnd)
        {
            if (num < sortPlayers.Count)
            {
                StartCoroutine(recursiveSetActive(pGui.gameObject, true));
                pGui.gameObject.SetActiveRecursively(true);
                pGui.publishScores(sortPlayers[num], num + 1);
            } else {
                pGui.gameObject.SetActiveRecursively(false);
            }
            num++;
        }
    }

    /// <summary>
    /// Sets the active flag on the object and on every child, inactive ones included, one transform
    /// per frame.
    /// </summary>
    IEnumerator recursiveSetActive(GameObject parGob, bool acti)
    {
        var transArr = parGob.GetComponentsInChildren<Transform>(true);
        foreach (Transform transGob in transArr)
        {
            transGob.gameObject.active = acti;
            yield return null;
        }
    }

    /// <summary>
    /// A staged form of turnOnEndGame that spreads the activation over frames, one table slot per
    /// frame, then hides the wind display and the main panel.
    /// </summary>
    IEnumerator turnOnEndGameCoRut()
    {
        yield return StartCoroutine(recursiveSetActive(endGame, true));
        int pNum = 0;

        List<Player> sortPlayers = PlayersInfo.getPlayersSortedOnScore();

        foreach (PlayerIngameGUI pGui in playersEnd)
        {
            yield return null;
            if (pNum < sortPlayers.Count)
            {
                StartCoroutine(recursiveSetActive(pGui.gameObject, true));
                pGui.publishScores(sortPlayers[pNum], pNum + 1);
            } else {
                StartCoroutine(recursiveSetActive(pGui.gameObject, false));
            }
            pNum++;
        }
        StartCoroutine(recursiveSetActive(windDisplay, false));
        StartCoroutine(recursiveSetActive(super, false));
    }

    /// <summary>
    /// The value of ShowSmallSuper in the previous frame, used to act only on the frame it turns
    /// on.
    /// </summary>
    bool lastShowSuper = false;


    /// <summary>
    /// Called every frame while the big panel shows. landing is false when the jumper fell, so a
    /// fall never sets the top length.
    /// </summary>
    private void whenLandedStuff(bool landing)
    {
        judgeTimer += Time.deltaTime;

        if (JumperInterfaceInterface.JumpLengthStyleAndScoreIsReady())
        {
            superScreenPlacement.screenPos.y = 0;
            superScreenPlacement.SetCamera();
            super.SetActiveRecursively(true);
            superJudge.SetActiveRecursively(true);
            superScore.SetActiveRecursively(true);
            topScore.SetActiveRecursively(false);
            if (landing)
            {
                PlayersInfo.trySetTopLength(JumperInterfaceInterface.JumpLength());
            }
            // In the first round, a reset input after at least one second skips the rest of the
            // judging wait.
            if (jumpCount == 1)
            {
                PlayersInfo.getPlayer(currPlayer).score1 = JumperInterfaceInterface.Score();
                PlayersInfo.getPlayer(currPlayer).meters1 = JumperInterfaceInterface.JumpLength();
                PlayersInfo.getPlayer(currPlayer).fall1 = JumperInterfaceInterface.Fall();
                writeRound1Score(currPlayer);
                if (InputControl.ResetInput() && judgeTimer >= 1.0f)
                {
                    theResetStuff();
                }
            }
            else
            {
                PlayersInfo.getPlayer(currPlayer).score2 = JumperInterfaceInterface.Score();
                PlayersInfo.getPlayer(currPlayer).meters2 = JumperInterfaceInterface.JumpLength();
                PlayersInfo.getPlayer(currPlayer).fall2 = JumperInterfaceInterface.Fall();
                writeRound2Score(currPlayer);
            }
        }
        // After showJudgesFor seconds, a second-round jump is saved. The last player's second jump
        // opens the end game, and any other jump requests a reset; either branch is reached again
        // every frame while this panel stays up.
        if (judgeTimer >= showJudgesFor)
        {
            if (jumpCount != 1)
            {
                pushScore();
            }
            if (jumpCount != 1 && currPlayer == PlayersInfo.getNumberOfPlayers() - 1)
            {
                turnOnEndGame();
                if (!international)
                {
                    // Shows the lotto banner if Start decided on one; otherwise shows the odds
                    // panel, which is activated once per end game and fetches games only once.
                    displayLotto = showLottoBanner;
                    if (displayLotto)
                    {
                        oddsBombe.gameObject.SetActiveRecursively(false);
                        lotto.gameObject.SetActiveRecursively(true);
                    }
                    else
                    {
                        lotto.gameObject.SetActiveRecursively(false);
                        if (!didTryToFetchOdds)
                        {
                            didTryToFetchOdds = true;
                            oddsBombe.gameObject.SetActiveRecursively(true);
                            if (!haveWeGottenOddsGame)
                            {
                                oddsBombe.fetchGames();
                                haveWeGottenOddsGame = true;
                            }
                        }
                        oddsBombe.updateTheVisualState();
                    }
                }
            }
            else
            {
                theResetStuff();
            }
        }
    }

    private void doGUIUpdate()
    {
        tipsJump.SetActiveRecursively(JumperInterfaceInterface.IsReadyToJump());
        tipsLand.SetActiveRecursively(JumperInterfaceInterface.IsReadyToLand());
        tipsStart.SetActiveRecursively(JumperInterfaceInterface.IsReadyToStart());
        tapControll.SetActiveRecursively(JumperInterfaceInterface.IsAcceptingRotationInput());

        // ShowSmallSuper is true while the next jumper is being presented; the block inside the
        // !lastShowSuper check runs only on the frame it turns on.
        bool currShowSuper = JumperInterfaceInterface.ShowSmallSuper();
        if (currShowSuper)
        {
            hasTurnedOnEndGame = false;
            endGame.SetActiveRecursively(false);
            windDisplay.SetActiveRecursively(true);
            haveTriedPushingScore = false;
            if (!lastShowSuper)
            {
                scoreTop.Text = PlayersInfo.getTopLength() + "m";
                if (firstTime)
                {
                    firstTime = false;
                }
                else
                {
                    // Trace with two players: the first edge keeps player 0 in round 1, and the
                    // next gives player 1. Then currPlayer reaches 2, wraps to 0 and jumpCount
                    // becomes 2. After player 1's second jump it wraps again, jumpCount reaches 3
                    // and is reset to 1 with all scores cleared.
                    currPlayer++;
                }
                if (currPlayer >= PlayersInfo.getNumberOfPlayers())
                {
                    currPlayer = 0;
                    jumpCount++;
                }
                if (jumpCount >= 3)
                {
                    jumpCount = 1;
                    displayLotto = !displayLotto;
                    didTryToFetchOdds = false;
                    foreach (Player pl in PlayersInfo.players)
                    {
                        pl.score1 = 0;
                        pl.meters1 = 0;
                        pl.score2 = 0;
                        pl.meters2 = 0;
                    }

                }
                if (jumpCount == 1)
                {
                    //before first jump of the round
                    StartCoroutine(RegisterStart.logFirstRoundJumpEvent(JumperInterfaceInterface.EasyMode()));
                }
            }

            playerFlag.currentCountry = PlayersInfo.getPlayer(currPlayer).flagIndex;
            playerGame.playerName.Text = PlayersInfo.getPlayer(currPlayer).name;
            if (jumpCount == 1)
            {
                PlayersInfo.getPlayer(currPlayer).score1 = 0;
                PlayersInfo.getPlayer(currPlayer).meters1 = 0;

                PlayersInfo.getPlayer(currPlayer).score2 = 0;
                PlayersInfo.getPlayer(currPlayer).meters2 = 0;

                writeRound1Score(currPlayer);
                writeRound2Score(currPlayer);

                playerGame.meter1.Text = string.Empty;
                playerGame.meter2.Text = string.Empty;
                playerGame.score1.Text = string.Empty;
                playerGame.score2.Text = string.Empty;
                playerGame.total.Text = string.Empty;

                // Lowers the panel in proportion to screen height; for example, a 1280-pixel-high
                // screen with theScale 1 gives -60 * 2 = -120.
                float heightScale = Screen.height / 640.0f;
                superScreenPlacement.screenPos.y = -60.0f * (heightScale * GUIScaler.theScale);
                superScreenPlacement.SetCamera();
                scoreTop.Text = string.Empty;
                if (international)
                {
                    scoreTopLabel.Text = "1st jump";
                }
                else
                {
                    scoreTopLabel.Text = "1. omgang";
                }
            }
            else
            {
                superScreenPlacement.screenPos.y = 0;
                superScreenPlacement.SetCamera();

                playerGame.meter1.Text = PlayersInfo.getPlayer(currPlayer).meters1 + "m";
                playerGame.meter2.Text = string.Empty;

                playerGame.score1.Text = PlayersInfo.getPlayer(currPlayer).score1 + "p";
                playerGame.score2.Text = string.Empty;

                playerGame.total.Text = PlayersInfo.getPlayer(currPlayer).getTotalScore() + "p";
                scoreTop.Text = string.Empty;
                if (international)
                {
                    scoreTopLabel.Text = "2nd jump";
                }
                else
                {
                    scoreTopLabel.Text = "2. omgang";
                }
            }

            // Zeroed every frame the small panel shows, so whenLandedStuff's timer starts counting
            // when that panel goes away.
            judgeTimer = 0;
        }

        bool currShowBigSuper = JumperInterfaceInterface.ShowBigSuper();

        if (currShowBigSuper)
        {
            whenLandedStuff(!JumperInterfaceInterface.Fall());
        }

        // The main panel shows whenever either state is on; the top score and the judges each
        // follow their own state.
        super.SetActiveRecursively(currShowSuper || currShowBigSuper);
        topScore.SetActiveRecursively(currShowSuper);
        superJudge.SetActiveRecursively(currShowBigSuper);

        lastShowSuper = currShowSuper;
    }


    /// <summary>
    /// While the odds overlay is open, Update skips doGUIUpdate; clearing hasTurnedOnEndGame lets
    /// turnOffManyOdds rebuild the end-game table.
    /// </summary>
    public void turnOnManyOdds()
    {
        if (international)
        {
            return;
        }
        hasTurnedOnEndGame = false;
        inShowManyOdds = true;
        BrameTec.SetActiveRecursively(true);
        endGame.SetActiveRecursively(false);
        super.SetActiveRecursively(false);
    }

    public void turnOffManyOdds()
    {
        if (international)
        {
            return;
        }
        inShowManyOdds = false;
        BrameTec.SetActiveRecursively(false);
        turnOnEndGame();
        super.SetActiveRecursively(true);
    }

    void Update()
    {
        // Futures are polled even while the odds overlay is open; each finished result is saved
        // once and its slot is cleared.
        for (int i = 0; i < highScorePlayers.Length; i++)
        {
            Future<string> fut = highScorePlayers[i];
            if (fut != null && fut.IsDone)
            {
                StartCoroutine(RegisterStart.saveScore(fut.GetResult()));
                highScorePlayers[i] = null;
            }
        }

        if (inShowManyOdds)
        {
            return;
        }
        else
        {
            doGUIUpdate();
        }


    }







}
