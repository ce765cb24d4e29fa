/*
 * Handles Unity Purchasing results: a completed product is matched by its id, and the matching
 * coin or first-aid count is added to the totals stored in PlayerPrefs. A failed purchase only
 * logs the product and the failure reason.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour
{
    private Strings preferencestring;
    void Start()
    {
        preferencestring = new Strings();
    }
    public void successfullpurchase(Product product)
    {
        // A null product grants nothing.
        if (product != null)
        {
            switch (product.definition.id)
            {

                case "7500.golds":
                    // Each gold pack adds its amount to the stored coins; a missing coin value
                    // counts as 0.
                    PlayerPrefs.SetInt(preferencestring.coin, PlayerPrefs.GetInt(preferencestring.coin, 0) + 7500);
                    Debug.Log("You Got Money!");
                    break;
                case "20000.golds":
                    PlayerPrefs.SetInt(preferencestring.coin, PlayerPrefs.GetInt(preferencestring.coin, 0) + 20000);
                    Debug.Log("You Got Money!");
                    break;
                case "45000.golds":
                    PlayerPrefs.SetInt(preferencestring.coin, PlayerPrefs.GetInt(preferencestring.coin, 0) + 45000);
                    Debug.Log("You Got Money!");
                    break;
                case "100000.golds":
                    PlayerPrefs.SetInt(preferencestring.coin, PlayerPrefs.GetInt(preferencestring.coin, 0) + 100000);
                    Debug.Log("You Got Money!");
                    break;
                case "155000.golds":
                    PlayerPrefs.SetInt(preferencestring.coin, PlayerPrefs.GetInt(preferencestring.coin, 0) + 155000);
                    Debug.Log("You Got Money!");
                    break;
                case "25.firstaids":
                    // A missing first-aid value counts as 5, so a first purchase stores 30.
                    PlayerPrefs.SetInt(preferencestring.FirstAid, PlayerPrefs.GetInt(preferencestring.FirstAid, 5) + 25);
                    Debug.Log("You Got Money!");
                    break;
                default:
                    // An unknown id grants nothing and is only logged.
                    Debug.Log(string.Format("Unrecognized productId {0}", product.definition.id));
                    break;
            }
        }

    }

    public void unsuccessfullpurchase(Product p, PurchaseFailureReason reason)
    {
        Debug.Log(p + "failed Becuse " + reason);
    }

}
