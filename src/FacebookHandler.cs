using UnityEngine;

/// <summary>
/// Shows the Facebook panel on the shop's achievement tab and hides it on the others.
/// </summary>
public class FacebookHandler : MonoBehaviour
{
    public GameObject facebookpanel;

    public void showfacebookpanel()
    {
        facebookpanel.SetActive(true);
    }

    public void hidefacebookallpanels()
    {
        facebookpanel.SetActive(false);
    }
}
