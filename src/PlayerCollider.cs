/*
 * Handles trigger contacts on the player. Coins add to a saved total in PlayerPrefs and to the
 * run's count on ScoreScript. Obstacles end the run unless a shield is active. Shield, jetpack and
 * magnet pickups are hidden and passed to BonusManager. Start must first find the three tagged
 * scene objects and set start to 1; until then every contact is ignored.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    public GameObject Player;
    private Strings preferenceString;
    /// <summary>
    /// Stays 0 until Start has filled the references below, so a trigger that fires earlier never
    /// reaches a null reference.
    /// </summary>
    private int start;
    private BonusManager bonusmanager;
    private ScoreScript scorescript;
    private Gamesounds gamesound;


    // Start is called before the first frame update
    void Start()
    {
        scorescript = GameObject.FindGameObjectWithTag("ScoreBoard").GetComponent<ScoreScript>();
        gamesound = GameObject.FindGameObjectWithTag("GameSound").GetComponent<Gamesounds>();
        bonusmanager = GameObject.FindGameObjectWithTag("BonusManager").GetComponent<BonusManager>();
        preferenceString = new Strings();
        start = 1;

    }

    void OnTriggerEnter(Collider other)
    {

        if (start == 1)
        {
            // coin collection

            if (other.gameObject.tag == "coin" && !bonusmanager.ismagnet)
            {
                StartCoroutine(bonusmanager.BlinkFlare());
                other.gameObject.SetActive(false);
                gamesound.CoinCollectSoundPlay();
                // The saved total grows only while it is below 99999999, so a red coin at 99999998
                // can push it to 100000000.
                if (PlayerPrefs.GetInt(preferenceString.coin, 0) < 99999999)
                    PlayerPrefs.SetInt(preferenceString.coin, PlayerPrefs.GetInt(preferenceString.coin, 0) + 1);
                if (scorescript.coinscollected < 999999)
                    scorescript.coinscollected += 1;
            }

            //red color coin
            if (other.gameObject.tag == "coin2" && !bonusmanager.ismagnet)
            {
                StartCoroutine(bonusmanager.BlinkFlare());
                if (PlayerPrefs.GetInt(preferenceString.coin, 0) < 99999999)
                    PlayerPrefs.SetInt(preferenceString.coin, PlayerPrefs.GetInt(preferenceString.coin, 0) + 2);
                other.gameObject.SetActive(false);
                gamesound.CoinCollectSoundPlay();
                if (scorescript.coinscollected < 999999)
                    scorescript.coinscollected += 2;
            }

            //obstacle hit
            if (other.gameObject.tag == "obstacle" || other.gameObject.tag == "Rikshaw")
            {
                // With a shield active the contact is ignored entirely and the player keeps
                // running.
                if (!bonusmanager.isshield)
                {
                    gamesound.playerhitsoundPlay();
                    Player.GetComponent<PlayerMovement>().isAlive = false;
                    // Pushes the player 2 units back on z before the Death trigger, so the body
                    // does not end up inside the obstacle.
                    Player.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z - 2);
                    Player.GetComponent<Animator>().SetTrigger("Death");
                }
            }

            if (other.gameObject.tag == "shield")
            {
                // Each pickup is deactivated before its bonus starts, so the same trigger cannot
                // be collected twice.
                other.gameObject.SetActive(false);
                bonusmanager.shieldcollected();
            }

            if (other.gameObject.tag == "jetpack")
            {
                other.gameObject.SetActive(false);
                bonusmanager.JetpackCollected();
            }

            if (other.gameObject.tag == "magnet")
            {
                other.gameObject.SetActive(false);
                bonusmanager.MagnetCollected();
            }
        }

    }
}
