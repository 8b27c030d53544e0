/*
 * Shows a scroll list of highscores with four tabs: local, all-time, daily and competition. Each
 * tab can show either jump length or points. Start builds the rows one per frame, and
 * blockAllStuff keeps Update idle until that is done. The show... methods only change scoreState,
 * clear publishedScores and stop any running publish. Each frame, Update waits for the
 * HighscoreFetcher to finish, picks the list for the current tab and unit, and starts
 * publishScoreList by name, so the StopCoroutine calls can cancel it. publishedScores is the
 * shared flag: false asks Update to fill the list again, and the coroutine sets it true as it
 * begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Executors;

public class HighscoreManager : MonoBehaviour {

    public enum ScoreState {LOCAL, ALLTIME, DAILY, COMPO, IDLE};

    public GameObject loading;
    public GameObject compoScores;
    public GameObject scoreSwitch;
    /// <summary>
    /// True until Start has finished building the rows; while it is set, Update only hides the
    /// fetcher's progress and error objects.
    /// </summary>
    private bool blockAllStuff = true;
    /// <summary>
    /// The first switch to any remote tab starts the fetch; later switches fetch again only if the
    /// fetcher reports an error.
    /// </summary>
    bool everDoneFetching = false;
    public Camera guiCam;
    public ScoreState scoreState;
    public AGCustomUIScrollList scrollList;
    public UIListItemContainer scoreFab;
    HighscoreFetcher scoreFetcher;
    bool showLengthNotPoints = false;
    /// <summary>
    /// Starts true so nothing is published before Start has built the rows; Start clears it at the
    /// end.
    /// </summary>
    bool publishedScores = true;
    /// <summary>
    /// leaveHighscores parks the current tab here and enterHighscores restores it, because Update
    /// has no case for IDLE and does nothing in it.
    /// </summary>
    ScoreState savedState;
	string pointName=string.Empty;
	/// <summary>
	/// Added to each shown placement: 1 for the local list and 0 for remote lists, so with 1 a
	/// placement of 4 shows as "5.".
	/// </summary>
	int placeOffset;
    public bool international = true;

    float posHolderY;

	/// <summary>
	/// Clearing publishedScores makes Update republish the current tab in the other unit on the
	/// next frame.
	/// </summary>
	public void switchLengthAndPoints() {		
        showLengthNotPoints = !showLengthNotPoints;
        publishedScores=false;
	}

    

    /// <summary>
    /// Hides the list and marks it as published so nothing is refilled while the state is IDLE.
    /// </summary>
    public void leaveHighscores()
    {
        savedState = scoreState;
        scoreState = ScoreState.IDLE;
        Debug.Log("leaving highscores");
        StopCoroutine("publishScoreList");
        hideList(true);
        publishedScores = true;
    }

    public void enterHighscores()
    {
        publishedScores = false;
        StopCoroutine("publishScoreList");
        scoreState = savedState;
    }

    public void showCompoScores()
    {
        // Competition scores exist only in the non-international build.
        if (international)
        {
            return;
        }
        if (scoreState == ScoreState.COMPO)
            return;
        hideList(true);
        StopCoroutine("publishScoreList");
        publishedScores = false;
        scoreState = ScoreState.COMPO;
        if (!everDoneFetching)
        {
            scoreFetcher.loadHighscoreData();
            everDoneFetching = true;
        }
        // A fetch that failed earlier is retried each time the user switches to this tab.
        if (scoreFetcher.wasError)
        {
            scoreFetcher.loadHighscoreData();
        }
    }

    public void showAllTimeScores()
    {
        if (scoreState == ScoreState.ALLTIME)
            return;
        hideList(true);
        publishedScores = false;
        StopCoroutine("publishScoreList");
        scoreState = ScoreState.ALLTIME;
        if (!everDoneFetching)
        {
            scoreFetcher.loadHighscoreData();
            everDoneFetching = true;
        }
        if (scoreFetcher.wasError)
        {
            scoreFetcher.loadHighscoreData();
        }
    }

    public void showDailyScores()
    {
        if (scoreState == ScoreState.DAILY)
            return;
        hideList(true);
        publishedScores = false;
        StopCoroutine("publishScoreList");
        scoreState = ScoreState.DAILY;
        if (!everDoneFetching)
        {
            scoreFetcher.loadHighscoreData();
            everDoneFetching = true;
        }
        if (scoreFetcher.wasError)
        {
            scoreFetcher.loadHighscoreData();
        }
    }

    /// <summary>
    /// Moves the list up to y = 2000 to take it off screen instead of deactivating it; false puts
    /// it back at the height stored in Start.
    /// </summary>
    public void hideList(bool tf)
    {
		float off = 2000.0f;
		Vector3 p = scrollList.transform.position;
		if(tf){
			p.y=off;
		}else{
			p.y = posHolderY;
		}
		scrollList.transform.position=p;
    }

    /// <summary>
    /// The local tab needs no fetch and the list is not hidden first; the publish started from
    /// Update overwrites the rows.
    /// </summary>
    public void showLocalScores()
    {
        if (scoreState == ScoreState.LOCAL)
            return;
        publishedScores = false;
        StopCoroutine("publishScoreList");
        scoreState = ScoreState.LOCAL;
    }

    /// <summary>
    /// savedState and posHolderY are taken from the inspector state and the list's starting height
    /// before anything moves the list.
    /// </summary>
    IEnumerator Start()
    {
        if (!RegisterStart.international)
        {
            compoScores.SetActiveRecursively(RegisterStart.showCompoList);
        }
        savedState = scoreState;
        posHolderY = scrollList.transform.position.y;

        blockAllStuff = true;
        loading.SetActiveRecursively(true);
        Debug.Log("adding stuff ");
        scoreFetcher = GetComponent<HighscoreFetcher>();
        // Creates a fixed pool of 100 empty, inactive rows, one per frame so the build is spread
        // out; publishScoreList reuses these rows instead of creating new ones.
        for (int i = 0; i < 100; i++)
        {
            UIListItemContainer insta = Instantiate(scoreFab) as UIListItemContainer;
            PlayerHighScoreItem playerScoreItem = insta.GetComponent<PlayerHighScoreItem>();
            playerScoreItem.playerName.Text = string.Empty;
            playerScoreItem.playerPlacement.Text = string.Empty;
            playerScoreItem.playerScore.Text = string.Empty;
            playerScoreItem.superFlag.isHidden = true;
            insta.RenderCamera = guiCam;
            insta.gameObject.SetActiveRecursively(false);
            scrollList.AddItem(insta);
            yield return null;
        }
        Debug.Log("heia!");

        publishedScores = false;
        loading.SetActiveRecursively(false);
        blockAllStuff = false;
    }

    /// <summary>
    /// Fills the pooled rows from a score list. Entries past the row count are dropped, so no more
    /// scores are shown than rows were built in Start.
    /// </summary>
    IEnumerator publishScoreList(List<ScoreItem> scores)
    {
        // Set before the first yield so Update does not start a second publish for the same data
        // while this one is waiting.
        publishedScores = true;
        yield return null;
        scrollList.setFixedNumOfItems( scores.Count);
        for (int i = 0; i < scores.Count; i++)
        {

            ScoreItem score = scores[i];
            if (i < scrollList.Count)
            {
                UIListItemContainer itemContain = scrollList.GetItem(i) as UIListItemContainer;
                PlayerHighScoreItem playerScoreItem = itemContain.GetComponent<PlayerHighScoreItem>();
                playerScoreItem.playerName.Text = score.nick;
                playerScoreItem.playerPlacement.Text = (score.placement + placeOffset) + ".";
                playerScoreItem.playerScore.Text = score.pointValue + pointName;
                playerScoreItem.superFlag.isHidden = false;
                int countryTry = 0;
                // A country that is not a whole number shows as flag 0; for example "47" sets 47
                // and "abc" sets 0.
                if (Int32.TryParse(score.country, out countryTry))
                {
                    playerScoreItem.superFlag.currentCountry = countryTry;
                }
                else
                {
                    playerScoreItem.superFlag.currentCountry = 0;
                }
            }
        }
        // Rows left over from a longer earlier list are deactivated and emptied.
        for (int i = scores.Count; i < scrollList.Count; i++)
        {
            UIListItemContainer itemContain = scrollList.GetItem(i) as UIListItemContainer;
            PlayerHighScoreItem playerScoreItem = itemContain.GetComponent<PlayerHighScoreItem>();
            itemContain.gameObject.SetActiveRecursively(false);
            playerScoreItem.playerName.Text = string.Empty;
            playerScoreItem.playerScore.Text = string.Empty;
            playerScoreItem.playerPlacement.Text = string.Empty;
            playerScoreItem.superFlag.isHidden =true;
        }
		// Items are positioned, the view is scrolled to the first row, and items are positioned
		// again before the list is brought back on screen.
		scrollList.PositionItems();
		scrollList.ScrollToItem(0,0.5f);
		scrollList.PositionItems();
		hideList(false);
    }


    void Update()
    {

        if (blockAllStuff)
        {
            scoreFetcher.progressAnim.SetActiveRecursively(false);
            scoreFetcher.errorMessage.SetActiveRecursively(false);
            return;
        }

        // Outside the international build, the length/points switch is hidden on the competition
        // tab, and the competition button follows RegisterStart.showCompoList.
        if (!international)
        {
            scoreSwitch.SetActiveRecursively(scoreState != ScoreState.COMPO);
            compoScores.SetActiveRecursively(RegisterStart.showCompoList);
        }
        switch (scoreState)
        {
            // Local scores are read directly, so the progress and error indicators stay off and
            // publishing starts as soon as the flag is cleared.
            case ScoreState.LOCAL:
                scoreFetcher.progressAnim.SetActiveRecursively(false);
                scoreFetcher.errorMessage.SetActiveRecursively(false);
                if (!publishedScores)
                {
                    placeOffset = 1;
                    pointName = showLengthNotPoints ? "m" : "p";
                    StartCoroutine("publishScoreList", HighscoreFetcher.fetchLocalHighscores(showLengthNotPoints));
                }
                break;

            case ScoreState.ALLTIME:
                // doProgressionFeedback runs every frame on this tab; the list is published once
                // the fetch is done, or hidden while the fetcher reports an error.
                scoreFetcher.doProgressionFeedback();
                if (scoreFetcher.doneFetching())
                {
                    if (!publishedScores)
                    {
                        if (showLengthNotPoints)
                        {
                            placeOffset = 0;
                            pointName = "m";
                           StartCoroutine("publishScoreList", scoreFetcher.getLengthAllTimeScores());
                        }
                        else
                        {
                            placeOffset = 0;
                            pointName = "p";
                            StartCoroutine("publishScoreList", scoreFetcher.getScoreAllTimeScores());
                        }
                        
                    }
                }
                else if (scoreFetcher.wasError)
                {
                    hideList(true);
                }
                break;

            case ScoreState.DAILY:
                scoreFetcher.doProgressionFeedback();
                if (scoreFetcher.doneFetching())
                {
                    if (!publishedScores)
                    {
                        if (showLengthNotPoints)
                        {
                            placeOffset = 0;
                            pointName = "m";
                            StartCoroutine("publishScoreList", scoreFetcher.getLengthDailyScores());
                        }
                        else
                        {
                            placeOffset = 0;
                            pointName = "p";
                            StartCoroutine("publishScoreList", scoreFetcher.getScoreDailyScores());
                        }
                    }
                }
                else if (scoreFetcher.wasError)
                {
                    hideList(true);
                }
                break;

            case ScoreState.COMPO:
                if(international ){
                return;
                }
                scoreFetcher.doProgressionFeedback();
                if (scoreFetcher.doneFetching())
                {

                    // Competition scores also need a non-null list, so publishing waits until one
                    // is available.
                    if (!publishedScores && scoreFetcher.getCompoScores() != null)
                    {
                        placeOffset = 0;
                        pointName = string.Empty;
                        StartCoroutine("publishScoreList", scoreFetcher.getCompoScores());
                    }
                }
                else if (scoreFetcher.wasError)
                {
                    hideList(true);
                }
                break;
        }
    }
}
