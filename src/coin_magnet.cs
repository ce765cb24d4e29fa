using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns on coinMag for 20 s after touching a magnet pickup, which is then destroyed.
/// </summary>
public class coin_magnet : MonoBehaviour
{
    public GameObject health;
    public bool coinMag;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Magnet"))
        {
            coinMag = true;
            Destroy(other.gameObject);
            // Started by name so the string must match the method name; an earlier pickup's timer
            // is stopped so that it cannot end this one's 20 s early.
            StopCoroutine("CoinMagnetCountdown");
            StartCoroutine("CoinMagnetCountdown", 20.0f);
        }

    }

    IEnumerator CoinMagnetCountdown(float waitTime)
    {
        coinMag = true;
        yield return new WaitForSeconds(waitTime);
        coinMag = false;

    }

    void FixedUpdate()
    {
    }
}
