// The host's scenes: each is built from the game's real components with the objects their fields
// name and their buttons wired as the editor would wire them. Art and sound are blank placeholders.
using System;
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>
    /// Registers scenes by build index and name: 1 is the menu, 2 the loading scene, and 3 to 8 are
    /// Location_1 to Location_6, all built by Race; for n = 6 the index is 2 + 6 = 8. The menu's
    /// track items name these same scene strings.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(1, "VehicleSelection", Menu);
        Engine.AddScene(2, "Loading", Loading);
        for (int n = 1; n <= 6; n++) Engine.AddScene(2 + n, "Location_" + n, Race);
    }

    /// <summary>Starts the game as the device does: a clean engine, then the menu scene.</summary>
    public static void Boot()
    {
        // Reset comes first so that registration and the menu load act on the fresh engine.
        Engine.Reset();
        Register();
        SceneManager.LoadScene("VehicleSelection");
    }

    /// <summary>Taps the active button of that name, as a player does.</summary>
    public static bool Tap(string name) =>
        Resources.FindObjectsOfTypeAll<Button>().FirstOrDefault(b => b.name == name && b.gameObject.activeInHierarchy) is Button b && Engine.Tap(b.gameObject);

    /// <summary>
    /// Creates a named object with the given components, parents it if a parent is given, then sets
    /// its own active flag; inactive objects are still built in full and can be switched on later.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }
    /// <summary>
    /// Panels start inactive unless asked otherwise and carry an AudioSource.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = false) => Go(name, parent, active, typeof(AudioSource));
    static Text Txt(string name, GameObject parent, bool active = true) => Go(name, parent, active).AddComponent<Text>();
    /// <summary>
    /// Buttons get a RectTransform, Image and Button; a click listener is added only when a handler
    /// is given.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction click = null, bool active = true)
    {
        var go = Go(name, parent, active, typeof(RectTransform), typeof(Image), typeof(Button));
        if (click != null) go.GetComponent<Button>().onClick.AddListener(click);
        return go;
    }
    /// <summary>
    /// Names the objects name1 to nameN, so Many("Red", parent, 3) yields Red1, Red2 and Red3.
    /// </summary>
    static GameObject[] Many(string name, GameObject parent, int count, bool active = true) =>
        Enumerable.Range(1, count).Select(i => Go(name + i, parent, active)).ToArray();
    /// <summary>
    /// Blank sprites use a fresh texture of that size, the whole texture as the rect and a zero
    /// pivot.
    /// </summary>
    static Sprite Blank(int width, int height) => Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), Vector2.zero);

    /// <summary>
    /// The game manager's restart count starts at 1, and the ads manager shares its object with
    /// FacebookAdsHandler.
    /// </summary>
    static void Managers()
    {
        Go("GameManager").AddComponent<GameManager>().restartcountvalue = 1;
        Go("AdsManager", null, true, typeof(AdsManager), typeof(FacebookAdsHandler));
        Go("Purchaser").AddComponent<Purchaser>();
        Go("PlayGameServices").AddComponent<PlayGameServicesHandler>();
        Go("FacebookHandler").AddComponent<FacebookHandler>();
    }

    static void Menu()
    {
        // Managers are built on every menu load; AdsManager's Awake keeps the first instance
        // across scenes and destroys later copies.
        Managers();
        Go("SoundManager").AddComponent<SoundManager>();
        Go("MenuCamera", null, true, typeof(Camera)).tag = "MainCamera";
        var canvas = Go("Canvas");

        var kit = Go("MenuManager").AddComponent<MenuManager>();
        // The six track items point at Location_1 to Location_6, the names Register gave the race
        // scenes; the 13 vehicle items match the 13 Car objects and speeds built below.
        kit.menuTracks = Enumerable.Range(1, 6).Select(i => new MenuManager.MenuItem { name = "Track" + i, scene = "Location_" + i }).ToArray();
        kit.menuVehicles = Enumerable.Range(1, 13).Select(i => new MenuManager.MenuItem { name = "Vehicle" + i }).ToArray();
        kit.currencyText = Txt("KitCurrency", canvas);
        kit.b_unlockCars = Btn("KitBuyCars", canvas, () => Purchaser.Instance.BuyProductID(7)).GetComponent<Button>();
        kit.b_unlockTracks = Btn("KitBuyTracks", canvas, () => Purchaser.Instance.BuyProductID(8)).GetComponent<Button>();
        kit.b_unlockAll = Btn("KitBuyAll", canvas, () => Purchaser.Instance.BuyProductID(9)).GetComponent<Button>();
        KitButtons(canvas);

        // Only the menu panel starts active; the other seven panels are reached through button
        // handlers.
        var menuPanel = Panel("MenuPanel", canvas, true);
        var menu = menuPanel.AddComponent<Menu>();
        var vehiclePanel = Panel("VehiclePanel", canvas);
        var modePanel = Panel("ModePanel", canvas);
        var zonePanel = Panel("ZonePanel", canvas);
        var levelPanel = Panel("LevelPanel", canvas);
        var settingsPanel = Panel("SettingsPanel", canvas);
        var storePanel = Panel("StorePanel", canvas);
        var shopPanel = Panel("ShopPanel", canvas);

        menu.coinstext = Txt("MenuCoins", menuPanel);
        menu._menupanel = menuPanel;
        menu._vehiclepanel = vehiclePanel;
        menu._settingspanel = settingsPanel;
        menu._storepanel = storePanel;
        // Find succeeds here only because the menu camera was created above.
        menu.cam = GameObject.Find("MenuCamera");
        // One button per action, each sending its own word to MenuActions; the dictionary lets the
        // Play and UnlockAll buttons be handed to the menu.
        var taps = new[] { "Play", "Settings", "Store", "Rate", "Moregames", "Leaderboard", "Achievements", "CarsBuy", "UnlockAll" }
            .ToDictionary(action => action, action => Btn(action, menuPanel, () => menu.MenuActions(action)));
        menu.gsign = Btn("Sign", menuPanel, () => menu.MenuActions("Sign"));
        Txt("SignLabel", menu.gsign);
        menu._play = taps["Play"];
        menu.unlockall = taps["UnlockAll"];
        menu._unlockallvehicles = Go("UnlockCarsPopup", menuPanel);
        menu._unlockallvehiclesprice = Txt("UnlockCarsPrice", menu._unlockallvehicles);
        Btn("HideUnlockCars", menu._unlockallvehicles, () => menu.MenuActions("HideUnlockCars"));

        var vehicles = vehiclePanel.AddComponent<VehicleSelection>();
        vehicles.vehicles = Many("Car", vehiclePanel, 13);
        // Speeds rise by 5 per car: 180 for the first, 240 for the thirteenth.
        vehicles.speeds = Enumerable.Range(0, 13).Select(i => 180 + 5 * i).ToArray();
        Btn("Back", vehiclePanel, () => menu.MenuActions("Back"));
        // Select switches panels itself, not through a component: mode panel on, vehicle panel
        // off.
        Btn("Select", vehiclePanel, () => { modePanel.SetActive(true); vehiclePanel.SetActive(false); });

        var modes = modePanel.AddComponent<ModeSelection>();
        modes.coinstext = Txt("ModeCoins", modePanel);
        modes._levelspanel = zonePanel;
        modes.vehiclepanel = vehiclePanel;
        // Each mode button passes its own n, 1 to 3, because n is the Select lambda's parameter.
        modes.mainobjs = Enumerable.Range(1, 3).Select(n => Btn("Mode" + n, modePanel, () => modes.ModeActions(n))).ToArray();
        Btn("ModeBack", modePanel, modes.Back);

        // The zone and level panels are built after the mode panel they link back to, and each is
        // given its neighbours as plain objects.
        ZonePanel(zonePanel, modePanel, levelPanel);
        LevelPanel(levelPanel, zonePanel);
        SettingsPanel(settingsPanel);

        var store = storePanel.AddComponent<Store>();
        store.shopanel = shopPanel;
        store.coinstext = Txt("StoreCoins", storePanel);
        store.ratetexts = Enumerable.Range(1, 6).Select(i => Txt("StorePrice" + i, storePanel)).ToArray();
        foreach (string action in new[] { "Buy1", "Buy2", "Buy3", "Buy4", "3Cars", "6cars", "Shop", "Back" })
            Btn("Store" + action, storePanel, () => store.StoreActions(action));
        ShopPanel(shopPanel);

        DailyPanel(canvas, menuPanel);
        Discounts(canvas);
    }

    /// <summary>
    /// Kit buttons are made without a click listener and each gets an OnButtonClick component
    /// instead. The unlock buttons are named after their enum value, such as KitUnlockAll, and each
    /// has a Price child whose SetPriceText gets the same type.
    /// </summary>
    static void KitButtons(GameObject canvas)
    {
        var kit = Go("KitButtons", canvas);
        Btn("KitFacebook", kit).AddComponent<OnButtonClickFacebook>();
        Btn("KitSignIn", kit).AddComponent<OnButtonClickFacebookCoins>();
        Btn("KitAchievements", kit).AddComponent<OnButtonClickShowAchievements>();
        Btn("KitLeaderboards", kit).AddComponent<OnButtonClickShowLeaderBoards>();
        Btn("KitVideoCoins", kit).AddComponent<OnButtonClickWatchVideoForCoins>().Coins = 200;
        Btn("KitVideoUpgrade", kit).AddComponent<OnButtonClickWatchVideoUpgrade>();
        var more = Btn("KitMoreGames", kit);
        // The more games button carries a DOTween animation with id ButtonPress alongside its
        // isAnimated flag.
        more.AddComponent<DG.Tweening.DOTweenAnimation>().id = "ButtonPress";
        more.AddComponent<OnButtonClickShowMoreGames>().isAnimated = true;
        foreach (var type in new[] { OnButtonClickUnlock.UnlockType.UnlockUpgrades, OnButtonClickUnlock.UnlockType.UnlockLevels, OnButtonClickUnlock.UnlockType.UnlockAll })
        {
            var button = Btn("Kit" + type, kit);
            button.AddComponent<OnButtonClickUnlock>().type = type;
            Go("Price", button, true, typeof(Text)).AddComponent<SetPriceText>().type = type;
        }
    }

    static void ZonePanel(GameObject panel, GameObject modePanel, GameObject levelPanel)
    {
        var zones = panel.AddComponent<Themeselection>();
        zones.coinstext = Txt("ZoneCoins", panel);
        zones.modepanel = modePanel;
        zones.levelspanel = levelPanel;
        var zoneButtons = Enumerable.Range(1, 3).Select(n => Btn("Zone" + n, panel, () => zones.ThemeActions(n))).ToArray();
        // Indexes 1 and 2 are Zone2 and Zone3; Zone1 is not stored.
        zones.theme2 = zoneButtons[1];
        zones.theme3 = zoneButtons[2];
        zones.goldtext = Txt("Gold", panel);
        zones.silvertext = Txt("Silver", panel);
        zones.bronztext = Txt("Bronze", panel);
        zones._nextzone = Btn("NextZone", panel, () => zones.NextActions("NextZone"));
        zones._unlockalllevels = Btn("Unlockalllevels", panel, () => zones.NextActions("Unlockalllevels"));
        // The zone 2 and zone 3 purchase popups start inactive, each with a price text, a buy
        // button and a close button.
        zones._zonepanel = Go("Zone2Popup", panel, false);
        zones._zonepanel2 = Go("Zone3Popup", panel, false);
        zones.buy2 = Txt("Zone2Price", zones._zonepanel);
        zones.buy3 = Txt("Zone3Price", zones._zonepanel2);
        Btn("ZoneBuy2", zones._zonepanel, () => zones.NextActions("ZoneBuy2"));
        Btn("CloseZone2", zones._zonepanel, () => zones.NextActions("CloseZone2"));
        Btn("ZoneBuy3", zones._zonepanel2, () => zones.NextActions("ZoneBuy3"));
        Btn("CloseZone3", zones._zonepanel2, () => zones.NextActions("CloseZone3"));
        Btn("ZoneBack", panel, zones.Back);
    }

    static void LevelPanel(GameObject panel, GameObject zonePanel)
    {
        var levels = panel.AddComponent<LevelSelection>();
        levels.coinstext = Txt("LevelCoins", panel);
        levels._previouspage = zonePanel;
        levels.lockimg = Blank(80, 80);
        levels.openimg = Blank(100, 100);
        levels.holder = Go("LevelStrip", panel);
        // Fifteen level buttons in a strip, each with Status and Number texts and sending its
        // level number, 1 to 15, to LevelActions; the lock sprite is 80 square and the open sprite
        // 100 square.
        levels._levels = Enumerable.Range(1, 15).Select(n =>
        {
            var level = Btn("Level" + n, levels.holder, () => levels.LevelActions(n));
            Txt("Status", level);
            Txt("Number", level);
            return level;
        }).ToArray();
        Btn("LevelBack", panel, () => levels.LActions("Back"));
    }

    static void SettingsPanel(GameObject panel)
    {
        var settings = panel.AddComponent<SettingsPage>();
        settings.coinstext = Txt("SettingsCoins", panel);
        // Both sound buttons send Sound, and the sound object starts as the on button.
        settings.son = Btn("SoundOn", panel, () => settings.SettingsActions("Sound"));
        settings.soff = Btn("SoundOff", panel, () => settings.SettingsActions("Sound"));
        settings.soundobj = settings.son;
        settings._controls = Go("ControlsPanel", panel, false);
        settings.Aboutpanel = Go("AboutPanel", panel, false);
        settings.qualitypanel = Go("QualityPanel", panel);
        settings.AboutButton = Btn("About", panel, settings.About_Btn);
        settings.optionsButton = Btn("Options", panel, settings.Qlty_Btn);
        // The three quality buttons sit inside the quality panel, which starts active.
        settings.GrapLow = Btn("Low", settings.qualitypanel, settings.Low_vol).GetComponent<Button>();
        settings.GrapMed = Btn("Med", settings.qualitypanel, settings.Medium_vol).GetComponent<Button>();
        settings.GrapHigh = Btn("High", settings.qualitypanel, settings.High_vol).GetComponent<Button>();
        settings.Sliderz = Go("Volume", panel, true, typeof(Slider));
        foreach (string action in new[] { "Back", "Moregames", "Controls", "Promo" })
            Btn("Settings" + action, panel, () => settings.SettingsActions(action));
    }

    /// <summary>
    /// Returns the Shop so the race scene can give it to every results panel; Cash is the only
    /// button without the Shop prefix.
    /// </summary>
    static Shop ShopPanel(GameObject panel)
    {
        var shop = panel.AddComponent<Shop>();
        shop.coinstext = Txt("ShopCoins", panel);
        shop.ratetexts = Enumerable.Range(1, 6).Select(i => Txt("ShopPrice" + i, panel)).ToArray();
        foreach (string action in new[] { "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "Buy6", "Back" })
            Btn("Shop" + action, panel, () => shop.StoreActions(action));
        Btn("Cash", panel, () => shop.StoreActions("Cash"));
        return shop;
    }

    static void DailyPanel(GameObject canvas, GameObject menuPanel)
    {
        var panel = Go("DailyReward", canvas);
        var daily = panel.AddComponent<DailyReward>();
        // The menu panel fills both menuobj and _vehiclese.
        daily.menuobj = menuPanel;
        daily.thisobj = panel;
        daily._vehiclese = menuPanel;
        daily.coinstext = Txt("DailyCoins", panel);
        // Seven day objects, each with an inactive Today image and an Amount text; the seven
        // amounts in totalcoinsadded line up with them, from 100 on the first day to 1000 on the
        // seventh.
        daily.mainobjs = Many("Day", panel, 7);
        daily.daytex = daily.mainobjs.Select(d => Go("Today", d, false).AddComponent<Image>()).ToArray();
        daily.coinstexts = daily.mainobjs.Select(d => Txt("Amount", d)).ToArray();
        daily.totalcoinsadded = new[] { 100, 200, 300, 400, 500, 750, 1000 };
        Btn("DailyClaim", panel, daily.DailyClaim);
        Btn("FirstClaim", panel, daily.FirstClaim);
    }

    /// <summary>
    /// Builds four inactive offer popups, each with a Price text and its own hide and buy buttons,
    /// plus an Offers button on the canvas; the menu and race scenes both call it, and the race
    /// scene ignores the returned component.
    /// </summary>
    static allDiscountPopups Discounts(GameObject canvas)
    {
        var popups = Go("Discounts", canvas).AddComponent<allDiscountPopups>();
        popups._unlockalllevels = Go("AllLevelsOffer", popups.gameObject, false);
        popups.UnlockThreeCars = Go("ThreeCarsOffer", popups.gameObject, false);
        popups.UnlockSixCars = Go("SixCarsOffer", popups.gameObject, false);
        popups.UnlockAllCars = Go("AllCarsOffer", popups.gameObject, false);
        popups._unlockalllevelsprice = Txt("Price", popups._unlockalllevels);
        popups._unlock3Carsprice = Txt("Price", popups.UnlockThreeCars);
        popups._unlock6Carsprice = Txt("Price", popups.UnlockSixCars);
        popups._unlockAllCarsprice = Txt("Price", popups.UnlockAllCars);
        Btn("HideAllLevels", popups._unlockalllevels, popups.HideUnlockallLevels);
        Btn("BuyAllLevels", popups._unlockalllevels, popups.UnlockAllLevelsClick);
        Btn("Hide3Cars", popups.UnlockThreeCars, popups.HideUnlock_3cars);
        Btn("Buy3Cars", popups.UnlockThreeCars, popups.Unlock3CarsClick);
        Btn("Hide6Cars", popups.UnlockSixCars, popups.HideUnlock_6cars);
        Btn("Buy6Cars", popups.UnlockSixCars, popups.Unlock6CarsClick);
        Btn("HideAllCars", popups.UnlockAllCars, popups.HideUnlock_Allcars);
        Btn("BuyAllCars", popups.UnlockAllCars, popups.UnlockAllCarsClick);
        Btn("Offers", canvas, popups.showDiscountHear);
        return popups;
    }

    static void Loading()
    {
        var canvas = Go("Canvas");
        var loading = canvas.AddComponent<Loading>();
        loading.loadingpanel = Go("LoadingPanel", canvas, true, typeof(Image));
        // Four 800 by 480 blank loading images; the three mode texts start hidden.
        loading.loadingimg = Enumerable.Range(0, 4).Select(i => Blank(800, 480)).ToArray();
        loading.loadingtext = Txt("LoadingText", canvas);
        loading.t1 = Txt("Mode1Text", canvas, false);
        loading.t2 = Txt("Mode2Text", canvas, false);
        loading.t3 = Txt("Mode3Text", canvas, false);
    }
}
