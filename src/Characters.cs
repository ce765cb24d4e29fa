using UnityEngine;

/// <summary>
/// A character of the shop's selector, one for each entry of ShopManager.characters.
/// </summary>
public class Characters : MonoBehaviour
{
}
