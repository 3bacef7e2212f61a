using UnityEngine;

public class GameStateManager : MonoBehaviour {

    public static GameStateManager instance;
    AudioSource song;

    // Use this for initialization
    void Awake () {
        instance = this;
        song = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        //check if song is over.  probably there's a better way to know this
        if(song.time >= song.clip.length)
        {
            endGame(true);
        }	
	}

    public void startGame()
    {
        foreach(GameObject target in ChoreoReader.instance.targets)
        {
            target.GetComponent<TargetManager>().arm();
        }
        song.Play();
        TitleTweener.instance.startCountDown();
    }

    public void endGame(bool wasPassed)
    {
        // Share of the song played when the run ended, e.g. 30 s of a 120 s clip gives 25.
        int percentDone = Mathf.RoundToInt(100 * song.time / song.clip.length);
        ScoreScreen.instance.showScore(wasPassed, percentDone);

        GameStarter.instance.arm();

        song.Stop();
        // Reloading the chart recreates the targets for the next run.
        ChoreoReader.instance.loadGame();
    }
}
