/*
 * Runs the magnet, jetpack and shield power-ups and the revive for whichever of two characters the
 * stored selection names. Start binds the character-specific objects once. Each ...Collected
 * method turns its power on, reads its duration from PlayerPrefs and restarts that power's
 * countdown coroutine, whose end clears the matching flag. The flags ismagnet, isjetpack and
 * isshield are shared state: HandleMagneticField and Update poll them every frame to pull or lift
 * coins, and each countdown's end hides the shared power bar only when neither of the other flags
 * is set. Ending the jetpack also starts a two-second shield and lowers the coins again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the magnet, jetpack and shield power-ups for the selected character, plus revive; each
/// timed power counts down its own time, and all share one power bar, shown while any of them runs.
/// </summary>
public class BonusManager : MonoBehaviour
{
    /// <summary>
    /// Handles of the running countdowns, kept so that a second pickup of the same power can stop
    /// the first timer before starting a new one; each is null until the first pickup.
    /// </summary>
    private Coroutine magnetCountdown, jetpackCountdown, shieldCountdown;

    /// <summary>
    /// Set by MagnetCollected and cleared when its countdown ends; HandleMagneticField and
    /// CoinCollider read it every frame.
    /// </summary>
    public bool ismagnet;
    public bool isshield;
    /// <summary>
    /// While this is true, Update starts MoveCoinsUpward every frame.
    /// </summary>
    public bool isjetpack;

    private GameObject Player;
    private GameObject Magnet;
    public GameObject JanMagnetHand;
    public GameObject AvniMagnetHand;
    private GameObject Jetpack;
    public Image Bar;
    /// <summary>
    /// Fallback durations in seconds, used as defaults when PlayerPrefs holds no stored time; each
    /// pickup overwrites the field with the stored value.
    /// </summary>
    public int magnetTime = 10;
    public int jectpackTime = 10;
    public int shieldTime = 10;

    public GameObject powerbar;
    private GameObject PlaneFlare;
    private GameObject Shield;
    private GameObject Magnet_hand;
    public GameObject JanFlare, AvniFlare, JanGameobject, AvniGameobject, Janshield, AvniShield, JanRocket, AvniRocket;
	 Strings prefstring;
    public uiManager uimanager;

    // Use this for initialization
    void Start()
    {
		  prefstring = new Strings();

        // Only a stored selection of 0 or 1 binds the character objects, and the SetActive calls
        // below and every later method need one of the two branches to have run.
        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 0)
        {
            Magnet_hand = JanMagnetHand;
            // Magnet and Magnet_hand are bound to the same object: Magnet is shown and hidden, and
            // Magnet_hand is the target that coins fly toward.
            Magnet = JanMagnetHand;
            PlaneFlare = JanFlare;
            Player = JanGameobject;
            Shield = Janshield;
            Jetpack = JanRocket;
        }

        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 1)
        {
            Magnet_hand = AvniMagnetHand;
            Magnet = AvniMagnetHand;
            PlaneFlare = AvniFlare;
            Player = AvniGameobject;
            Shield = AvniShield;
            Jetpack = AvniRocket;
        }


        powerbar.SetActive(false);
        Jetpack.SetActive(false);
        Magnet.SetActive(false);
        // Started once and never stopped, so the magnet check runs every frame for the life of
        // this component.
        StartCoroutine(HandleMagneticField());

    }

  

    /// <summary>
    /// Snaps every tagged coin to the player's current height and keeps its x and z. All the work
    /// happens before the single yield, so each start finishes within the frame that launched it.
    /// </summary>
    public IEnumerator MoveCoinsUpward()
    {
         GameObject[] activecoins = GameObject.FindGameObjectsWithTag("coin");
        GameObject[] activeRedCoins = GameObject.FindGameObjectsWithTag("coin2");

        for (int i = 0; i < activecoins.Length; i++)
        {
            Vector3 dest = new Vector3(activecoins[i].transform.position.x, Player.transform.position.y, activecoins[i].transform.position.z);
            activecoins[i].transform.position = dest;
        }

        if (activeRedCoins != null)
        {
            for (int j = 0; j < activeRedCoins.Length; j++)
            {
                Vector3 dest_new = new Vector3(activeRedCoins[j].transform.position.x, Player.transform.position.y, activeRedCoins[j].transform.position.z);
                activeRedCoins[j].transform.position = dest_new;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Takes the coin lists once, then each frame keeps "coin" objects at the player's height and
    /// sets "coin2" objects to height 0, until the player has come down to y 0.058 or lower. Coins
    /// spawned after the start are not moved.
    /// </summary>
    public IEnumerator MoveCoinsDown()
    {

        GameObject[] activecoins = GameObject.FindGameObjectsWithTag("coin");
        GameObject[] activeRedCoins = GameObject.FindGameObjectsWithTag("coin2");
        while (true)
        {

            for (int i = 0; i < activecoins.Length; i++)
            {
                Vector3 dest = new Vector3(activecoins[i].transform.position.x, Player.transform.position.y, activecoins[i].transform.position.z);
                activecoins[i].transform.position = dest;
            }

            for (int j = 0; j < activeRedCoins.Length; j++)
            {
                Vector3 dest_new = new Vector3(activeRedCoins[j].transform.position.x, 0, activeRedCoins[j].transform.position.z);
                activeRedCoins[j].transform.position = dest_new;
            }

           
                if (Player.transform.position.y <= 0.058f)
                    break;
            
            yield return null;
        }
        
    yield return null;

    }

    /// <summary>
    /// Moves one coin to the magnet hand in a fixed time: the duration is the starting distance
    /// divided by speed, so a coin 9 units away at speed 30 arrives in 0.3 s. The target is re-read
    /// each frame at one unit below the hand so the coin follows the moving player, and the last
    /// line snaps it onto the hand.
    /// </summary>
    public IEnumerator MoveAtSpeedCoroutine(GameObject coin, float speed = 30)
    {
        Vector3 start = coin.transform.position;

        Vector3 end = Magnet_hand.transform.position; //magnet_hand_value

        float runningTime = 0;
        float totalRunningTime = Vector3.Distance(start, end) / speed;

        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            end = new Vector3(Magnet_hand.transform.position.x, Magnet_hand.transform.position.y - 1, Magnet_hand.transform.position.z);//magnet_hand_value
            coin.transform.position = Vector3.Lerp(start, end, runningTime / totalRunningTime); //Uses the speed to determine the motion

            yield return 0;
        }
        coin.transform.position = Magnet_hand.transform.position;//magnet_hand_value
    }



    IEnumerator HandleMagneticField()
    {
        while (true)
       {
            // Pulls coins only while the player is alive, not paused and the magnet is on; the
            // radius is 10 for "coin" and 5 for "coin2".
            if (Player.GetComponent<PlayerMovement> ().isAlive  == true && Player.GetComponent<PlayerMovement> ().ispause == false && ismagnet == true)
            {
                GameObject[] activecoins = GameObject.FindGameObjectsWithTag("coin");
                GameObject[] activeRedCoins = GameObject.FindGameObjectsWithTag("coin2");
                foreach (GameObject coin in activecoins)
                {
                    if (Vector3.Distance(coin.transform.position, Player.transform.position) < 10)
                    {
                        StartCoroutine(MoveAtSpeedCoroutine(coin));
                    }
                }
                foreach (GameObject coin in activeRedCoins)
                {
                    if (Vector3.Distance(coin.transform.position, Player.transform.position) < 5)
                    {
                        StartCoroutine(MoveAtSpeedCoroutine(coin));

                    }
                }
            }
            
            yield return null;
        }
    }




    private void Update()
    {
        if (isjetpack ==true)
        {
            StartCoroutine(MoveCoinsUpward());
        }
    }

    public IEnumerator BlinkFlare()
    {
        // Shows the flare for 0.02 s; the outer coroutine also waits 0.02 s, so a caller that
        // yields on it resumes at about the moment the flare goes off.
        StartCoroutine(DoBlinks(0.02f));
        yield return new WaitForSeconds(0.02f);
    }

  
    private IEnumerator DoBlinks(float seconds)
    {
        PlaneFlare.SetActive(true);
        yield return new WaitForSeconds(seconds);
        PlaneFlare.SetActive(false);

    }




    public void shieldcollected()
    {
        isshield = true;
        Shield.SetActive(true);
        powerbar.SetActive(true);
        // A second pickup stops the running timer, so the shield restarts at its full stored time
        // rather than adding to the time left.
        shieldTime = PlayerPrefs.GetInt(prefstring.ShieldTime, shieldTime);
        if (shieldCountdown != null)
            StopCoroutine(shieldCountdown);
        shieldCountdown = StartCoroutine(StartShieldCountdown(shieldTime));
    }

    public void MagnetCollected()
    {
        Magnet.SetActive(true);
        // The magnet sets the Animator's Speed to -1, and its countdown sets it back to 0 when it
        // ends.
        Player.GetComponent<Animator>().SetFloat("Speed", -1);
        ismagnet = true;
        powerbar.SetActive(true);
        magnetTime = PlayerPrefs.GetInt(prefstring.MagnetTime, magnetTime);
        if (magnetCountdown != null)
            StopCoroutine(magnetCountdown);
        magnetCountdown = StartCoroutine(StartMagnetCountdown(magnetTime));
    }

    public void JetpackCollected()
    {
        // Active jetpack
		  isjetpack =true;
        powerbar.SetActive(true);
        Jetpack.SetActive(true);
        // PlayerMovement.isflying stays true until the jetpack countdown ends.
        Player.GetComponent<PlayerMovement>().isflying = true;
        Player.GetComponent<Animator>().SetTrigger("Fly");
        jectpackTime = PlayerPrefs.GetInt(prefstring.Rockettime, jectpackTime);
        if (jetpackCountdown != null)
            StopCoroutine(jetpackCountdown);
        jetpackCountdown = StartCoroutine(StartJetPackCountdown(jectpackTime));
    }

    /// <summary>
    /// Ticks once a second: with 10, the bar shows 1.0, 0.9 and so on down to 0.1, and the power
    /// ends after about 10 s. Every countdown writes to the same Bar, so with several powers
    /// running the bar shows whichever countdown wrote last.
    /// </summary>
    public IEnumerator StartMagnetCountdown(float countdownValue = 10f)
    {
        // Each countdown keeps its own time left, so powers that overlap do not shorten each other.
        float currCountdownValue = countdownValue;
        Bar.fillAmount = 1.0f;
        while (currCountdownValue > 0)
        {
            Bar.fillAmount = currCountdownValue / countdownValue;
            yield return new WaitForSeconds(1.0f);
            currCountdownValue--;
        }
        ismagnet = false;
        Player.GetComponent<Animator>().SetFloat("Speed", 0);
        Magnet.SetActive(false);
        // The shared bar stays visible only while another power is still on.
        powerbar.SetActive(isjetpack || isshield);
    }

    public IEnumerator StartJetPackCountdown(float countdownValue = 10f)
    {
        float currCountdownValue = countdownValue;
        Bar.fillAmount = 1.0f;
        while (currCountdownValue > 0)
        {

            // Fires the Fly trigger again, at most once a second, if the animator has left that
            // state, so the fly animation holds for the whole countdown.
            if (!Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Fly"))
                Player.GetComponent<Animator>().SetTrigger("Fly");
            Bar.fillAmount = currCountdownValue / countdownValue;
            yield return new WaitForSeconds(1.0f);
            currCountdownValue--;
        }
        isjetpack = false;
        powerbar.SetActive(ismagnet || isshield);
        Jetpack.SetActive(false);
        Player.GetComponent<PlayerMovement>().isflying = false;
        Player.GetComponent<PlayerMovement>().audiosource.Stop();
		  // Once flight ends, coins are kept moving down until the player drops to y 0.058.
		  StartCoroutine (MoveCoinsDown ());
        // Landing gives a two-second shield: any running shield timer is replaced, so a longer
        // shield still in progress is cut to 2 s.
        isshield = true;
        if (shieldCountdown != null)
            StopCoroutine(shieldCountdown);
        shieldCountdown = StartCoroutine(StartShieldCountdown(2f));
        Player.GetComponent<Animator>().SetTrigger("Run");
        MoveCoinsDown();
    }


    public IEnumerator StartShieldCountdown(float countdownValue = 10f)
    {
        float currCountdownValue = countdownValue;
        Bar.fillAmount = 1.0f;
        while (currCountdownValue > 0)
        {
            Bar.fillAmount = currCountdownValue / countdownValue;
            yield return new WaitForSeconds(1.0f);
            currCountdownValue--;
        }
        isshield = false;
        powerbar.SetActive(ismagnet || isjetpack);
        Shield.SetActive(false);
    }

    public void reviveplayer()
    {
        // Revive needs a stored FirstAid count above zero, with 5 assumed when none is stored, and
        // each revive spends one.
        if(PlayerPrefs.GetInt(prefstring.FirstAid,5)>0)
        {
                 GameObject.FindGameObjectWithTag("uiManager").GetComponent<uiManager>().k = 0;
            PlayerPrefs.SetInt(prefstring.FirstAid, PlayerPrefs.GetInt(prefstring.FirstAid, 5) - 1);
            Shield.SetActive(true);
            Player.GetComponent<Animator>().SetTrigger("revive");
            Player.GetComponent<PlayerMovement>().isAlive = true;
            isshield = true;
            uimanager.revivepanel.SetActive(false);
            uimanager.transparentBackground.SetActive(false);
            // The revive shield runs on its own coroutine, not on shieldCountdown, so a shield
            // pickup does not stop it.
            StartCoroutine (StartShieldreviveCountdown (2f));
        }
    }

    /// <summary>
    /// Uses the same one-second ticks as the shield countdown: started with 2, the bar shows 1.0
    /// and then 0.5, and the shield drops after about 2 s.
    /// </summary>
    public IEnumerator StartShieldreviveCountdown(float countdownValue = 10f)
    {
        float currCountdownValue = countdownValue;
        Bar.fillAmount = 1.0f;
        while (currCountdownValue > 0)
        {
            Bar.fillAmount = currCountdownValue / countdownValue;
            yield return new WaitForSeconds(1.0f);
            currCountdownValue--;
        }
        isshield = false;
        powerbar.SetActive(ismagnet || isjetpack);
        Shield.SetActive(false);
    }
}
