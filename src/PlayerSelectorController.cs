/*
 * Shows the character model saved in the Playerselected preference (0 or a missing value gives
 * janGameObject, 1 gives AvniGameObject); any other value leaves both as they are set in the
 * scene.
 */
using UnityEngine;

public class PlayerSelectorController : MonoBehaviour
{
    Strings prefstring;
    public GameObject janGameObject;
    public GameObject AvniGameObject;

    // Use this for initialization
    void Start()
    {
        prefstring = new Strings();
        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 0)
        {
            janGameObject.SetActive(true);
            AvniGameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt(prefstring.Playerselected, 0) == 1)
        {
            AvniGameObject.SetActive(true);
            janGameObject.SetActive(false);
        }
    }

}
