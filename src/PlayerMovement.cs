/*
 * Drives the runner character: every physics step pushes it forward along z through its
 * CharacterController, and then either lifts it toward a height cap while flying or pulls it down
 * while it is off the ground. Every frame it reads the first touch (and tilt in gyro mode) and
 * turns a finished swipe into a jump or slide animation trigger, or into a 2.5-unit sideways lane
 * change. Lane changes run in MoveAtSpeedCoroutine, which holds controlLock at "y" until the move
 * ends, so a second change cannot start partway through. isAlive and ispause are public and read
 * by other scripts, and they gate all motion and input here.
 */
using UnityEngine;
using System.Collections;
public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Units per second for the forward push, and also for falling and flying; ScoreScript raises
    /// it on each level up.
    /// </summary>
    public float speed = 3.0f;
    private CharacterController controller;
    public bool isAlive = true;

    public bool ispause = false;
    public bool isflying = false;
    
    public float JumpHeight = 2.0f;
    public float gravity = 12.0f;
    public GameObject Dummy;



    public int maxlane = 3;
    public int minLane = 1;
    public float YaxisLimit = 10.0f;
    /// <summary>
    /// Start overwrites this from PlayerPrefs; 0 adds tilt lane changes and turns off horizontal
    /// touch swipes.
    /// </summary>
    int ControlsType = 1;//0=gyro,1=touch
    public float maxspeed = 22.0f;
    public float speedinc = 2.0f;
    /// <summary>
    /// Degrees per frame that Dummy yaws during a lane change; it is made positive for a move to
    /// the right and negative for a move to the left.
    /// </summary>
    public float swipetoward = 12.0f;
    /// <summary>
    /// "n" means no lane change is running; "y" is set when one starts and cleared at the end of
    /// MoveAtSpeedCoroutine.
    /// </summary>
    string controlLock = "n";
    public float straifspeed = 10.0f;
    

    private Vector3 moveVector;
    public float verticalVelocity;
    private float animationduration;
    private float zaxis;


    private Animator anim;
    /// <summary>
    /// Starts at 0, and the swipe and tilt checks keep it within -1..1, giving three lanes 2.5
    /// units apart.
    /// </summary>
    private int currentLane;
    Strings preferenceString;


    //game audio
    public AudioClip Jumpsound;
    public AudioClip WalkSound;
    public AudioClip slideSound;
    public AudioClip swipeSound;
    public AudioClip rocketSound;
    public AudioSource audiosource;
    /// <summary>
    /// Volume captured in Start; most Play* coroutines restore it before playing their clip.
    /// </summary>
    private float currentvolume;

    public void SetAudioMute(bool mute)
    {
        audiosource.mute = mute;
    }
    /// <summary>
    /// Each Play* coroutine plays its clip as a one-shot and finishes after a single frame's yield.
    /// </summary>
    public IEnumerator PlayslideSound()
    {
        audiosource.volume = currentvolume;
        audiosource.PlayOneShot(slideSound);
        yield return null;
    }

    public IEnumerator PlayrocketSound()
    {

        // Unlike the other sound coroutines, this one plays at whatever volume the source
        // currently has.
        audiosource.PlayOneShot(rocketSound);
        yield return null;
    }
    public IEnumerator PlayswipeSound()
    {
        audiosource.volume = currentvolume;
        audiosource.PlayOneShot(swipeSound);
        yield return null;
    }

    public IEnumerator PlayWalkingSound()
    {
        audiosource.volume = currentvolume;
        audiosource.PlayOneShot(WalkSound);
        yield return null;
    }

    public IEnumerator PlayJumpSound()
    {
        audiosource.volume = currentvolume;
        audiosource.PlayOneShot(Jumpsound);
        yield return null;
    }

    private bool gyrolock = false;

    private Vector2 firstPressPos;

    private Vector2 secondPressPos;

    private Vector2 currentSwipe;
    

    /// <summary>
    /// Any value other than 0 selects touch (1); the choice is not written to PlayerPrefs here.
    /// </summary>
    public void changeControl(int type)
    {
        if(type == 0)
        {
            ControlsType = 0;
        }
        else
        {
            ControlsType = 1;
        }
    }


    void Start()
    {
        preferenceString = new Strings();
        anim = GetComponent<Animator>();
        // A missing preference falls back to 1, which means touch control.
        ControlsType =  PlayerPrefs.GetInt(preferenceString.control, 1);
        audiosource = GetComponent<AudioSource>();
        currentvolume = audiosource.volume;
        controller = GetComponent<CharacterController>();
        // Other rigidbodies and character controllers will not collide with this controller.
        controller.detectCollisions = false;
        //change sound 
        if (PlayerPrefs.GetInt(preferenceString.sound, 1) == 1)
        {
            audiosource.mute = false;
        }
        else
        {
            audiosource.mute = true;
        }
    }

    void Update()
    {
        if (!isAlive)
            return;
        if (isAlive && !ispause)
        {
            // A coroutine runs synchronously up to its first yield, so this works as one input
            // check per frame.
            StartCoroutine(TouchSwipe());

            if(ControlsType == 0)
            {
                StartCoroutine(GyroVerticalAxis());
            }
            // The walk clip is replayed whenever the Run state is active and the source is idle,
            // so any other one-shot that is still playing delays it.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
            {
                if (!audiosource.mute)
                {
                    if (audiosource.isPlaying == false)
                    {
                        audiosource.PlayOneShot(WalkSound);
                    }
                }
            }
        }
    }
    void FixedUpdate()
    {
        if (!isAlive)
            return;
        if (isAlive && !ispause)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step; for example, speed 3 with
            // a 0.02 s step moves 0.06 units per step.
            controller.Move(Vector3.forward * speed * Time.deltaTime);//forward move.
             if (isflying)
            {
                StartCoroutine(flycharacter());
            }
            else
            {
                StartCoroutine(Movedown());//move down again after jump.
            }
        }
    }

    IEnumerator GyroVerticalAxis()
    {
        float x = Input.acceleration.x;
        // A tilt of at least 0.1 to the right moves one lane right, but only from lane -1 or 0 and
        // only when no lane change is running.
        if (x >= 0.1f && controlLock == "n" && currentLane < 1)
        {
            controlLock = "y";
            anim.SetFloat("Blend", 0.6f);
            // Only the x of this target is kept by MoveAtSpeedCoroutine; y and z follow the body
            // while it moves.
            Vector3 end = new Vector3(transform.position.x + 2.5f, transform.position.y, transform.position.z);
            if (swipetoward < 0)
            {
                swipetoward = -swipetoward;
            }
            StartCoroutine(MoveAtSpeedCoroutine(end));
            StartCoroutine(PlayswipeSound());
            currentLane++;
        }

        if (x <= -0.1f && controlLock == "n" && currentLane > -1)
        {
            if (!isflying)
            {
                anim.SetTrigger("Left");
            }
            controlLock = "y";
            StartCoroutine(PlayswipeSound());
            anim.SetFloat("Blend", -0.6f);
            Vector3 end = new Vector3(transform.position.x - 2.5f, transform.position.y, transform.position.z);
            if (swipetoward < 0)
            {
                swipetoward = -swipetoward;
            }
            // Takes the absolute value and then negates it, so the yaw is always negative for a
            // move to the left, for example 12 becomes -12.
            swipetoward = -swipetoward;
            StartCoroutine(MoveAtSpeedCoroutine(end));
            currentLane--;
        }
        yield return null;

    }

    


    //inputs


    IEnumerator VerticalSwipe()
    {
        yield return 0;
    }
    IEnumerator HorizontalSwipeRight()
    {
        // A normalized swipe counts as a right swipe when x > 0 and |y| < 0.5, for example (0.96,
        // 0.29).
        if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n" && currentLane < 1)
        {
            anim.SetFloat("Blend", 0.6f);
            StartCoroutine(PlayswipeSound());
            controlLock = "y";
            Vector3 end = new Vector3(transform.position.x + 2.5f, transform.position.y, transform.position.z);
            if (swipetoward < 0)
            {
                swipetoward = -swipetoward;
            }
            StartCoroutine(MoveAtSpeedCoroutine(end));
            currentLane++;
        }
        yield return null;
    }

    IEnumerator HorizontalSwipeLeft()
    {
        if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && controlLock == "n" && currentLane > -1)
        {
            if (!isflying)
            {
                anim.SetTrigger("Left");
            }
            controlLock = "y";
            StartCoroutine(PlayswipeSound());
            anim.SetFloat("Blend", -0.6f);
            Vector3 end = new Vector3(transform.position.x - 2.5f, transform.position.y, transform.position.z);
            if (swipetoward < 0)
            {
                swipetoward = -swipetoward;
            }
            swipetoward = -swipetoward;
            StartCoroutine(MoveAtSpeedCoroutine(end));
            currentLane--;
        }
        yield return 0;
    }



  


    



    

    /// <summary>
    /// Falls at the forward speed only while the controller reports it is not grounded, which is
    /// judged from its last Move.
    /// </summary>
    public IEnumerator Movedown()
    {
        if (!controller.isGrounded)
        {
            controller.Move(Vector3.down * speed * Time.deltaTime);

        }
        yield return null;
    }
    public IEnumerator flycharacter()
    {
        // Rises at the forward speed until the y position reaches YaxisLimit, then only holds
        // there.
        if (gameObject.transform.position.y < YaxisLimit)
        {
            controller.Move(Vector3.up * speed * Time.deltaTime);
        }
        // The rocket clip restarts only after the source has gone quiet.
        if (!audiosource.isPlaying)
            StartCoroutine(PlayrocketSound());
        yield return null;
    }

    public IEnumerator MoveAtSpeedCoroutine(Vector3 end)
    {
        Vector3 start = transform.position;
        float runningTime = 0.0f;
        // Duration in seconds; for example, 2.5 units at straifspeed 10 takes 0.25 s.
        float totalRunningTime = Vector3.Distance(start, end) / straifspeed;
        // This projected z only matters if the loop never runs; inside the loop y and z are
        // replaced each frame.
        end = new Vector3(end.x, end.y, transform.position.z + controller.velocity.z * totalRunningTime);
        Quaternion startRotation = Dummy.transform.rotation;
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            start = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            // Only the target x survives, so forward motion and falling applied elsewhere during
            // the move are not undone.
            end = new Vector3(end.x, transform.position.y, transform.position.z);

            // The visual child yaws by swipetoward degrees every frame and is restored to its
            // starting rotation after the loop.
            Dummy.transform.Rotate(new Vector3(0.0f, swipetoward, 0.0f), Space.World);


            // Lerp starts from the current position each frame, using the elapsed fraction;
            // Vector3.Lerp clamps t at 1, so the final frame lands on the target.
            transform.position = Vector3.Lerp(start, end, (runningTime / totalRunningTime));
            yield return 0;
        }
        anim.SetFloat("Blend", 0.0f);
        Dummy.transform.rotation = startRotation;
        // The final snap and the release of the lock let the next lane change start.
        transform.position = end;
        controlLock = "n";
    }


    public void togglepause()
    {
        ispause = !ispause;
    }

    public bool gettogglepausebutton()
    {
        return ispause ;

    }

    /// <summary>
    /// Mouse version of TouchSwipe; it always tries horizontal swipes and does not stop the playing
    /// audio before a slide.
    /// </summary>
    IEnumerator MouseControl()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            // After normalizing, each component lies in -1..1; a tap with no movement stays a zero
            // vector and matches no branch.
            currentSwipe.Normalize();

            //swipe up jump
            if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
            {
                anim.SetTrigger("Jump");
                StartCoroutine(PlayJumpSound());
            }
            //swipe down
            if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
            {
                // A slide drops the body by JumpHeight units right away, before the Slip animation
                // plays.
                controller.Move(Vector3.down * JumpHeight);
                anim.SetTrigger("Slip");
                StartCoroutine(PlayslideSound());

            }

            StartCoroutine(HorizontalSwipeLeft());
            StartCoroutine(HorizontalSwipeRight());
        }
        yield return null;
    }

    /// <summary>
    /// Reads only the first touch; firstPressPos is a field so that a Began and an Ended on
    /// different frames can be paired.
    /// </summary>
    IEnumerator TouchSwipe()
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

                //swipe up jump
                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
                {
                    anim.SetTrigger("Jump");
                    StartCoroutine(PlayJumpSound());
                }
                //swipe down
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && !isflying)
                {
                    controller.Move(Vector3.down * JumpHeight);
                    // Cuts off any clip that is playing, such as the walk sound, so the slide
                    // sound starts cleanly.
                    audiosource.Stop();
                    anim.SetTrigger("Slip");
                    StartCoroutine(PlayslideSound());

                }
                // In gyro mode, lane changes come from tilt alone.
                if (ControlsType == 1)
                {
                    StartCoroutine(HorizontalSwipeLeft());
                    StartCoroutine(HorizontalSwipeRight());
                }

            }
        }


        yield return null;
    }

    



}
