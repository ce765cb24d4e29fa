/*
 * Switches the shop between its character, gadget and achievement tabs, the buy-coins panel and a
 * closed state by toggling GameObjects. The active tab button is shown with the yellow sprite and
 * the others with blue. Only the achievement tab shows the Facebook panel. IapButtonPressed
 * records how the coin panel was opened, so closing it either returns to the character tab or
 * simply closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    public Text CharacterName;
    public GameObject SelectButton;
    public Text SelectButtonText;

    public GameObject CanvasShop;
    public GameObject ScrollViewGadget;
    public GameObject CharacterselectionPanel;

    public GameObject currentSelectedCharacter;
    public GameObject selectorUi;

    public GameObject CharacterSelectorRoot;

    public Sprite YellowCharacterSprite;
    public Sprite YellowGadgetSprite;
    public Sprite YellowAchievementSprite;
    public Sprite BlueCharacterSprite;
    public Sprite BlueGadgetSprite;
    public Sprite BlueAchievementSprite;

    public GameObject YellowCharacterButton;
    public GameObject YellowGadgetButton;
    public GameObject YellowAchievementButton;

    public FacebookHandler facebookhandler;

    public Characters[] characters;
    public  GameObject charactersparent;
    Strings prefstring;
    int selectedPlayerindex;
    int activescrollPlayerindex;


    public GameObject Buycoinspanel;
    bool IapButtonPressed;


    void Start()
    {
        prefstring = new Strings();
        CharacterSelectorRoot.SetActive(false);
        currentSelectedCharacter.SetActive(false);
    }

    void Update()
    {

    }

    /// <summary>
    /// Opens the character tab: it shows the shop, the select button, the selector and the preview,
    /// and hides the gadget list and the Facebook panels.
    /// </summary>
    public void characterSelectionButtonClicked()
    {
        SelectButton.SetActive(true);
        YellowCharacterButton.GetComponent<Image>().overrideSprite = YellowCharacterSprite;
        YellowGadgetButton.GetComponent<Image>().overrideSprite = BlueGadgetSprite;
        YellowAchievementButton.GetComponent<Image>().overrideSprite = BlueAchievementSprite;
        facebookhandler.hidefacebookallpanels();
        CanvasShop.SetActive(true);
        ScrollViewGadget.SetActive(false);
        CharacterselectionPanel.SetActive(true);

        selectorUi.SetActive(true);
        CharacterSelectorRoot.SetActive(true);
        currentSelectedCharacter.SetActive(true);
    }
    /// <summary>
    /// Opens the gadget tab and hides every character selection object.
    /// </summary>
    public void GadgetSelectionPanelButtonClicked()
    {
        SelectButton.SetActive(false);
        selectorUi.SetActive(false);
        YellowCharacterButton.GetComponent<Image>().overrideSprite = BlueCharacterSprite;
        YellowGadgetButton.GetComponent<Image>().overrideSprite = YellowGadgetSprite;
        YellowAchievementButton.GetComponent<Image>().overrideSprite = BlueAchievementSprite;
        facebookhandler.hidefacebookallpanels();
        CanvasShop.SetActive(true);
        ScrollViewGadget.SetActive(true);
        CharacterselectionPanel.SetActive(false);
        charactersparent.SetActive(false);
        CharacterSelectorRoot.SetActive(false);
        currentSelectedCharacter.SetActive(false);
    }

    /// <summary>
    /// Opens the achievement tab, with the Facebook panel shown instead of being hidden.
    /// </summary>
    public void AchievementButtonClicked()
    {
        SelectButton.SetActive(false);
        selectorUi.SetActive(false);
        YellowCharacterButton.GetComponent<Image>().overrideSprite = BlueCharacterSprite;
        YellowGadgetButton.GetComponent<Image>().overrideSprite = BlueGadgetSprite;
        YellowAchievementButton.GetComponent<Image>().overrideSprite = YellowAchievementSprite;
        facebookhandler.showfacebookpanel();
        CanvasShop.SetActive(true);
        ScrollViewGadget.SetActive(false);
        CharacterselectionPanel.SetActive(false);
        charactersparent.SetActive(false);
        currentSelectedCharacter.SetActive(false);
    }

    public void shopButtonClick()
    {
        CanvasShop.SetActive(true);

    }
    public void closeShopButtonclicked()
    {
        SelectButton.SetActive(false);
        selectorUi.SetActive(false);
        CanvasShop.SetActive(false);
        currentSelectedCharacter.SetActive(false);
        CharacterSelectorRoot.SetActive(false);
    }


    public void LeftButtonClick()
    {
        // Moves the index down by one, never below 0.
        if (activescrollPlayerindex > 0)
        {
            activescrollPlayerindex--;
        }
    }

    public void rightButtonclick()
    {
        // Moves the index up by one while it is below characters.Length.
        if (activescrollPlayerindex < characters.Length)
        {
            activescrollPlayerindex++;
        }
    }

    /// <summary>
    /// Hides the shop and opens the coin panel; closing it later returns to the character tab.
    /// </summary>
    public void BuycoinButtonclick()
    {
        CanvasShop.SetActive(false);
        Buycoinspanel.SetActive(true);
        CharacterselectionPanel.SetActive(false);
        charactersparent.SetActive(false);
        CharacterSelectorRoot.SetActive(false);
        currentSelectedCharacter.SetActive(false);
    }

    public void BuyiapButtonclick()
    {
        CanvasShop.SetActive(false);
        Buycoinspanel.SetActive(true);
        // Marks that the coin panel was opened from here, so closing it will not reopen the shop.
        IapButtonPressed = true;
        CharacterselectionPanel.SetActive(false);
        charactersparent.SetActive(false);
        CharacterSelectorRoot.SetActive(false);
        currentSelectedCharacter.SetActive(false);
    }

    /// <summary>
    /// Closes the coin panel, then either reopens the character tab or only clears the IAP flag for
    /// the next time.
    /// </summary>
    public void bundleclosebuttonclicked()
    {
        Buycoinspanel.SetActive(false);
        if (!IapButtonPressed)
        {
            CanvasShop.SetActive(true);
            characterSelectionButtonClicked();
        }
        else
        {
            IapButtonPressed = false;
        }
    }


}
