using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows the chosen character at a fixed offset with a clamped height.
/// </summary>
public class CameraMotor : MonoBehaviour {

	Transform lookAt;
	Vector3 StartOffset;
	Vector3 moveVector;


	float transition = 0.0f;
	float animationduration = 4.0f;
	Vector3 animationCameraOffset = new Vector3(0,5,1);
	public Transform janGameObject, AvniGameObject;
    Strings prefstring;

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 60;
        prefstring = new Strings();
        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 0)
        {
            lookAt = janGameObject;
        }

        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 1)
        {
            lookAt = AvniGameObject;
        }

		// The offset comes from where the camera is placed in the scene at start.
		StartOffset = transform.position - lookAt.position;
    }
	
	// Update is called once per frame
	void LateUpdate () {
        // The coroutine finishes in its first step, so this just moves the camera after all
        // movement this frame.
        StartCoroutine(moveCamera());
        

    }

	public float CamerabehindPlayer = -0.8f; // pushes the camera behind the player

	private IEnumerator moveCamera()
	{
		moveVector = lookAt.position + StartOffset;

		// Keeps the camera between heights 2 and 10 during jumps and jetpack flights.
		moveVector.y = Mathf.Clamp(moveVector.y, 2f, 10f); // limit max and min height of camera
		transform.position = moveVector;
  yield return null;

    }


}
