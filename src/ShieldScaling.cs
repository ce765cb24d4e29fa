/*
 * Pulses the object's scale forever: it grows uniformly at growFactor per second until the x scale
 * reaches maxSize, waits waitTime, shrinks until the x scale is at most 1, and waits again. With
 * maxSize 1 and a starting scale of 1, neither loop changes anything and only the waits repeat.
 */
using UnityEngine;
using System.Collections;

public class ShieldScaling : MonoBehaviour
{
    public float growFactor;
    public float maxSize = 1.0f;
    public float waitTime;

    void Start()
    {
        StartCoroutine(Scale());
    }

    IEnumerator Scale()
    {
        float timer = 0.0f;

        while (true)
        {
            //Grow
            while (maxSize > transform.localScale.x)
            {
                timer += Time.deltaTime;
                transform.localScale += new Vector3(1, 1, 1) * Time.deltaTime * growFactor;

                yield return null;



            }

            //Shrink
            yield return new WaitForSeconds(waitTime);

            timer = 0.0f;
            while (1.0f < transform.localScale.x)
            {
                timer += Time.deltaTime;
                transform.localScale -= new Vector3(1, 1, 1) * Time.deltaTime * growFactor;
                yield return null;
            }

            timer = 0.0f;
            yield return new WaitForSeconds(waitTime);

        }
    }
}
