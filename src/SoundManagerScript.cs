/*
 * Loops the background music clip from Start, muted when the music preference is not 1 (a missing
 * preference counts as on).
 */
using UnityEngine;
public class SoundManagerScript : MonoBehaviour
{
    public AudioClip backgroundmusic;
    AudioSource source;
    Strings preferencestring;
    // Use this for initialization
    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        preferencestring = new Strings();
        source.loop = true;
        source.clip = backgroundmusic;
        source.Play();
        if(PlayerPrefs.GetInt(preferencestring.music, 1) == 1)
        {
            source.mute = false;
        }
        else
        {
            source.mute = true;
        }
    }
}
