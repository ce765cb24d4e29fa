using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game-over texts and the revive panels that PlayerMotor and BonusManager fill and hide.
/// </summary>
public class uiManager : MonoBehaviour
{
    public Text GameoverPanelCoinText;
    public Text GameoverPanelHighScoreText;
    public Text GameoverPanelScoreText;
    public int k;
    public GameObject revivepanel;
    public GameObject transparentBackground;
}
