/*
 * Lets each coin react to the magnet and to trigger contact. While the BonusManager magnet is on
 * and the player is within 5 units, a coin closer than 2 units adds one to the stored coin count
 * and hides itself; otherwise it moves toward the player. Update restarts this check every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinCollider : MonoBehaviour
{
    Strings preferenceString;
    GameObject Player;
    BonusManager bonusManager;
    bool play;
	PlayerMovement motor;
    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        bonusManager = GameObject.FindGameObjectWithTag("BonusManager").GetComponent<BonusManager>();
		motor = Player.GetComponent<PlayerMovement> ();
        preferenceString = new Strings();
        play = true;
        StartCoroutine(checkMagnet());
    }

   

    IEnumerator checkMagnet()
    {
        if (bonusManager.ismagnet == true && Vector3.Distance(transform.position, Player.transform.position) < 5)
        {
            if (Vector3.Distance(transform.position, Player.transform.position) < 2)
            {
                if (transform.tag == "coin")
                {
                    PlayerPrefs.SetInt(preferenceString.coin, PlayerPrefs.GetInt(preferenceString.coin,0) + 1);
                    gameObject.SetActive(false);
                }
                if (transform.tag == "coin2")
                {
                    PlayerPrefs.SetInt(preferenceString.coin, PlayerPrefs.GetInt(preferenceString.coin, 0) + 1);
                    gameObject.SetActive(false);

                }
            }
            else
            {
                // Covers a fraction of Time.deltaTime × 10 of the remaining gap each frame, about
                // 16% at 60 fps, so the coin slows as it nears the player.
                transform.position = Vector3.Lerp(transform.position, Player.transform.position, Time.deltaTime * 10);
            }
        }
        yield return null;
    }
    private void Update()
    {
        StartCoroutine(checkMagnet());
    }

    /// <summary>
    /// Any trigger contact hides the coin without changing the stored count here; play is set to
    /// true in Start and is never cleared.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(play)
        {
            if (transform.tag == "coin")
            {
                gameObject.SetActive(false);
            }
            if (transform.tag == "coin2")
            {
                gameObject.SetActive(false);
            }
        }

    }
}
