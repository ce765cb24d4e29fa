/*
 * Drives a three-lane runner. Update starts a fresh Gameplay coroutine every frame; it applies
 * gravity, reads touch swipes for jump, slide and lane changes, and moves the CharacterController
 * forward at speed. While flying it also climbs toward YaxisLimit and pulls coins to the player's
 * height. A scoreupdate loop, started in Start, adds to the score every half second and calls
 * levelup, which raises the level limit, speed and animation speed. Lane changes run
 * MoveAtSpeedCoroutine, and controlLock blocks a second lane change until that coroutine ends.
 * ispause and isAlive gate both movement and scoring.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMotor : MonoBehaviour
{
    CharacterController controller;
    Vector3 moveVector;
    public float verticalVelocity;
    /// <summary>
    /// zaxis is set in Start to a third of the screen width in pixels.
    /// </summary>
    float animationduration, zaxis;
    /// <summary>
    /// Starts at 0, the middle lane, and the swipe checks keep it within -1 to 1; each step moves
    /// the player 2.5 units on x.
    /// </summary>
    int currentLane;
    public Text Scoretxt, Cointxt;
    public int coinscollected;
    public Transform rootNode;
    public float speed = 2.0f, gravity = 12.0f;
    private int currentScore;
    public int maxlane = 3, minLane = 1;
    public float movepositionX = 30;
    public bool ispause, isflying;

    public bool isAlive = true;
    public float YaxisLimit = 4;
    GameObject TileManagerObject;
    /// <summary>
    /// Filled by tag lookups while flying, then reused by movedown, so coins found during a flight
    /// keep being snapped to the player's height afterwards.
    /// </summary>
    GameObject[] activecoins, activeRedCoins, activeobstacles;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    public GameObject shadow;

    private Rigidbody rigid_body;
    public float animationstartspeed = 1.5f;

    Animator anim;
    Strings preferenceString;
    public GameObject PlaneFlare;
    public bool isleft, isright;
    public float CurrentLevelLimit = 20.0f, maxLevel = 10, currentlevel = 1, JumpHeight = 2f;
    /// <summary>
    /// "n" lets a lane change start and "y" blocks one; MoveAtSpeedCoroutine and stopSlide set it
    /// back to "n".
    /// </summary>
    string controlLock = "n";
    public float straifspeed = 10;

    /// <summary>
    /// Shows PlaneFlare for 0.02 seconds and then hides it.
    /// </summary>
    public void BlinkFlre()
    {
        StartCoroutine(DoBlinks(.02f));
    }

    IEnumerator DoBlinks(float seconds)
    {
        PlaneFlare.SetActive(true);
        yield return new WaitForSeconds(seconds);
        PlaneFlare.SetActive(false);
    }

    public int getScore() { return currentScore; }
    public int getCoins() { return coinscollected; }
    /// <summary>
    /// Runs for the object's lifetime and ticks every 0.5 seconds of scaled time, so a zero
    /// timeScale stalls it as well.
    /// </summary>
    IEnumerator scoreupdate()
    {
        while (true)
        {
            // The score steps by the level, so it may pass the limit without landing on it; the
            // sound and level-up stop at maxLevel.
            if (currentScore >= CurrentLevelLimit && currentlevel < maxLevel)
            {
                // The level-up sound plays before levelup raises the limit, so the next tick
                // compares the score against the new limit.
                GameObject.FindGameObjectWithTag("GameSound").GetComponent<Gamesounds>().LevelUpSoundPlay();
                levelup();
            }
            if (isAlive && !ispause)
            {
                // Time.deltaTime is well below 1 at normal frame rates, so the int cast drops it
                // and each tick adds currentlevel. At level 3 that is 3 per tick, or 6 points per
                // second.
                currentScore += (int)(Time.deltaTime + currentlevel);
                Scoretxt.text = currentScore + "";
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start caps the frame rate, resets the animator to a run with zero blend, seeds the high
        // score and starts the score loop.
        Application.targetFrameRate = 60;
        preferenceString = new Strings();
        controller = GetComponent<CharacterController>();
        TileManagerObject = GameObject.FindGameObjectWithTag("Tilemanager");
        rigid_body = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        anim.speed = animationstartspeed;
        anim.SetTrigger("Run");
        anim.SetFloat("Speed", 0);
        anim.SetFloat("Blend", 0);
        moveVector = Vector3.zero;
        // The high score key is created at 0 so later reads for the game-over panel always find a
        // value.
        if (!PlayerPrefs.HasKey(preferenceString.High_Score))
            PlayerPrefs.SetInt(preferenceString.High_Score, 0);
        // Screen.width is an int, so this divides as an integer before becoming a float: 1000
        // pixels give 333, not 333.33.
        zaxis = (Screen.width) / 3;
        Scoretxt.text = "0";
        Cointxt.text = "0";
        StartCoroutine(scoreupdate());
    }

    /// <summary>
    /// After half a second this clears the lane blend and the x motion and unlocks lane changes.
    /// </summary>
    IEnumerator stopSlide()
    {
        yield return new WaitForSeconds(.5f);
        anim.SetFloat("Blend", 0);
        moveVector.x = 0;
        controlLock = "n";
    }

    /// <summary>
    /// Each pass either fills the game-over texts or runs one movement step. Its yields split a
    /// pass across two frames, with the rest of the body resuming in the same coroutine on the next
    /// frame.
    /// </summary>
    IEnumerator Gameplay()
    {
        //game over stuff
        if (!isAlive)
        {
            // The game-over panel shows the saved coin total and high score from PlayerPrefs, plus
            // this run's score.
            GameObject.FindGameObjectWithTag("uiManager").GetComponent<uiManager>().GameoverPanelCoinText.text = PlayerPrefs.GetInt(preferenceString.coin, 0).ToString();
            GameObject.FindGameObjectWithTag("uiManager").GetComponent<uiManager>().GameoverPanelHighScoreText.text = PlayerPrefs.GetInt(preferenceString.High_Score, 0).ToString();
            GameObject.FindGameObjectWithTag("uiManager").GetComponent<uiManager>().GameoverPanelScoreText.text = currentScore + "";
            yield return null;
        }

        if (isAlive)
        {
            if (!ispause)
            {
                if (Time.time < animationduration)
                {
                    controller.Move(Vector3.forward * speed * Time.deltaTime);

                    yield return null;
                }
                if (controller.isGrounded)
                {
                    // Keeping a slight downward velocity while grounded keeps the controller
                    // pressed to the ground, so isGrounded stays true on the next Move.
                    verticalVelocity = -0.1f * Time.deltaTime;
                }
                else if (!isflying)
                {
                    // Gravity builds up only when not flying, so a flight holds at YaxisLimit.
                    verticalVelocity -= (gravity * Time.deltaTime);
                    controller.Move(Vector3.down * speed * Time.deltaTime);
                }

                // Only the first touch is read. The press position saved on Began is kept across
                // frames until Ended arrives.
                if (Input.touches.Length > 0)
                {
                    Touch t = Input.GetTouch(0);
                    if (t.phase == TouchPhase.Began)
                    {
                        firstPressPos = new Vector2(t.position.x, t.position.y);
                    }
                    if (t.phase == TouchPhase.Ended)
                    {
                        secondPressPos = new Vector2(t.position.x, t.position.y);
                        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                        // After normalising, a swipe counts as vertical when |x| < 0.5 and as
                        // horizontal when |y| < 0.5. For example, (30, 100) becomes about (0.29,
                        // 0.96) and jumps, while (100, 100) becomes (0.71, 0.71) and does nothing.
                        currentSwipe.Normalize();

                        if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying
                            && controller.isGrounded)
                        {
                            anim.SetTrigger("Jump");
                            GameObject.FindGameObjectWithTag("GameSound").GetComponent<Gamesounds>();
                        }
                        if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
                        {
                            // A down swipe drops the controller by JumpHeight and plays the Slip
                            // animation. It works even in the air, but not while flying.
                            controller.Move(Vector3.down * JumpHeight);
                            anim.SetTrigger("Slip");
                        }

                        //*********left and right
                        if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                            && currentLane > -1)
                        {
                            controlLock = "y";
                            anim.SetFloat("Blend", -.6f);
                            Vector3 v = new Vector3(transform.position.x - (2.5f), transform.position.y, transform.position.z);
                            StartCoroutine(MoveAtSpeedCoroutine(v));
                            currentLane--;

                        }


                        if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                            && currentLane < 1)
                        {
                            anim.SetFloat("Blend", .6f);
                            controlLock = "y";
                            Vector3 v = new Vector3(transform.position.x + (2.5f), transform.position.y, transform.position.z);
                            StartCoroutine(MoveAtSpeedCoroutine(v));
                            currentLane++;

                        }

                    }
                }

                // Move player forward

                moveVector.y = verticalVelocity;
                // moveVector.x is left as it is; only stopSlide zeroes it. z carries the forward
                // speed in units per second.
                moveVector.z = speed;
                controller.Move(moveVector * Time.deltaTime);

            }


            // When not flying, movedown runs every frame and snaps any coins cached during the
            // last flight to the player's current height.
            if (!ispause && !isflying)
                movedown();


            // While flying, all coins are found again by tag each frame and moved to the player's
            // height, so they line up with the flight path.
            if (!ispause && isflying)
            {
                flycharacter();
                activecoins = GameObject.FindGameObjectsWithTag("coin");
                activeRedCoins = GameObject.FindGameObjectsWithTag("coin2");
                for (int i = 0; i < activecoins.Length; i++)
                {
                    Vector3 temp = new Vector3(activecoins[i].transform.position.x,
                        gameObject.transform.position.y, activecoins[i].transform.position.z);
                    activecoins[i].transform.position = temp;
                }

                if (activeRedCoins != null)
                    for (int i = 0; i < activeRedCoins.Length; i++)
                    {
                        Vector3 temp = new Vector3(activeRedCoins[i].transform.position.x,
                            gameObject.transform.position.y, activeRedCoins[i].transform.position.z);
                        activeRedCoins[i].transform.position = temp;
                    }
            }
        }
        yield return null;
    }
    void Update()
    {
        // A new Gameplay coroutine starts every frame, so this is where per-frame movement, input
        // and game-over display are driven from.
        StartCoroutine(Gameplay());
    }

    /// <summary>
    /// Does the same movement step as Gameplay but as a plain method. During the animationduration
    /// window it only moves forward and returns early. Lane swipes here also set isleft or isright
    /// and fire Left for a left swipe.
    /// </summary>
    void moveForward()
    {
        if (Time.time < animationduration)
        {
            controller.Move(Vector3.forward * speed * Time.deltaTime);

            return;
        }
        if (controller.isGrounded)
        {
            verticalVelocity = -0.1f * Time.deltaTime;
        }
        else if (!isflying)
        {
            verticalVelocity -= (gravity * Time.deltaTime);
            controller.Move(Vector3.down * speed * Time.deltaTime);
        }

        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                currentSwipe.Normalize();
                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying
                    && controller.isGrounded)
                {
                    anim.SetTrigger("Jump");
                    GameObject.FindGameObjectWithTag("GameSound").GetComponent<Gamesounds>();

                }
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
                {
                    controller.Move(Vector3.down * JumpHeight);
                    anim.SetTrigger("Slip");
                }

                //*********left and right
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                    && currentLane > -1)
                {
                    if (!isflying) { anim.SetTrigger("Left"); isleft = true; }
                    else
                    { rootNode.Rotate(0, 0, 360); isleft = true; }


                    controlLock = "y";
                    anim.SetFloat("Blend", -.6f);
                    var v = new Vector3(transform.position.x - (2.5f), transform.position.y, transform.position.z);
                    StartCoroutine(MoveAtSpeedCoroutine(v));

                    currentLane--;

                }

                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                    && currentLane < 1)
                {
                    if (!isflying)
                        isright = true;
                    else
                    { rootNode.Rotate(0, 0, 360); isright = true; }
                    anim.SetFloat("Blend", .6f);
                    controlLock = "y";
                    var v = new Vector3(transform.position.x + (2.5f), transform.position.y, transform.position.z);
                    StartCoroutine(MoveAtSpeedCoroutine(v));
                    currentLane++;

                }

            }
        }

        // Move player forward
        moveVector.y = verticalVelocity;
        moveVector.z = speed;
        controller.Move(moveVector * Time.deltaTime);
    }

    void moveOnXAxis()
    {
        // Lane and jump input here comes only from TouchSwipe.
        TouchSwipe();

    }

    public void togglepause()
    {
        // Gameplay and scoreupdate both read this flag, so pausing stops movement and score
        // together.
        ispause = !ispause;
    }
    public bool gettogglepausebutton()
    {
        return ispause;
    }
    public void flycharacter()
    {
        // Climbs speed units per second only while below YaxisLimit, so the last frame's step can
        // carry slightly past it. At speed 2 and 60 fps a step is about 0.033 units.
        if (gameObject.transform.position.y < YaxisLimit)
            controller.Move(Vector3.up * speed * Time.deltaTime);

    }

    public void movedown()
    {
        // Clears the flying flag and then snaps cached coins to the player's height.
        isflying = false;
        moveGoldenCoinDown();
        moveRedCoinDown();
    }
    public void moveGoldenCoinDown()
    {
        if (activecoins == null || activecoins.Length == 0)
            return;
        for (int i = 0; i < activecoins.Length; i++)
        {
            // Destroyed coins compare equal to null in Unity, so they are skipped.
            if (activecoins[i] != null)
            {
                Vector3 temp = new Vector3(activecoins[i].transform.position.x,
                    gameObject.transform.position.y, activecoins[i].transform.position.z);
                activecoins[i].transform.position = temp;
            }
        }



    }
    public void moveRedCoinDown()
    {
        if (activeRedCoins == null || activeRedCoins.Length == 0)
            return;
        for (int i = 0; i < activeRedCoins.Length; i++)
        {
            if (activeRedCoins[i] != null)
            {
                Vector3 temp = new Vector3(activeRedCoins[i].transform.position.x,
                      gameObject.transform.position.y, activeRedCoins[i].transform.position.z);
                activeRedCoins[i].transform.position = temp;
            }
        }




    }
    /// <summary>
    /// Turns off the BoxCollider of every object tagged obstacle that exists now. Obstacles spawned
    /// later, and objects tagged Rikshaw, keep their colliders.
    /// </summary>
    public void shieldactive()
    {
        activeobstacles = GameObject.FindGameObjectsWithTag("obstacle");

        for (int i = 0; i < activeobstacles.Length; i++)
            activeobstacles[i].GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// Turns the colliders back on, again only for obstacles present at the time of the call.
    /// </summary>
    public void shielddisable()
    {
        activeobstacles = GameObject.FindGameObjectsWithTag("obstacle");

        for (int i = 0; i < activeobstacles.Length; i++)
            activeobstacles[i].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Starting from a limit of 20, level 1 multiplies it to 200 and changes nothing else. Each
    /// later level adds 20000 to the limit (200 becomes 20200), 0.2 to animation speed and 2 to
    /// speed. Nothing changes once currentlevel equals maxLevel.
    /// </summary>
    public void levelup()
    {
        if (currentlevel == maxLevel)
            return;
        if (currentlevel == 1)
            CurrentLevelLimit *= 10;
        else
        {
            CurrentLevelLimit += 20000;
            anim.speed += .2f;
            speed += 2;
        }
        currentlevel++;
    }

    public IEnumerator MoveAtSpeedCoroutine(Vector3 end)
    {
        Vector3 start = transform.position;

        float runningTime = 0;

        // The move takes distance / straifspeed seconds; a 2.5-unit lane step at straifspeed 10
        // takes 0.25 seconds.
        float totalRunningTime = Vector3.Distance(start, end) / straifspeed;
        end = new Vector3(end.x, end.y, transform.position.z + totalRunningTime);
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            // The end z is refreshed every frame to the current z plus totalRunningTime, so the
            // target stays ahead of the player while it keeps moving forward.
            end = new Vector3(end.x, end.y, transform.position.z + totalRunningTime);
            // Position is set directly each frame, lerping x and y from the swipe start toward the
            // target as runningTime approaches totalRunningTime.
            transform.position = Vector3.Lerp(start, end, runningTime / totalRunningTime);
            // A non-special yield value waits one frame, the same as yield return null.
            yield return 0;
        }
        // End - Move the character to its desired end position.

        anim.SetFloat("Blend", 0);
        transform.position = end; // Set the final position

        controlLock = "n";// Unlock Movement

    }

    /// <summary>
    /// Mouse counterpart of TouchSwipe: the press is recorded on button down and classified on
    /// button up with the same thresholds and lane limits.
    /// </summary>
    public void MouseSwipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            currentSwipe.Normalize();

            if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying && controller.isGrounded)
            {
                anim.SetTrigger("Jump");
                GameObject.FindGameObjectWithTag("GameSound").GetComponent<Gamesounds>();
            }
            if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
            {
                controller.Move(Vector3.down * JumpHeight);
                anim.SetTrigger("Slip");
            }

            //*********left and right
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                && currentLane > -1)
            {
                if (!isflying) { anim.SetTrigger("Left"); isleft = true; }
                else
                { rootNode.Rotate(0, 0, 360); isleft = true; }


                controlLock = "y";
                anim.SetFloat("Blend", -.6f);
                var v = new Vector3(transform.position.x - (2.5f), transform.position.y, transform.position.z);
                StartCoroutine(MoveAtSpeedCoroutine(v));

                currentLane--;

            }


            if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                && currentLane < 1)
            {
                if (!isflying)
                    isright = true;
                else
                { rootNode.Rotate(0, 0, 360); isright = true; }
                anim.SetFloat("Blend", .6f);
                controlLock = "y";
                var v = new Vector3(transform.position.x + (2.5f), transform.position.y, transform.position.z);
                StartCoroutine(MoveAtSpeedCoroutine(v));
                currentLane++;

            }
        }

    }

    public int getCurrentScore()
    {
        return currentScore;
    }
    /// <summary>
    /// Applies the same swipe rules as MouseSwipe to the first touch.
    /// </summary>
    public void TouchSwipe()
    {

        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                currentSwipe.Normalize();

                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying && controller.isGrounded)
                {
                    anim.SetTrigger("Jump");
                    GameObject.FindGameObjectWithTag("GameSound").GetComponent<Gamesounds>();
                }
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
                {
                    controller.Move(Vector3.down * JumpHeight);
                    anim.SetTrigger("Slip");
                }

                //*********left and right
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                    && currentLane > -1)
                {
                    if (!isflying) { anim.SetTrigger("Left"); isleft = true; }
                    else
                    { rootNode.Rotate(0, 0, 360); isleft = true; }


                    controlLock = "y";
                    anim.SetFloat("Blend", -.6f);
                    var v = new Vector3(transform.position.x - (2.5f), transform.position.y, transform.position.z);
                    StartCoroutine(MoveAtSpeedCoroutine(v));

                    currentLane--;

                }

                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n"
                    && currentLane < 1)
                {
                    if (!isflying)
                        isright = true;
                    else
                    { rootNode.Rotate(0, 0, 360); isright = true; }
                    anim.SetFloat("Blend", .6f);
                    controlLock = "y";
                    var v = new Vector3(transform.position.x + (2.5f), transform.position.y, transform.position.z);
                    StartCoroutine(MoveAtSpeedCoroutine(v));
                    currentLane++;

                }

            }
        }
    }
}
