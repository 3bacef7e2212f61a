/*
 * Tracks one round's health, combo and misses. startScoreKeeping resets the counters and sets
 * health to 80. While playing, Update drains health by 1.5 per second, scales this object's height
 * to health/100 and ends the game as failed once health drops below zero. success and failure
 * adjust health and the combo, with success also triggering ComboBumper, and getGrade turns the
 * miss count into a letter grade.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreKeeper : MonoBehaviour {

    public static ScoreKeeper instance;
    public GameObject bar;
    public int longestStreak;
    public int failureCount;
    public Text comboOutput;
    private bool gameIsPlaying;
    private float health;
    private float rateOfDecay = 1.5f;
    private int comboCount;

    // Use this for initialization

    private void Awake()
    {
        instance = this;
    }

    void Update () {
		if(gameIsPlaying)
        {
            float dh = Time.deltaTime * rateOfDecay;
            health -= dh;
            // endGame leads to ScoreScreen.showScore, which calls stopScoreKeeping, so this fires
            // once per round.
            if (health < 0)
            {
                GameStateManager.instance.endGame(false);
            }
            float x = health / 100f;
            transform.localScale = new Vector3(1f,x,1f);
            comboOutput.text = "Combo: " + comboCount;
        }
        else
        {
            comboOutput.text = string.Empty;
        }
	}

    public void success()
    {
        // A hit adds 4 health capped at 100, e.g. 98 becomes 100, and extends the combo.
        health += 4f;
        if (health > 100f)
        {
            health = 100f;
        }
        ++comboCount;
        // These combo counts get the one-second mega bump; every other hit gets the short bump.
        if (comboCount == 5|| comboCount == 10 || comboCount == 25 || comboCount == 50 || comboCount == 75 || comboCount == 100 || comboCount == 150 || comboCount == 200)
        {
            ComboBumper.instance.lastMegaBump = Time.time;
        }else
        {
            ComboBumper.instance.lastBump = Time.time;
        }
        if(comboCount > longestStreak)
        {
            longestStreak = comboCount;
        }
    }

    public void failure()
    {
        // A miss costs 10 health with no floor here and resets the combo; Update ends the game if
        // health is then below zero.
        health -= 10f;
        comboCount = 0;
        ++failureCount;
    }

    public void startScoreKeeping()
    {
        comboCount = 0;
        longestStreak = 0;
        failureCount = 0;
        health = 80f;
        bar.SetActive(true);
        comboOutput.gameObject.SetActive(true);
        gameIsPlaying = true;
    }

    public void stopScoreKeeping()
    {
        bar.SetActive(false);
        gameIsPlaying = false;
    }

    public string getGrade()
    {
        // Grades by misses alone: 3 gives A+, 12 gives B+, 48 or more gives D-.
        if(failureCount < 4)
        {
            return "A+";
        }
        if (failureCount < 7)
        {
            return "A";
        }
        if (failureCount < 10)
        {
            return "A-";
        }
        if (failureCount < 13)
        {
            return "B+";
        }
        if (failureCount < 16)
        {
            return "B";
        }
        if (failureCount < 19)
        {
            return "B-";
        }
        if (failureCount < 23)
        {
            return "C+";
        }
        if (failureCount < 28)
        {
            return "C";
        }
        if (failureCount < 34)
        {
            return "C-";
        }
        if (failureCount < 41)
        {
            return "D+";
        }
        if (failureCount < 48)
        {
            return "D";
        }
        return "D-";
    }
}
