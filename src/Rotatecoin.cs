/*
 * Spins the object about its own x axis at one degree per second, since Rotate takes degrees and
 * the step is deltaTime.
 */
using UnityEngine;

public class Rotatecoin : MonoBehaviour
{

    void Update()
    {
        transform.Rotate(Vector3.right * Time.deltaTime);
    }
}
