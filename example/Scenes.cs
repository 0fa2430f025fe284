// The game's scenes as the engine's editor would hold them: every object that the scripts' fields
// and GameObject.Find name, wired as a scene would be. Art is blank sprites with a size.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Add()
    {
        // The order of these calls fixes the build indices: Splash is 0, MainMenu 1 and GamePlay
        // 2, and Program.Start waits for index 1.
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GamePlay", GamePlay);
    }

    static void Splash()
    {
        // Each clip gets its own AudioSource on a single object, so the sources' order on that
        // object follows the array below.
        GameObject audio = new GameObject("AudioManager");
        // The order PlayEffects uses: bow stretch, arrow hit (the click), background loop, clapping, hit.
        foreach (string clip in new[] { "BowStretch", "ArrowHit", "Remember_Cello_Loop", "Clapping", "Hit" })
        {
            audio.AddComponent<AudioSource>().clip = new AudioClip(clip);
        }
        // AudioManager is added after the sources, so when its messages first run, the five
        // sources are already on the object.
        audio.AddComponent<AudioManager>();
        // MainController's Start loads MainMenu by name at once, so Splash is only passed through
        // on the way to the menu.
        new GameObject("MainController", typeof(MainController));
        // One object carries three scripts that each call DontDestroyOnLoad in Awake, so the whole
        // object outlives every later scene load.
        new GameObject("Services", typeof(FacebookHandlerScript), typeof(GameServiceManager), typeof(AdManager));
    }

    static void MainMenu()
    {
        MainCamera();
        // A panel with a null parent is a root object; every menu panel below hangs under it.
        Transform canvas = Panel("Canvas", null, true);
        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        SoundOnMainMenu sound = new GameObject("SoundOnMainMenu").AddComponent<SoundOnMainMenu>();
        sound._OnSprite = Blank("SoundOn", 1, 1);
        sound._OfSprite = Blank("SoundOff", 1, 1);

        // Only the main panel and the daily bonus panel start active; the others wait for a button
        // to switch them on.
        Transform main = Panel("MainMenuPanel", canvas, true);
        Transform mode = Panel("ModeSelectPanel", canvas, false);
        Transform help = Panel("InstructionPanel", canvas, false);
        Transform pause = Panel("PausePanel", canvas, false);
        Transform purchase = Panel("PurchasePanel", canvas, false);
        Transform bonus = Panel("DailyBonusPanel", canvas, true);
        menu.mainMenuPanel = main.gameObject;
        menu.modeSelectPanel = mode.gameObject;
        menu.instructionPanel = help.gameObject;
        menu.pausePanel = pause.gameObject;
        menu.purchasePanel = purchase.gameObject;
        menu.dailyBonusPanel = bonus.gameObject;

        // A scene's onClick list can run several entries in order; this lambda does the same,
        // calling the menu's handler first and then swapping the panels itself.
        ButtonOn("Play", main, () =>
        {
            menu.OnPlayButtonClicked();
            mode.gameObject.SetActive(true);
            main.gameObject.SetActive(false);
        });
        ButtonOn("Help", main, menu.OnHelpButtonClick);
        ButtonOn("Store", main, () =>
        {
            purchase.gameObject.SetActive(true);
            main.gameObject.SetActive(false);
        });
        // This listener only shows the pause panel and never hides the main one.
        ButtonOn("Pause", main, () => pause.gameObject.SetActive(true));
        ButtonOn("Leaderboard", main, menu.ShowLeaderBoardUI);
        // The menu gets the button objects rather than the Buttons, so it can switch either
        // button's whole object on or off.
        menu.loginButton = ButtonOn("Login", main, menu.OnFacebookLogin).gameObject;
        menu.logoutButton = ButtonOn("Logout", main, menu.OnFBLogout).gameObject;
        // The main panel's sound button and the mode panel's sound button both call the same
        // PlayAndPauseSound.
        sound.volumeKey = ButtonOn("Sound", main, sound.PlayAndPauseSound);
        ButtonOn("Quit", main, menu.ApplicationQuit);

        ButtonOn("Easy", mode, menu.OnEasyButtonClick);
        ButtonOn("Medium", mode, menu.OnMediumButtonClick);
        ButtonOn("Hard", mode, menu.OnHardButtonClick);
        sound._VolumeOnModeSelection = ButtonOn("ModeSound", mode, sound.PlayAndPauseSound);
        ButtonOn("Back", mode, menu.BackButton);

        Label("Instructions", help, "Drag the bow back and let go to shoot the board.");
        ButtonOn("HelpBack", help, menu.OnBackInstructionButtonClick);
        ButtonOn("Resume", pause, menu.OnGamePlayButton);
        ButtonOn("PurchaseBack", purchase, menu.PurchaseBackButton);
        Label("DailyBonus", bonus, "Daily bonus!");
        ButtonOn("Collect", bonus, () =>
        {
            menu.OnBonusButtonClick();
            bonus.gameObject.SetActive(false);
        });

        // Two of each are made: birds at speeds 150 and 300, clouds at speeds 200 and 400, with
        // clouds placed at (500, 560) and (1000, 620).
        for (int i = 1; i <= 2; i++)
        {
            Transform bird = Panel("Bird" + i, canvas, true);
            bird.gameObject.AddComponent<Image>().sprite = Blank("Bird", 1, 1);
            // The speed fields are private in these scripts, so they are written by reflection
            // through Set.
            Set(bird.gameObject.AddComponent<BirdsMove>(), "speed", 150f * i);
            Transform cloud = Panel("Cloud" + i, canvas, true);
            cloud.position = new Vector3(500 * i, 500 + 60 * i, 0);
            cloud.gameObject.AddComponent<Image>().sprite = Blank("Cloud", 1, 1);
            Set(cloud.gameObject.AddComponent<MoveCloudMainMenu>(), "speed", 200f * i);
        }
    }

    static void GamePlay()
    {
        MainCamera();
        BackgroundManager background = new GameObject("Background", typeof(SpriteRenderer)).AddComponent<BackgroundManager>();
        background.spriteRenderer = background.GetComponent<SpriteRenderer>();
        // There is one background sprite per name in GameEnum.Theme, in enum order, each 17.8 by
        // 10 units.
        background.backgrounds = Enum.GetNames(typeof(GameEnum.Theme)).Select(theme => Blank(theme, 17.8f, 10)).ToArray();

        GameObject board = new GameObject("Board", typeof(SpriteRenderer));
        board.transform.position = new Vector3(3, 0, 0);
        board.GetComponent<SpriteRenderer>().sprite = Blank("Board", 0.2f, 2.1f);
        // The names are mirrored about the yellow centre, so a band's name alone gives its
        // distance from the middle.
        string[] bands = { "Black", "Blue", "Red", "Yellow", "Red", "Blue", "Black" };
        for (int i = 0; i < bands.Length; i++)
        {
            GameObject band = new GameObject(bands[i], typeof(BoxCollider));
            band.transform.parent = board.transform;
            // Bands sit 0.3 apart: i = 0 is at y 0.9, i = 3 (Yellow) at 0 and i = 6 at -0.9. Seven
            // bands, each 0.3 tall, span -1.05 to 1.05, which is the board sprite's height of 2.1.
            band.transform.localPosition = new Vector3(0, (3 - i) * 0.3f, 0);
            band.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.3f, 1);
        }
        GameObject brokenArrow = new GameObject("broken arrow");
        SpriteRenderer brokenSprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
        brokenSprite.transform.parent = brokenArrow.transform;
        brokenSprite.sprite = Blank("BrokenArrow", 0.5f, 0.1f);
        // Alpha 0 keeps the broken arrow's sprite out of Program.Show until a script changes its
        // colour.
        brokenSprite.color = new Color(1, 1, 1, 0);

        GameObject bow = new GameObject("Bow", typeof(AudioSource), typeof(LineRenderer));
        bow.transform.position = new Vector3(-6, -1, 0);
        bow.transform.rotation = Quaternion.Euler(0, -90, 0);
        bow.GetComponent<AudioSource>().clip = new AudioClip("BowStretch");
        // The 18 positions equal the 9 + 9 points in the two arrays set below.
        bow.GetComponent<LineRenderer>().positionCount = 18;
        GameObject grip = Child("Trigger", bow.transform, new Vector3(0, 0, 0.5f), typeof(SpriteRenderer), typeof(BoxCollider));
        // This +90 turn undoes the bow's -90 turn, so the arrow sprite on the grip lies flat
        // toward the camera.
        grip.transform.localRotation = Quaternion.Euler(0, 90, 0);
        grip.GetComponent<SpriteRenderer>().sprite = Blank("Arrow", 1, 0.1f);
        // The grip's box is what a mouse press has to land in, and that delivers OnMouseDown to
        // the Trigger on this object.
        grip.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
        GameObject nock = Child("Nock", grip.transform, Vector3.zero);
        GameObject top = Child("BowTop", bow.transform, new Vector3(0, 1, 0));
        GameObject bottom = Child("BowBottom", bow.transform, new Vector3(0, -1, 0));
        StringManager bowString = bow.AddComponent<StringManager>();
        // The top end is repeated 8 times and then joined to the nock, and the nock is joined to
        // the bottom repeated 8 times, so the string only bends at the nock.
        bowString.pointGameObjects1 = Enumerable.Repeat(top, 8).Append(nock).ToArray();
        bowString.pointGameObjects2 = new[] { nock }.Concat(Enumerable.Repeat(bottom, 8)).ToArray();

        // Engine.Prefab takes the arrow out of the scene, so it is only used as a template for
        // copies.
        GameObject arrow = Engine.Prefab(new GameObject("Arrow", typeof(SpriteRenderer), typeof(Rigidbody), typeof(ArrowScript)));
        arrow.GetComponent<SpriteRenderer>().sprite = Blank("Arrow", 1, 0.1f);
        Trigger trigger = grip.AddComponent<Trigger>();
        Set(trigger, "arrowImage", grip.GetComponent<SpriteRenderer>());
        Set(trigger, "aimPointer", Child("AimPointer", bow.transform, new Vector3(0, 0, -3)));
        // The field names passed to Set must match the script's private fields exactly, spelling
        // included, or Set fails.
        Set(trigger, "refrencePosition", bow.transform);
        Set(trigger, "bowScretch", bow.GetComponent<AudioSource>());
        trigger.arrowPrefab = arrow;
        trigger.s = bowString;

        GameObject clapping = new GameObject("ClappingSound", typeof(AudioSource));
        clapping.GetComponent<AudioSource>().clip = new AudioClip("Clapping");
        // The score bubble is likewise only a template, kept in the game controller's bubblePrefab
        // field.
        GameObject bubble = Engine.Prefab(new GameObject("ScoreBubble", typeof(TextMesh), typeof(ScoreBubble)));

        GameObject spawnPoint = new GameObject("SpawnPoint", typeof(SpawnPointController));
        for (int i = 1; i <= 3; i++)
        {
            new GameObject("Agent" + i, typeof(SpriteRenderer), typeof(AgentController)).GetComponent<SpriteRenderer>().sprite = Blank("Agent", 0.5f, 0.5f);
        }

        // The game controller shares its object with the level, bonus and board placement
        // managers.
        GameController game = new GameObject("GameController", typeof(LevelManager), typeof(BonusManager), typeof(BoardPlacementManager)).AddComponent<GameController>();
        SoundOnPauseHandler sound = new GameObject("SoundOnPauseHandler").AddComponent<SoundOnPauseHandler>();
        sound._Bow = bow;
        sound._ClappingSound = clapping;
        sound._OnSprite = Blank("SoundOn", 1, 1);
        sound._OfSprite = Blank("SoundOff", 1, 1);
        game.arrow = bow;
        game.board = board;
        game.brokenArrow = brokenArrow;
        game.clappingSound = clapping.GetComponent<AudioSource>();
        game.bubblePrefab = bubble;

        Transform canvas = Panel("Canvas", null, true);
        Transform ui = Panel("GameUIPanel", canvas, true);
        Transform pause = Panel("PausePanel", canvas, false);
        Transform clear = Panel("StageClearPanel", canvas, false);
        Transform over = Panel("GameOverPanel", canvas, false);
        Transform video = Panel("WatchVideoPanel", canvas, false);
        Transform shop = Panel("ShopPanel", canvas, false);
        game.gameUIPanel = ui.gameObject;
        game.stageClearPanel = clear.gameObject;
        game.gameOverPanel = over.gameObject;
        game.watchVideoPanel = video.gameObject;
        game.effectHighScore = Panel("HighScoreEffect", canvas, false).gameObject;
        Label("NewHighScore", game.effectHighScore.transform, "New high score!");

        game.titleText = Label("Title", ui, "");
        game.stageText = Label("Stage", ui, "");
        game.targetScoreText = Label("Target", ui, "");
        game.scoreText = Label("Score", ui, "Score: 0");
        game.arrowText = Label("Arrows", ui, "");
        game.timerText = Label("Timer", ui, "");
        game.taptoStart = Label("TapToStart", ui, "");
        // The pause button both calls the handler and shows the pause panel itself; Resume below
        // undoes both steps.
        sound.PauseButton = ButtonOn("Pause", ui, () =>
        {
            sound.OnPauseButtonClicked();
            pause.gameObject.SetActive(true);
        });
        sound.SoundButton = ButtonOn("Sound", ui, sound.PlayAndPauseSound);
        ButtonOn("BowSound", ui, sound.BowSound);
        ButtonOn("Shop", ui, () => shop.gameObject.SetActive(true));

        ButtonOn("Resume", pause, () =>
        {
            sound.OnResumeButtonClicked();
            pause.gameObject.SetActive(false);
        });
        ButtonOn("BackPause", pause, sound.BackFromPause);

        game.bonusStageClearText = Label("Bonus", clear, "");
        game.scoreStageClearText = Label("ClearScore", clear, "");
        game.totalScoreStageClearText = Label("TotalScore", clear, "");
        game.highScoreStageClearText = Label("ClearHighScore", clear, "");
        ButtonOn("Next", clear, game.NextLevel);
        ButtonOn("Menu", clear, game.MainMenuButtonClick);
        ButtonOn("Share", clear, game.OnFacebookScoreShare);

        game.scoreGameOverText = Label("OverScore", over, "");
        game.highScoreGameOverText = Label("OverHighScore", over, "");
        ButtonOn("Restart", over, game.RestartGame);
        ButtonOn("Menu", over, game.MainMenuButtonClick);
        ButtonOn("Back", over, sound.BackFromGameOver);
        ButtonOn("Share", over, game.OnFacebookScoreShare);

        game.messageText = Label("Message", video, "");
        ButtonOn("Watch", video, game.WatchVideo);
        ButtonOn("Cancel", video, game.CancelVideoPanel);

        ShopManager shopManager = shop.gameObject.AddComponent<ShopManager>();
        shopManager.points = Label("Points", shop, "");
        // Each name is also a method on ShopManager. SendMessage calls the method with the same
        // name as the button, and because foreach gives every pass its own item, each lambda sends
        // its own name.
        foreach (string item in new[] { "FiveArrowPack", "TenArrowPack", "FifteenArrowPack", "TwentyArrowPack", "TwentyFiveArrowPack", "GhostArrowPack", "Multiplier_2x", "Multiplier_3x", "BoardFreezer" })
        {
            ButtonOn(item, shop, () => shopManager.gameObject.SendMessage(item));
        }
        ButtonOn("CloseShop", shop, () => shop.gameObject.SetActive(false));
        // The popup is active inside an inactive shop panel, so it stays hidden until the shop
        // opens, and it sits 430 units lower.
        Transform popup = Panel("BuyPopup", shop, true);
        popup.localPosition = new Vector3(0, -430, 0);
        ShopBuyItemPopup buyPopup = popup.gameObject.AddComponent<ShopBuyItemPopup>();
        Set(buyPopup, "titleText", Label("ItemTitle", popup, ""));
        Set(buyPopup, "itemDescriptionText", Label("ItemDescription", popup, ""));
        Set(buyPopup, "insufficentText", Label("Insufficient", popup, ""));
        // The buy button is wired to BuyItem and then stored in the popup's private buyButton
        // field.
        Set(buyPopup, "buyButton", ButtonOn("Buy", popup, buyPopup.BuyItem));
        ButtonOn("CancelBuy", popup, buyPopup.CancelShopBuyItemPopup);
    }

    static void MainCamera()
    {
        // The camera stands 10 units back on z, looking toward the sprites at z 0.
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
    }

    static Sprite Blank(string name, float width, float height)
    {
        // The sprites carry only a name and a size; there are no pixels.
        return new Sprite(name, width, height);
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        // Passing no component types gives a bare object with only its Transform.
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent;
        child.transform.localPosition = localPosition;
        return child;
    }

    static Transform Panel(string name, Transform parent, bool active)
    {
        GameObject panel = new GameObject(name, typeof(RectTransform));
        // The parent is set before SetActive, so a panel under an inactive parent stays hidden
        // even when active is true.
        panel.transform.parent = parent;
        panel.SetActive(active);
        return panel.transform;
    }

    static Text Label(string name, Transform parent, string text)
    {
        // Every label is a panel of its own with a Text component, so its text can be shown or
        // hidden by object as well.
        Text label = Panel(name, parent, true).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button ButtonOn(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Panel(name, parent, true).gameObject;
        // The Image comes before the Button so that the button has a graphic; Program.Show reads
        // the sprite name from button.image and skips such images in its image line.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // The listener is added in code, so invoking onClick runs it directly, without any pointer
        // input.
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Sets a serialized field that the script keeps private.</summary>
    static void Set(object target, string field, object value)
    {
        // Only private or protected instance fields declared on the target's own type are found.
        // Any other name makes GetField return null, and the call then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
