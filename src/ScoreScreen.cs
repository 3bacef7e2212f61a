/*
 * Plays the end-of-round score screen for seven seconds after showScore is called. showScore
 * stores the pass flag and completion percent, clears the texts, stops score keeping and clears
 * TitleTweener's in-song flag. Update then reveals the pass screen's values from ScoreKeeper in
 * timed steps, or shows the fail screen's summary from 30% on, playing a sound each time the
 * revealed section changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScreen : MonoBehaviour {

    public static ScoreScreen instance;
    public bool isShowingScore = false;
    private float scoreScreenShowLength = 7f;
    public GameObject passScreen;
    public Text passVals;
    public Text passGrade;
    public GameObject failScreen;
    public Text failVals;
    public Text failLabels;
    private AudioSource passAudio;
    private AudioSource failAudio;
    /// <summary>
    /// 999 matches no real section, so any section reached after showScore counts as new.
    /// </summary>
    private int scoreScreenSection = 999;
    private int percentDone;
    private bool isSuccessScreen;
    /// <summary>
    /// -999 puts the start far in the past, so Update returns at once until showScore runs.
    /// </summary>
    private float scoreScreenStart = -999;
    private bool isInScoreScreen;

    private void Awake()
    {
        instance = this;
        passAudio = passScreen.GetComponent<AudioSource>();
        failAudio = failScreen.GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update () {
        // Fraction of the 7 s display elapsed, e.g. 3.5 s in gives 0.5; past 1, Update stops
        // changing the screens.
        float t = (Time.time - scoreScreenStart) / scoreScreenShowLength;
        if (t > 1f)
        {
            isShowingScore = false;
            return;
        }
        int sectionNo = 0;
        if(isSuccessScreen) //PASSED SCREEN
        {
            passScreen.SetActive(true);
            failScreen.SetActive(false);
            if (t < .2f)
            {
                passVals.text = string.Empty;
                // Copying the current section keeps this opening fifth silent, since no change is
                // detected.
                sectionNo = scoreScreenSection;
            }
            else if (t < .3f)
            {
                passVals.text = string.Empty + ScoreKeeper.instance.longestStreak;
                sectionNo = 1;
            }
            else if (t < .4f)
            {
                passVals.text = ScoreKeeper.instance.longestStreak + "\n" + ScoreKeeper.instance.failureCount;
                sectionNo = 2;
            }
            else
            {
                // From 40% on, the grade appears while passVals keeps the streak and miss lines.
                passGrade.text = ScoreKeeper.instance.getGrade();
                sectionNo = 3;
            }
            if (scoreScreenSection != sectionNo)
            {
                passAudio.Play();
                scoreScreenSection = sectionNo;
            }
        }else
        {
            failScreen.SetActive(true);
            passScreen.SetActive(false);
            if (t < .3f)
            {
                sectionNo = 0;
            }
            else
            {
                failLabels.text = "Completed:\nTop Streak:\nMisses:";
                failVals.text = percentDone + "%\n" + ScoreKeeper.instance.longestStreak + "\n" + ScoreKeeper.instance.failureCount;
                sectionNo = 1;
            }
            // Each fail section plays its own sound once: failAudio on entering section 0, and the
            // failVals AudioSource on entering section 1.
            if(sectionNo == 0 && scoreScreenSection != 0)
            {
                failAudio.Play();
                scoreScreenSection = sectionNo;
            }
            if (sectionNo == 1 && scoreScreenSection != 1)
            {
                failVals.GetComponent<AudioSource>().Play();
                scoreScreenSection = sectionNo;
            }
        }
	}

    public void showScore(bool isSuccessScreen, int percentDone)
    {
        isShowingScore = true;
        this.percentDone = percentDone;
        this.isSuccessScreen = isSuccessScreen;
        passVals.text = string.Empty;
        passGrade.text = string.Empty;
        failLabels.text = string.Empty;
        failVals.text = string.Empty;
        scoreScreenStart = Time.time;
        scoreScreenSection = 999;
        ScoreKeeper.instance.stopScoreKeeping();
        TitleTweener.instance.isInSong = false;
    }
}
