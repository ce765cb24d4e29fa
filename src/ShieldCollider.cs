/*
 * A shield pickup: any collider entering its trigger calls shieldcollected on the
 * BonusManager-tagged object and then hides the pickup; Start also caps the frame rate at 60.
 */
using UnityEngine;

public class ShieldCollider : MonoBehaviour
{
    GameObject player;
    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        player = GameObject.FindGameObjectWithTag("Player");
    }


    void OnTriggerEnter(Collider other)
    {
        player = GameObject.FindGameObjectWithTag("Player");
        GameObject.FindGameObjectWithTag("BonusManager").GetComponent<BonusManager>().shieldcollected();
        gameObject.SetActive(false);
    }

}
