using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// What the engine would load from the scene files: the objects, the scripts of src/ on them and
/// their fields. Art and sound are blank: a clip or a sprite is an empty object with a name.
/// </summary>
public static class Scenes
{
    /// <summary>Items of a pack: kind, lane (-1 left, 0 middle, 1 right) and z within its section.</summary>
    static readonly (string kind, int lane, float z)[] StartPack =
    {
        ("coin", 0, 3), ("coin", 0, 4.5f), ("coin", 0, 6), ("coin2", 0, 8), ("jetpack", 0, 14),
        ("coin", 0, 20), ("coin", 0, 22), ("coin", 0, 24), ("coin", 0, 26), ("obstacle", 0, 32),
        ("shieldcollider", 0, 70), ("obstacle", 0, 78),
        ("shield", 1, 12), ("obstacle", 1, 20), ("obstacle", 1, 70), ("rickshaw", 1, 90),
        ("magnet", -1, 12), ("coin", -1, 18), ("coin", -1, 20), ("coin", -1, 22), ("coin", -1, 24),
        ("Magnet", -1, 30), ("obstacle", -1, 40), ("truck", -1, 85),
    };

    static readonly (string kind, int lane, float z)[] SceneryPack =
    {
        ("coin", 0, 10), ("coin", 0, 12), ("coin", 0, 14), ("obstacle", 0, 40), ("coin2", 1, 20),
        ("obstacle", 1, 60), ("coin", -1, 30), ("coin", -1, 32), ("rickshaw", -1, 85),
    };

    static readonly (string kind, int lane, float z)[] BonusPack =
    {
        ("coin", 0, 10), ("coin", 0, 14), ("coin", 0, 18), ("coin2", 0, 22), ("coin", -1, 30),
        ("coin", -1, 34), ("coin", 1, 40), ("coin", 1, 44), ("magnet", 0, 50), ("shield", 1, 60),
    };

    /// <summary>The game scene, the selector first so that it starts first.</summary>
    public static void Game()
    {
        PlayerSelectorController selector = Make("PlayerSelector").AddComponent<PlayerSelectorController>();
        GameObject jan = Character("Jan"), avni = Character("Avni");
        selector.janGameObject = jan;
        selector.AvniGameObject = avni;
        Camera(jan, avni);

        GameObject canvas = Make("Canvas");
        GameObject hud = Make("HUD", canvas);
        ScoreScript score = Make("ScoreBoard", null, "ScoreBoard").AddComponent<ScoreScript>();
        score.Scoretxt = Label("ScoreText", hud);
        score.Cointxt = Label("CoinText", hud);
        score.janGameObject = jan;
        score.AvniGameObject = avni;
        score.currentTimeLimit = 10;
        GameSound();
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundManagerScript>().backgroundmusic = Clip("music");

        uiManager ui = UiManager(canvas);
        ui.revivepanel = Hidden("RevivePanel", canvas);
        ui.transparentBackground = Hidden("TransparentBackground", canvas);
        GameObject powerbar = Make("PowerBar", canvas);

        BonusManager bonus = Make("BonusManager", null, "BonusManager").AddComponent<BonusManager>();
        bonus.powerbar = powerbar;
        bonus.Bar = powerbar.AddComponent<Image>();
        bonus.uimanager = ui;
        bonus.JanGameobject = jan;
        bonus.AvniGameobject = avni;
        bonus.JanMagnetHand = Part(jan, "MagnetHand");
        bonus.AvniMagnetHand = Part(avni, "MagnetHand");
        bonus.JanFlare = Part(jan, "Flare");
        bonus.AvniFlare = Part(avni, "Flare");
        bonus.Janshield = Part(jan, "Shield");
        bonus.AvniShield = Part(avni, "Shield");
        bonus.JanRocket = Part(jan, "Rocket");
        bonus.AvniRocket = Part(avni, "Rocket");

        Shop(canvas);
        Purchases();

        TileManager2 tiles = Make("Tiles", null, "Tilemanager").AddComponent<TileManager2>();
        tiles.janGameObject = jan;
        tiles.AvniGameObject = avni;
        Track(tiles, true);
    }

    /// <summary>Only what PlayerMotor and TileManager use.</summary>
    public static void Motor()
    {
        GameObject player = Make("Player", null, "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        PlayerMotor motor = player.AddComponent<PlayerMotor>();
        motor.rootNode = Make("Player model", player).transform;
        motor.PlaneFlare = Hidden("Flare", player);
        Camera(player, player);

        GameObject canvas = Make("Canvas");
        GameObject hud = Make("HUD", canvas);
        motor.Scoretxt = Label("ScoreText", hud);
        motor.Cointxt = Label("CoinText", hud);
        GameSound();
        UiManager(canvas);

        Track(Make("Tiles", null, "Tilemanager").AddComponent<TileManager>(), false);
    }

    static GameObject Character(string name)
    {
        GameObject character = Make(name, null, "Player");
        character.AddComponent<CharacterController>();
        character.AddComponent<Animator>().SetTrigger("Run");
        character.AddComponent<AudioSource>();
        PlayerMovement movement = character.AddComponent<PlayerMovement>();
        movement.Dummy = Make(name + " model", character);
        movement.Jumpsound = Clip("jump");
        movement.WalkSound = Clip("walk");
        movement.slideSound = Clip("slide");
        movement.swipeSound = Clip("swipe");
        movement.rocketSound = Clip("rocket");
        character.AddComponent<PlayerCollider>().Player = character;
        character.AddComponent<coin_magnet>();
        Make("MagnetHand", character, "Untagged", 0, 1, 1);
        Hidden("Flare", character);
        ShieldScaling bubble = Hidden("Shield", character).AddComponent<ShieldScaling>();
        bubble.growFactor = 1;
        bubble.maxSize = 1.2f;
        bubble.waitTime = 0.2f;
        Make("Rocket", character);
        return character;
    }

    /// <summary>Behind and above the player.</summary>
    static void Camera(GameObject jan, GameObject avni)
    {
        CameraMotor camera = Make("Camera", null, "MainCamera", 0, 3, -5).AddComponent<CameraMotor>();
        camera.janGameObject = jan.transform;
        camera.AvniGameObject = avni.transform;
    }

    static void GameSound()
    {
        GameObject gameSound = Make("GameSound", null, "GameSound");
        gameSound.AddComponent<AudioSource>();
        Gamesounds sounds = gameSound.AddComponent<Gamesounds>();
        sounds.LevelUpSound = Clip("level up");
        sounds.CoinCollectSound = Clip("coin");
        sounds.playerhitsound = Clip("hit");
    }

    static uiManager UiManager(GameObject canvas)
    {
        uiManager ui = Make("uiManager", canvas, "uiManager").AddComponent<uiManager>();
        ui.GameoverPanelCoinText = Label("GameoverCoinText", ui.gameObject);
        ui.GameoverPanelHighScoreText = Label("GameoverHighScoreText", ui.gameObject);
        ui.GameoverPanelScoreText = Label("GameoverScoreText", ui.gameObject);
        return ui;
    }

    static void Shop(GameObject canvas)
    {
        ShopManager shop = Make("Shop").AddComponent<ShopManager>();
        GameObject panel = Hidden("ShopPanel", canvas);
        shop.CanvasShop = panel;
        shop.CharacterName = Label("CharacterName", panel);
        shop.SelectButton = Make("SelectButton", panel);
        shop.SelectButtonText = shop.SelectButton.AddComponent<Text>();
        shop.ScrollViewGadget = Make("ScrollViewGadget", panel);
        shop.CharacterselectionPanel = Make("CharacterSelectionPanel", panel);
        shop.selectorUi = Make("SelectorUi", panel);
        shop.YellowCharacterButton = Button("CharacterButton", panel);
        shop.YellowGadgetButton = Button("GadgetButton", panel);
        shop.YellowAchievementButton = Button("AchievementButton", panel);
        shop.YellowCharacterSprite = Art("yellow character");
        shop.YellowGadgetSprite = Art("yellow gadget");
        shop.YellowAchievementSprite = Art("yellow achievement");
        shop.BlueCharacterSprite = Art("blue character");
        shop.BlueGadgetSprite = Art("blue gadget");
        shop.BlueAchievementSprite = Art("blue achievement");
        shop.charactersparent = Make("CharactersParent", panel);
        shop.characters = new[] { "Jan card", "Avni card" }.Select(n => Make(n, shop.charactersparent).AddComponent<Characters>()).ToArray();
        shop.currentSelectedCharacter = Make("CurrentSelectedCharacter");
        shop.CharacterSelectorRoot = Make("CharacterSelectorRoot");
        shop.Buycoinspanel = Hidden("BuyCoinsPanel", canvas);
        shop.facebookhandler = shop.gameObject.AddComponent<FacebookHandler>();
        shop.facebookhandler.facebookpanel = Hidden("FacebookPanel", canvas);
    }

    /// <summary>One store button a product id, named by that id.</summary>
    static void Purchases()
    {
        PurchaseManager purchases = Make("Purchases").AddComponent<PurchaseManager>();
        foreach (string id in new[] { "7500.golds", "20000.golds", "45000.golds", "100000.golds", "155000.golds", "25.firstaids" })
        {
            IAPButton button = Make(id, purchases.gameObject).AddComponent<IAPButton>();
            button.productId = id;
            button.onPurchaseComplete = purchases.successfullpurchase;
            button.onPurchaseFailed = purchases.unsuccessfullpurchase;
        }
    }

    /// <summary>Sections and packs of TileManager or TileManager2, made inactive as prefabs.</summary>
    static void Track(dynamic tiles, bool gameScene)
    {
        tiles.totalEnviromentsTypes = 3;
        tiles.BegineerTile = Hidden("Start section", null);
        tiles.HousesTiles = new[] { Hidden("Houses section", null) };
        tiles.DesertTles = new[] { Hidden("Desert section", null) };
        tiles.JungleTles = new[] { Hidden("Jungle section", null) };
        tiles.StreetCoinsstart = Pack("Start pack", StartPack, gameScene);
        tiles.StreetCoins = new[] { Pack("Houses pack", SceneryPack, gameScene) };
        tiles.DesertCoins = new[] { Pack("Desert pack", SceneryPack, gameScene) };
        tiles.JungleCoins = new[] { Pack("Jungle pack", SceneryPack, gameScene) };
        tiles.StreetBonusCoins = new[] { Pack("Houses bonus pack", BonusPack, gameScene) };
        tiles.DesertBonusCoins = new[] { Pack("Desert bonus pack", BonusPack, gameScene) };
        tiles.JungleBonusCoins = new[] { Pack("Jungle bonus pack", BonusPack, gameScene) };
    }

    /// <summary>Outside the game scene a pack holds only its coins and obstacles, without the scripts that need that scene.</summary>
    static GameObject Pack(string name, (string kind, int lane, float z)[] items, bool gameScene)
    {
        GameObject pack = Hidden(name, null, "obstaclepack");
        foreach ((string kind, int lane, float z) in items)
        {
            bool coin = kind == "coin" || kind == "coin2";
            if (!gameScene && !coin && kind != "obstacle")
                continue;
            bool vehicle = kind == "rickshaw" || kind == "truck";
            string tag = vehicle ? "Rikshaw" : kind == "shieldcollider" ? "Untagged" : kind;
            GameObject item = Make(kind, pack, tag, lane * 2.5f, 0.5f, z);
            item.AddComponent<BoxCollider>();
            if (coin && gameScene)
                item.AddComponent<CoinCollider>();
            if (coin)
                item.AddComponent<Rotatecoin>();
            if (kind == "shieldcollider")
                item.AddComponent<ShieldCollider>();
            if (vehicle)
            {
                item.AddComponent<Rigidbody>();
                item.AddComponent<MeshRenderer>();
                item.AddComponent<AudioSource>();
                RickshawMovement movement = kind == "truck" ? item.AddComponent<TruckMovement>() : item.AddComponent<RickshawMovement>();
                movement.Horn = Clip("horn");
                movement.RickshawPlay = Clip("engine");
            }
            if (kind == "rickshaw")
            {
                RickshawSound sound = item.AddComponent<RickshawSound>();
                sound.Horn = Clip("horn");
                sound.RickshawPlay = Clip("engine");
            }
        }
        return pack;
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent == null ? null : parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Hidden(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, tag);
        go.SetActive(false);
        return go;
    }

    static GameObject Part(GameObject character, string name)
    {
        return character.transform.Cast<Transform>().First(t => t.gameObject.name == name).gameObject;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Button(string name, GameObject parent)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Image>();
        return button;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }
}
