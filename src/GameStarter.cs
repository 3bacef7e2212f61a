/*
 * Starts a round when any collider enters this trigger or trigger is called. While armed it hides
 * startTrigger, fires the child SuccessIndicator, and starts the game and score keeping, then
 * disarms so repeat entries do nothing. arm, called from GameStateManager.endGame, reopens the
 * trigger and resets the indicator and its child bubbles.
 */
using UnityEngine;

public class GameStarter : MonoBehaviour {

    public static GameStarter instance;

    public GameObject startTrigger;
    private SuccessIndicator success;
    private bool isArmed = true;

	// Use this for initialization
	void Awake () {
        success = GetComponentInChildren<SuccessIndicator>();
        instance = this;
}

    private void OnTriggerEnter(Collider other)
    {
        trigger();
    }

    public void arm()
    {
        isArmed = true;
        startTrigger.SetActive(true);
        success.gameObject.SetActive(true);
        success.isTriggered = false;
        success.indicator.transform.localScale = Vector3.one;
        foreach (Transform bubble in success.transform)
        {
            bubble.gameObject.SetActive(false);
        }
    }

    public void trigger()
    {
        if(isArmed)
        {
            startTrigger.SetActive(false);
            success.Trigger();
            success.startOfAnimation = Time.time;
            GameStateManager.instance.startGame();
            isArmed = false;
            ScoreKeeper.instance.startScoreKeeping();
        }
    }
}
