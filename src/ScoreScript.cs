/*
 * Counts score and level for the selected character's PlayerMovement. A one-second clock advances
 * mytimer while the player is alive and not paused. Each frame, a timer that has reached
 * currentTimeLimit triggers levelup, and the score grows by the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreScript : MonoBehaviour
{
    public float CurrentLevelLimit = 20;
    public Text Scoretxt;
    public Text Cointxt;
    public int coinscollected = 0;
    int currentScore = 0;
    public float maxLevel = 10;
    public float currentlevel = 1;
    public float mytimer = 0;
    public float currentTimeLimit;
    public float timerinc = 30;
    PlayerMovement motor;
    Strings prefstring;
    public GameObject janGameObject;
    public GameObject AvniGameObject;
    // Use this for initialization
    void Start()
    {
        prefstring = new Strings();
        // The same Playerselected preference that PlayerSelectorController reads chooses whose
        // PlayerMovement is tracked.
        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 0)
        {
            motor = janGameObject.GetComponent<PlayerMovement>();

        }
        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 1)
        {
            motor = AvniGameObject.GetComponent<PlayerMovement>();

        }
        StartCoroutine(Myclock());
    }


    IEnumerator Myclock()
    {
        // The clock stops for good once the player dies.
        while (motor.isAlive)
        {
            if (!motor.ispause)
            {
                mytimer++;
            }
            yield return new WaitForSeconds(1);
        }
    }

    void Update()
    {


        StartCoroutine(scoreupdate());
    }

    void OnGUI()
    {
        Cointxt.text = coinscollected.ToString();
    }

    public int getScore()
    {
        return currentScore;
    }

    public int getCoins()
    {
        return coinscollected;
    }

    IEnumerator scoreupdate()
    {
        if (mytimer >= currentTimeLimit)
        {
            levelup();
        }
        if (motor.isAlive && !motor.ispause)
        {
            if (currentScore < 999999999)
            {
                // Adds the level number each frame, so level 3 adds 3 per frame; the check runs
                // before the add.
                currentScore = currentScore + (int)currentlevel;

            }
            Scoretxt.text = currentScore.ToString();

        }
        yield return 0;
    }

    public void levelup()
    {
        if (currentlevel == maxLevel)
        {
            return;
        }
        // Speed rises by speedinc at level 1 always, and afterwards only while it is below
        // maxspeed before the add.
        if (currentlevel <= 1)
        {
            motor.speed = motor.speed + motor.speedinc;
        }
        else if (motor.speed < motor.maxspeed)
        {
            motor.speed = motor.speed + motor.speedinc;
        }
        // With timerinc 30, each level needs 30 more seconds on the clock.
        currentTimeLimit += timerinc;
        currentlevel++;
    }

}
