/*
 * Caps the frame rate at 60 at Start and offers calls that play the horn as a one-shot at half
 * volume, play the engine clip as the source's main clip, or stop the source.
 */
using UnityEngine;
public class RickshawSound : MonoBehaviour
{

    public AudioClip Horn;
    public AudioClip RickshawPlay;

    private AudioSource source;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void hornPlay()
    {
        source.PlayOneShot(Horn, 0.5f);
    }

    public void RickMoveSound()
    {
        source.clip = RickshawPlay;
        source.Play();
    }

    public void stopRickshawsound()
    {
        source.Stop();
    }
}
