/*
 * Moves an obstacle vehicle toward the player along world -z while its mesh is visible to a camera
 * and the player is within 40 units, playing its engine clip once and its horn once as it closes
 * in. After it has moved and then stops being visible, it snaps back to its spawn position, clears
 * its sound flags, restores its speed and deactivates itself. A trigger contact with an object
 * tagged obstacle sets its speed to zero, which stops it until that reset.
 */
using UnityEngine;
using System.Collections;
public class RickshawMovement : MonoBehaviour
{
    public float speed = 10.0f;
    CharacterController rickshawcontroller;
    Vector3 movement;
    /// <summary>
    /// Mirrors the mesh's visibility on every frame.
    /// </summary>
    bool start = false;
    Vector3 startposition;
    /// <summary>
    /// Set once the vehicle has moved; this tells a vehicle that has passed by apart from one that
    /// has never been seen.
    /// </summary>
    bool isShown = false;
    public AudioClip Horn;
    public AudioClip RickshawPlay;
    public bool soundplay = false;
    bool ismoving = false;
    private AudioSource source;
    float currentspeed;
    Strings preferencestring;
    bool hornplay = false;
    // Use this for initialization
    void Start()
    {
        preferencestring = new Strings();
        startposition = gameObject.transform.position;
        source = GetComponent<AudioSource>();
        source.pitch = 1.0f;
        if (PlayerPrefs.GetInt(preferencestring.sound, 1) == 1)
        {
            source.mute = false;
        }
        else
        {
            source.mute = true;
        }
        // currentspeed is the working copy of speed; a collision zeroes it, and the reset restores
        // it.
        currentspeed = speed;
    }

    IEnumerator RickshawMoveTowardPlayer()
    {
        if (gameObject.GetComponent<MeshRenderer>().isVisible)
        {
            start = true;
            Onmoverickshaw();
        }
        if (!gameObject.GetComponent<MeshRenderer>().isVisible)
        {
            start = false;
            Onmoverickshaw();
        }
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        StartCoroutine(RickshawMoveTowardPlayer());
    }

    void Onmoverickshaw()
    {
        if (start)
        {
            // Finds the object tagged Player and its PlayerMovement on each call; the vehicle
            // moves only while that player is alive and not paused.
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().isAlive && !GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().ispause)
            {
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().isAlive && currentspeed > 0.0f)
                {
                    if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 40.0f)
                    {
                        if (!source.mute)
                        {
                            StartCoroutine(RickshawVoice());
                        }
                        // The horn fires in the 22 to 25 unit window, and hornplay limits it to
                        // once per pass.
                        if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 25.0f && Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) > 22.0f && !hornplay && !source.mute)
                        {
                            StartCoroutine(PlayHorn());
                        }

                        // Moves in world space whatever its rotation; for example, speed 10 covers
                        // 10 units per second toward -z.
                        transform.Translate(-Vector3.forward * Time.deltaTime * currentspeed, Space.World);
                        isShown = true;
                    }
                    else
                    {
                        // Beyond 40 units the vehicle waits and its audio is silenced.
                        source.Stop();
                    }


                }
            }
        }
        else
        {
            // While it has never been shown, it is only held at its spawn point.
            transform.position = startposition;
            if (isShown)
            {
                soundplay = false;
                hornplay = false;
                gameObject.SetActive(false);
                currentspeed = speed;
            }
        }
    }

    IEnumerator PlayHorn()
    {
        if (!hornplay && PlayerPrefs.GetInt(preferencestring.sound, 1) == 1)
        {
            source.PlayOneShot(Horn);
            hornplay = true;
        }
        yield return null;

    }

    IEnumerator RickshawVoice()
    {
        // The engine clip plays once per pass, and only if the source is idle.
        if (!source.isPlaying && soundplay == false && PlayerPrefs.GetInt(preferencestring.sound, 1) == 1)
        {
            source.PlayOneShot(RickshawPlay);
            soundplay = true;
        }
        yield return null;

    }

    public void hornPlay()
    {
        if (PlayerPrefs.GetInt(preferencestring.sound, 1) == 1)
        {
            // Replaces the source's clip with the horn and plays it from 0.02 s, unlike the
            // one-shot in PlayHorn.
            source.clip = Horn;
            source.loop = false;
            source.time = 0.02f;
            source.Play();
        }
    }

    public void RickMoveSound()
    {
        source.PlayOneShot(RickshawPlay);
    }

    public void stopRickshawsound()
    {
        source.Stop();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.tag == "obstacle")//when collide
        {
            currentspeed = 0.0f;
        }
    }
}
