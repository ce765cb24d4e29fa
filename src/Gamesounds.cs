using UnityEngine;

/// <summary>
/// Plays the level-up, coin and hit sounds on the GameSound object's source, muted when the sound
/// setting is off.
/// </summary>
public class Gamesounds : MonoBehaviour
{
    public AudioClip LevelUpSound;
    public AudioClip CoinCollectSound;
    public AudioClip playerhitsound;
    private AudioSource source;
    Strings preferencestring;

    void Start()
    {
        preferencestring = new Strings();
        source = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt(preferencestring.sound, 1) == 1)
        {
            source.mute = false;
        }
        else
        {
            source.mute = true;
        }
    }

    public void LevelUpSoundPlay()
    {
        source.PlayOneShot(LevelUpSound);
    }

    public void CoinCollectSoundPlay()
    {
        source.PlayOneShot(CoinCollectSound);
    }

    public void playerhitsoundPlay()
    {
        source.PlayOneShot(playerhitsound);
    }
}
