/*
 * Register keeps the zone-image flag for the game scene and hands the three builders to Player
 * under their scene numbers. Each builder makes its objects with the same few helpers (Obj, Img,
 * Btn, Label) and then fills the scripts' inspector fields with them. Positions given to the
 * helpers are object centres, in pixels, and the hand's colliders and zone images are placed the
 * same way. Templates (the hands, the accessory button, the fly texts, the splash) are built
 * without a parent and passed to Player.Prefab.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalStats;
using Hands;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes 0 (menu), 1 (knife selection) and 2 (game) and the prefabs, built in code as their scene files
/// would hold them: objects, components, inspector values and persistent button listeners. Art is a
/// named blank sprite or clip. Screen points are world points, so the hand's geometry is in pixels.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set once by Register and read only when scene 2 is built, where it goes to
    /// gameController.isZoneImage.
    /// </summary>
    static bool zoneImage;

    public static void Register(bool isZoneImage)
    {
        zoneImage = isZoneImage;
        Player.RegisterScene(0, Menu);
        Player.RegisterScene(1, KnifeScreen);
        Player.RegisterScene(2, Game);
    }

    /// <summary>
    /// AdmobController and objectSever keep only their first instance: on a later load of scene 0
    /// the new copies destroy themselves in Awake, so the hand list and unit id given here count
    /// only the first time.
    /// </summary>
    static void Menu()
    {
        var sound = Obj("SoundController").AddComponent<SoundController>();
        sound.src = new List<AudioSource>();
        sound.clip = new[] { "click", "game_loop", "coins", "recover" }.Select(Clip).ToList();
        Obj("ShowUnityAd").AddComponent<ShowUnityAd>();
        Obj("Share").AddComponent<Share>();
        Obj("NativeFeatues").AddComponent<NativeFeatues>();
        Obj("AdmobController").AddComponent<AdmobController>().interstitialUnitId = "interstitial-menu";
        // Two hand templates: the white one unlocked and with nails, the black one locked and with
        // an empty nails list.
        Obj("objectSever").AddComponent<objectSever>().HandlList = new List<handhandler>
        {
            Hand("HandWhite", hType.famale_white, false, true),
            Hand("HandBlack", hType.famale_black, true, false)
        };

        var canvas = Obj("Menu").transform;
        Label("Title", canvas, "appName");
        // The menu script sits on the canvas object itself, and its buttons and texts are children
        // of it.
        var menu = canvas.gameObject.AddComponent<MainMenuControll>();
        menu._Do = Btn("Play", canvas, "button_play");
        Label("PlayText", menu._Do.transform, "play");
        menu._More = Btn("More", canvas, "button_more");
        menu._PrivPolice = Btn("PrivacyPolicy", canvas, "button_privacy");
        Label("PrivacyText", menu._PrivPolice.transform, "PrivPolice");
        menu.URL_PrivatePolice = "https://app.example/privacy";
        // The mute button starts with the sound-on sprite; sMuteButton is given both sprites.
        var mute = Btn("Sound", canvas, "sound_on").gameObject.AddComponent<sMuteButton>();
        mute.SoundMute = Sp("sound_off");
        mute.SoundNotMute = Sp("sound_on");
    }

    /// <summary>
    /// SelectorKnife gets one shared image, lock, price text and pair of arrows, and the eight
    /// knives as data rather than as objects.
    /// </summary>
    static void KnifeScreen()
    {
        var canvas = Obj("KnifeScreen").transform;
        var selector = canvas.gameObject.AddComponent<SelectorKnife>();
        // No sprite yet; the knife image starts blank.
        selector.knifeImage = Img("Knife", canvas, null);
        selector.thisButton = selector.knifeImage.gameObject.AddComponent<Button>();
        selector.lockImage = Img("KnifeLock", canvas, "lock").gameObject;
        selector.lockIcon = Img("LockIcon", canvas, null);
        selector.priceText = Label("KnifePrice", canvas);
        selector.lockPrice = Label("LockPrice", canvas);
        selector.leftButton = Btn("Left", canvas, "arrow_left");
        selector.rightButton = Btn("Right", canvas, "arrow_right");
        // List order is not knife number: the three free knives 2, 0 and 4 come first, then 1, 3,
        // 5, 6 and 7, each locked by coins (mony) or by an ad.
        selector.knifeList = new List<KnifeSelector>
        {
            Knife(2, LockTypeKnife.nones, coastType.none), Knife(0, LockTypeKnife.nones, coastType.none),
            Knife(4, LockTypeKnife.nones, coastType.none), Knife(1, LockTypeKnife.mony, coastType.knifeLow),
            Knife(3, LockTypeKnife.mony, coastType.knifeMedium), Knife(5, LockTypeKnife.ads, coastType.none),
            Knife(6, LockTypeKnife.mony, coastType.knifeHard), Knife(7, LockTypeKnife.ads, coastType.none)
        };
        var play = Btn("PlayGame", canvas, "button_play");
        // Registered as a persistent listener, as the scene file would hold it, so a click calls
        // selector.Loadgame.
        play.onClick.AddPersistentListener(selector.Loadgame);
        Label("PlayGameText", play.transform, "play");

        var popup = Popup(canvas);
        var coins = Btn("Coins", canvas, "coin");
        // The coins button opens the popup through popup.InitUI.
        coins.onClick.AddPersistentListener(popup.InitUI);
        var modes = Obj("GameModes", canvas).AddComponent<TooglesHandler>();
        // The coins label lives under the coins button but is given to the game-mode handler.
        modes.ScoresText = Label("CoinsText", coins.transform);
        // Default mode: Limited with 30 seconds.
        modes.actualType = new TypeGame { type = GametypeEnum.Limited, tymeInSeconds = 30 };
        modes.listGameTypeButtons = new List<SelectorGameType>
        {
            Mode("Limited", modes.transform, GametypeEnum.Limited, "limited"),
            Mode("Infinity", modes.transform, GametypeEnum.Infinity, "infinity")
        };
        // Index 0 here and 1 in the game scene, matching the numbers Register gives the menu and
        // the knife screen.
        Btn("Back", canvas, "button_back").gameObject.AddComponent<BackHandler>().Index = 0;
        // Shop item 1 starts unlocked and item 0 locked; each has a lock image and a hidden
        // selected image.
        Shop("ShopHand1", canvas, 1, false);
        Shop("ShopHand0", canvas, 0, true);
    }

    /// <summary>
    /// MoveHandHandler sits on the full-screen root next to gameController, so its tweens, pause
    /// and reset act on the root's transform.
    /// </summary>
    static void Game()
    {
        var cam = Obj("Main Camera").AddComponent<Camera>();
        var root = Obj("Game", null, 0, 0, 1080, 1920);
        var game = root.AddComponent<gameController>();
        root.AddComponent<MoveHandHandler>();
        game.cam = cam;
        game.src = root.AddComponent<AudioSource>();
        game.isZoneImage = zoneImage;
        Img("Background", root.transform, "game_background");
        // Splashes and blood each get a full-screen parent, 1080 by 1920 at the origin.
        game.PerentTransform = Rect(Obj("Splashes", root.transform, 0, 0, 1080, 1920));
        game.PerentTransformBlood = Rect(Obj("Blood", root.transform, 0, 0, 1080, 1920));
        // The knife, 400 high at y 2112, spans y 1912 to 2312, past the screen's 1920-pixel
        // height; the hammer, 400 wide at x 1380, spans x 1180 to 1580, right of the screen. Both
        // start hidden.
        game.InstrumentRect = Rect(Img("Knife", root.transform, null, 540, 2112, 100, 400, false).gameObject);
        game.HammeRectTransform = Rect(Img("Hammer", root.transform, "hammer", 1380, 960, 400, 200, false).gameObject);
        game.cluchRect = Rect(Obj("Clutch", root.transform));
        game.bloodSPList = new List<Sprite> { Sp("blood_1"), Sp("blood_2") };
        // Eight miss splashes, k 0 to 7, each with one sprite splash_k and clip miss_k; the
        // instrument sprite is knife_k except for k 4, which uses the hammer.
        game.missSplash = Enumerable.Range(0, 8).Select(k => new splashStart
        {
            spSplash = new List<Sprite> { Sp("splash_" + k) }, clip = Clip("miss_" + k),
            instrSprite = Sp(k == 4 ? "hammer" : "knife_" + k)
        }).ToList();
        // Templates are made without a parent and passed to Player.Prefab.
        game.enterImage = Player.Prefab(Img("Splash", null, null));
        game.textFlyNoda = Rect(Obj("FlyTexts", root.transform));
        game.goodText = Player.Prefab(FlyText("GoodText"));
        game.badText = Player.Prefab(FlyText("BadText"));
        game.FailAudioClip = Clip("fail");
        game.textScore = Label("CoinsText", root.transform);
        game.healthText = Label("LivesText", root.transform);
        // The timer image starts hidden, with its text as a child.
        game.TimerObject = Img("Timer", root.transform, "timer", active: false).gameObject;
        game.timerText = Label("TimerText", game.TimerObject.transform);
        // The tap area is a button covering the whole screen: centre (540, 960), 1080 by 1920.
        game.screenNoda = Btn("TapArea", root.transform, "tap_area", 540, 960, 1080, 1920);
        var score = Label("ScoreText", root.transform);
        // The score label is given to its own UpdaterScoresText.
        score.gameObject.AddComponent<UpdaterScoresText>().ScoresteText = score;
        // The game-over panel starts hidden; its title, score texts and share button are its
        // children.
        game.GameOverGameObject = Img("GameOver", root.transform, "game_over", active: false).gameObject;
        var over = game.GameOverGameObject.transform;
        Label("GameOverTitle", over, "score");
        game.EndScore = Label("EndScore", over);
        game.thisGameScores = Label("GameScore", over);
        var shareEnd = Btn("ShareEnd", over, "share");

        var controls = Obj("Controls", root.transform).AddComponent<SoundAndVibroControl>();
        // The sound controls share the game's AudioSource rather than owning one.
        controls.src = game.src;
        controls.vibro = Btn("Vibro", controls.transform, "vibro_on");
        controls.sound = Btn("Sound", controls.transform, "sound_on");
        controls.health = Btn("BuyLife", controls.transform, "life_buy");
        controls.healthPrice = Label("LifePrice", controls.health.transform);
        controls.SoundMute = Sp("sound_off");
        controls.SoundNotMute = Sp("sound_on");
        controls.VibroMute = Sp("vibro_off");
        controls.VibroNotMute = Sp("vibro_on");

        var tools = Btn("Tools", root.transform, "tools_closed");
        var share = Btn("ShareButton", root.transform, "share");
        var shareHandler = Obj("Sharing", root.transform).AddComponent<BtnShare>();
        shareHandler.ShareButton = share;
        shareHandler.gameEndedShareButton = shareEnd;
        shareHandler.listobj = new List<GameObject> { share.gameObject, tools.gameObject };
        Btn("Back", root.transform, "button_back").gameObject.AddComponent<BackHandler>().Index = 1;
        Popup(root.transform);

        var opener = tools.gameObject.AddComponent<toolsOpenner>();
        // Centre x 1230 and width 300 put the tools panel at x 1080 to 1380, just past the right
        // edge of the screen.
        opener.toolsRect = Rect(Obj("ToolsPanel", root.transform, 1230, 960, 300, 1920));
        opener.openned = Sp("tools_open");
        opener.clossed = Sp("tools_closed");
        opener.opennedIOS = Sp("tools_open_ios");
        // The hand picker is a hidden child of the panel; the opener lists it as visible and lists
        // the share button as invisible.
        var picker = Obj("HandPicker", opener.toolsRect, 0, 0, 300, 1920, false);
        opener.VisibleObjects = new List<GameObject> { picker };
        opener.invisibleObjects = new List<GameObject> { share.gameObject };
        var hands = Obj("HandTools", root.transform).AddComponent<handToolsHandler>();
        // Both lists start empty here.
        hands.handList = new List<handTypes>();
        hands.CallHands = new List<callHand>();
        // Five category buttons, each with a hidden Selected image made by Category.
        hands.handButton = Category("HandButton", picker.transform, "category_hand");
        hands.ringButton = Category("RingButton", picker.transform, "category_ring");
        hands.brasletButton = Category("BraceletButton", picker.transform, "category_bracelet");
        hands.TatouButton = Category("TattooButton", picker.transform, "category_tattoo");
        hands.nailsButton = Category("NailsButton", picker.transform, "category_nails");
        hands.noda = Rect(Obj("Strip", picker.transform));
        hands.prefabCall = Player.Prefab(CallButton());
    }

    /// <summary>
    /// A hand template: palm y 50..200 and five fingers up to y 800 (x 300..380, 420..500, 540..620,
    /// 660..740, 780..860), with the six gap zones 1p..6p beside and between the fingers, y 200..800:
    /// 1p from x 200 and 6p to x 1060, past the 250..1000 band that AddScores scores.
    /// </summary>
    static handhandler Hand(string name, hType type, bool locked, bool withNails)
    {
        // The hand is 1080 by 1000 at the origin and built inactive, like the other templates.
        var go = Obj(name, null, 0, 0, 1080, 1000, false);
        go.AddComponent<Image>().sprite = Sp(name.ToLower());
        // The outline starts at the palm's lower left (300, 50) and walks the fingers from right
        // to left. For f 4 the points are (860, 50), (860, 800), (780, 800), (780, 200). For f 0
        // they end at (300, 200), from which the polygon closes back to the start, 21 points in
        // all.
        var outline = new List<Vector2> { new Vector2(300, 50) };
        for (var f = 4; f >= 0; f--)
        {
            float fingerLeft = 300 + f * 120, fingerRight = fingerLeft + 80;
            outline.AddRange(new[]
            {
                new Vector2(fingerRight, f == 4 ? 50 : 200), new Vector2(fingerRight, 800),
                new Vector2(fingerLeft, 800), new Vector2(fingerLeft, 200)
            });
        }

        // Points are in the hand's own pixel space; OverlapPoint moves a tested point into it.
        go.AddComponent<PolygonCollider2D>().points = outline.ToArray();
        var hand = go.AddComponent<handhandler>();
        hand.nodaImages = Obj("ZoneImages", go.transform);
        hand.listHandZones = new List<colliderClassificationFromHandZones>();
        // Zone i spans left[i] to left[i] + width[i]: 1p is 200 to 300, 2p to 5p are the 40-pixel
        // gaps between fingers, and 6p is 860 to 1060.
        float[] left = { 200, 380, 500, 620, 740, 860 }, width = { 100, 40, 40, 40, 40, 200 };
        for (var i = 0; i < 6; i++)
        {
            // Objects are placed by centre, so 6p sits at x 860 + 200 / 2 = 960.
            var x = left[i] + width[i] / 2;
            var box = Obj("zone" + (i + 1) + "p", go.transform, x, 500, width[i], 600).AddComponent<BoxCollider2D>();
            // The collider size matches the object's rect, so the box and the zone image cover the
            // same area.
            box.size = new Vector2(width[i], 600);
            hand.listHandZones.Add(new colliderClassificationFromHandZones
            {
                collider = box,
                zoneImage = Img("zoneImage" + (i + 1) + "p", hand.nodaImages.transform, "zone", x, 500, width[i], 600, false)
            });
        }

        // Each accessory shares the hand's type and takes its own name as unlock name and sprite.
        // Each is a hidden 100 by 100 image at (580, 400) on the hand; only ring_big sets
        // needClear.
        callHand Item(string item, bool isLock, coastType price, bool needClear = false) => new callHand
        {
            HandHType = type, handObj = Img(item, go.transform, item, 580, 400, 100, 100, false).gameObject,
            spIcon = Sp(item + "_icon"), isLock = isLock, nameUnlock = item, needClear = needClear, PriceType = price
        };

        // The hand itself is priced as coastType.hand; a hand built without nails gets an empty
        // nails list, not null.
        hand.thisHandType = new handTypes
        {
            HandHType = type, HandGameObject = go, nameUnlock = name, spHand = Sp(name.ToLower() + "_icon"),
            isLock = locked, PriceType = coastType.hand,
            ring = new List<callHand>
            {
                Item("ring_gold", false, coastType.low), Item("ring_silver", true, coastType.medium),
                Item("ring_big", false, coastType.hard, true)
            },
            braslet = new List<callHand>
                { Item("bracelet_leather", false, coastType.low), Item("bracelet_gold", true, coastType.veryhard) },
            tatoo = new List<callHand> { Item("tattoo_rose", false, coastType.low), Item("tattoo_skull", true, coastType.medium) },
            nails = withNails
                ? new List<callHand> { Item("nails_red", false, coastType.low), Item("nails_black", true, coastType.medium) }
                : new List<callHand>()
        };
        return Player.Prefab(hand);
    }

    /// <summary>
    /// A knife is locked for any lock type but nones. Its lock icon is named after the enum value,
    /// so mony gives lock_mony and ads gives lock_ads, while free knives get no icon.
    /// </summary>
    static KnifeSelector Knife(int number, LockTypeKnife lockType, coastType cost) => new KnifeSelector
    {
        knifeNumber = number, unlockName = "knife_" + number, isLock = lockType != LockTypeKnife.nones,
        spThis = Sp("knife_" + number), lockIcon = lockType == LockTypeKnife.nones ? null : Sp("lock_" + lockType),
        costTypeToReturnPricevalue = cost, LockTypeKnife = lockType
    };

    static SelectorGameType Mode(string name, Transform parent, GametypeEnum type, string key)
    {
        var mode = Btn(name, parent, "mode_idle").gameObject.AddComponent<SelectorGameType>();
        mode.thisSelectorType = type;
        mode.idle = Sp("mode_idle");
        mode.selected = Sp("mode_selected");
        mode.textMode = Label(name + "Text", mode.transform, key);
        mode.staticalColor = Color.white;
        mode.selectedColor = new Color(1, 0.8f, 0);
        return mode;
    }

    static popup Popup(Transform parent)
    {
        var p = Obj("Popup", parent).AddComponent<popup>();
        // The panel is a sibling of the popup object under the same parent, not its child, and it
        // starts hidden.
        p.StatObj = Img("PopupPanel", parent, "popup_panel", active: false).gameObject;
        p.DescriptionText = Label("PopupText", p.StatObj.transform);
        p.do_ = Btn("Yes", p.StatObj.transform, "button_yes");
        p.doText = Label("YesText", p.do_.transform);
        p.close_ = Btn("No", p.StatObj.transform, "button_no");
        p.closeText = Label("NoText", p.close_.transform);
        p.needCoinDo = Sp("need_yes");
        p.needCoinClose = Sp("need_no");
        p.addCoinDo = Sp("add_yes");
        p.addCoinClose = Sp("add_no");
        return p;
    }

    static void Shop(string name, Transform parent, int number, bool locked)
    {
        var item = Img(name, parent, "shop_hand_" + number).gameObject.AddComponent<Selector>();
        item.MainType = typeB.hand;
        item.numberBag = number;
        item.isLock = locked;
        item.lockImage = Img(name + "Lock", item.transform, "lock").gameObject;
        item.selectedImage = Img(name + "Selected", item.transform, "selected", active: false).gameObject;
    }

    static Button Category(string name, Transform parent, string sprite)
    {
        var button = Btn(name, parent, sprite);
        button.gameObject.AddComponent<selection>().selectionObject =
            Img(name + "Selected", button.transform, "selected", active: false).gameObject;
        return button;
    }

    static GameObject CallButton()
    {
        // Template for one accessory button: background, blank icon, price with coin icon, lock,
        // and a hidden selected mark.
        var button = Btn("handcall", null, "call_background");
        var call = button.gameObject.AddComponent<handcall>();
        call.callImage = Img("Icon", button.transform, null);
        call.price = Label("Price", button.transform);
        call.spIco = Img("PriceIcon", button.transform, "coin");
        call.lockObject = Img("Lock", button.transform, "lock").gameObject;
        call.selectedobject = Img("Selected", button.transform, "selected", active: false).gameObject;
        call.spLock = Sp("lock");
        call.SPCoin = Sp("coin");
        return button.gameObject;
    }

    static GameObject FlyText(string name)
    {
        var text = Label(name, null);
        text.gameObject.AddComponent<textDestroyer>();
        return text.gameObject;
    }

    /// <summary>
    /// Defaults: 100 by 100 at (0, 0), active. Position and size are set before the object is
    /// parented.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float w = 100, float h = 100,
        bool active = true)
    {
        var go = new GameObject(name);
        go.transform.localPosition = new Vector3(x, y);
        Rect(go).sizeDelta = new Vector2(w, h);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The cast throws for a transform that is not a RectTransform.
    /// </summary>
    static RectTransform Rect(GameObject go) => (RectTransform) go.transform;

    static Image Img(string name, Transform parent, string sprite, float x = 0, float y = 0, float w = 100,
        float h = 100, bool active = true)
    {
        var image = Obj(name, parent, x, y, w, h, active).AddComponent<Image>();
        // A null sprite name leaves the image blank instead of making a sprite.
        image.sprite = sprite == null ? null : Sp(sprite);
        return image;
    }

    /// <summary>
    /// Buttons default to 200 by 100.
    /// </summary>
    static Button Btn(string name, Transform parent, string sprite, float x = 0, float y = 0, float w = 200, float h = 100) =>
        Img(name, parent, sprite, x, y, w, h).gameObject.AddComponent<Button>();

    /// <summary>A text; with a key, L18n fills it in the system language.</summary>
    static Text Label(string name, Transform parent, string key = null)
    {
        var text = Obj(name, parent).AddComponent<Text>();
        if (key != null) text.gameObject.AddComponent<L18n>().key = key;
        return text;
    }

    /// <summary>
    /// Each call makes a new sprite, so two calls with one name give two separate objects.
    /// </summary>
    static Sprite Sp(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
