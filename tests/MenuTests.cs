/*
 * Menu tests drive the VehicleSelection scene the way a player would. They seed PlayerPrefs keys
 * or static selection fields, then open a panel directly or by tapping named buttons. They advance
 * engine time past panel transitions, then check label text, which objects are active, stored
 * prefs and the captured log. Store, zone and car purchases are expected to be declined, so those
 * taps must leave unlock keys at 0. Prices are compared with the strings stored under each product
 * id.
 */
using System;
using RGSK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuShowsItsStateAndOpensPanels()
    {
        // Seeded before Load so the freshly loaded menu reads 40 coins and sound off; with sound
        // off the listener volume is 0.
        PlayerPrefs.SetInt("Coins", 40);
        SettingsPage.sound = false;
        Load("VehicleSelection");
        Assert.Equal("40", Label("MenuCoins"));
        Assert.Equal(Price(7), Label("UnlockCarsPrice"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Sign In", Label("SignLabel"));
        Tap("Sign");
        Assert.Equal("Sign Out", Label("SignLabel"));

        // The settings panel opens with a delay: it is still hidden 0.4 s after the tap and shown
        // by 0.6 s.
        Tap("Settings");
        Wait(0.4f);
        Assert.False(Active("SettingsPanel"));
        Wait(0.2f);
        Assert.True(Active("SettingsPanel"));
        // Play hides the menu at once, and the vehicle panel is up by 0.3 s.
        Tap("Play");
        Assert.False(Active("MenuPanel"));
        Wait(0.3f);
        Assert.True(Active("VehiclePanel"));
        Tap("Back");
        Assert.True(Active("MenuPanel"));
        // HideUnlockCars closes its popup within 0.6 s and Rate marks the game rated; CarsBuy is
        // declined, so AllVehicle stays 0.
        Tap("HideUnlockCars");
        Wait(0.6f);
        Assert.False(Active("UnlockCarsPopup"));
        Tap("Rate");
        Assert.True(AdsManager.Instance.IsRated);
        Tap("CarsBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("AllVehicle"));
    }

    [Fact]
    public void VehiclePanelShowsTheSelectedVehicle()
    {
        // Set before Play, so the vehicle panel shows only the model for vehicle 3.
        VehicleSelection.vehicleselected = 3;
        Tap("Play");
        Wait(0.3f);
        Assert.True(Active("Car3"));
        Assert.False(Active("Car1"));
    }

    [Fact]
    public void ModeSelectGoesBackOpensZonesOrLoads()
    {
        Tap("Play");
        Wait(0.3f);
        // Select brings up the mode panel, and ModeBack returns to the vehicle panel by 0.6 s.
        Tap("Select");
        Wait(0.7f);
        Tap("ModeBack");
        Wait(0.6f);
        Assert.True(Active("VehiclePanel"));
        Tap("Select");
        Wait(0.7f);
        // Mode 2 opens the zone panel in place of the mode panel. After ZoneBack, mode 3 skips
        // zones, stores 3 in ModeSelection.modeselected and loads the Loading scene.
        Tap("Mode2");
        Wait(0.6f);
        Assert.True(Active("ZonePanel"));
        Assert.False(Active("ModePanel"));
        Tap("ZoneBack");
        Wait(1.3f);
        Tap("Mode3");
        Wait(0.6f);
        Assert.Equal(3, ModeSelection.modeselected);
        Assert.Contains("Scene loaded: Loading", Log);
    }

    [Fact]
    public void ZoneSelectCountsMedalsAndStoresTheZone()
    {
        // Keys join zone and level: Position1 plus 1 to 10 marks ten zone-1 golds, Position115 a
        // zone-1 silver at level 15 and Position23 a zone-2 bronze at level 3, giving the 10/1/1
        // counts.
        for (int level = 1; level <= 10; level++) PlayerPrefs.SetInt("Position1" + level, 1);
        PlayerPrefs.SetInt("Position115", 2);
        PlayerPrefs.SetInt("Position23", 3);
        Open("ZonePanel");
        Assert.Equal("10", Label("Gold"));
        Assert.Equal("1", Label("Silver"));
        Assert.Equal("1", Label("Bronze"));
        Assert.Equal(Price(11), Label("Zone2Price"));
        // With these twelve medals zone 2 is open and zone 3 still locked; ZoneUnlockRules shows
        // that ten zone-1 golds alone leave zone 2 locked.
        Assert.True(Obj("Zone2").GetComponent<Button>().interactable);
        Assert.False(Obj("Zone3").GetComponent<Button>().interactable);
        // NextZone shows the popup for the first locked zone, here zone 3. Buying it is declined,
        // so the zone stays locked.
        Tap("NextZone");
        Wait(0.6f);
        Assert.True(Active("Zone3Popup"));
        Tap("ZoneBuy3");
        Assert.False(Obj("Zone3").GetComponent<Button>().interactable);
        Tap("CloseZone3");
        Wait(0.6f);
        Assert.False(Active("Zone3Popup"));
        // Picking zone 2 stores it in Themeselection.themeselected and opens the level panel.
        Tap("Zone2");
        Wait(0.6f);
        Assert.Equal(2, Themeselection.themeselected);
        Assert.True(Active("LevelPanel"));
    }

    [Fact]
    public void ZoneUnlockRules()
    {
        Open("ZonePanel");
        var zones = Find<Themeselection>();
        Assert.False(Obj("Zone2").GetComponent<Button>().interactable);
        // With no medals zone 2 is the first locked zone, so its popup appears.
        Tap("NextZone");
        Wait(0.6f);
        Assert.True(Active("Zone2Popup"));

        for (int level = 1; level <= 10; level++) PlayerPrefs.SetInt("Position1" + level, 1);
        // The zone panel is already open, so the test calls these two to recount medals and
        // refresh the buttons after changing PlayerPrefs.
        zones.UpdateCoins();
        zones.CheckThemes();
        Assert.False(Obj("Zone2").GetComponent<Button>().interactable);

        // Fifteen zone-2 golds on top of the ten zone-1 golds open both zones.
        for (int level = 1; level <= 15; level++) PlayerPrefs.SetInt("Position2" + level, 1);
        zones.UpdateCoins();
        zones.CheckThemes();
        Assert.True(Obj("Zone2").GetComponent<Button>().interactable);
        Assert.True(Obj("Zone3").GetComponent<Button>().interactable);
        // With every zone open, the next-zone and unlock-all buttons are hidden.
        Assert.False(Active("NextZone"));
        Assert.False(Active("Unlockalllevels"));
    }

    [Fact]
    public void LevelSelectOpensSavedLevelsWithMedals()
    {
        // ThemeSelected1 = 3 opens levels 1 to 3 of zone 1. Level 2 holds a first place, level 3 a
        // third, level 1 no place, and level 4 is locked.
        PlayerPrefs.SetInt("ThemeSelected1", 3);
        PlayerPrefs.SetInt("Position12", 1);
        PlayerPrefs.SetInt("Position13", 3);
        Open("LevelPanel");
        Assert.Equal(new[] { "Select", "1st", "3rd", "Lock" }, new[] { Status(1), Status(2), Status(3), Status(4) });
        // A locked level loads nothing, so loaded stays null. An open level stores its number in
        // LevelSelection.clevel and loads Loading.
        Tap("Level4");
        Wait(0.6f);
        Assert.Null(loaded);
        Tap("Level2");
        Wait(0.6f);
        Assert.Equal(2, LevelSelection.clevel);
        Assert.Contains("Scene loaded: Loading", Log);
    }

    [Fact]
    public void LevelRulesSeedCapAndScroll()
    {
        // Zone 2 has no ThemeSelected2 yet: opening the panel seeds it with 1, and a place saved
        // for level 2 does not open that level.
        Themeselection.themeselected = 2;
        PlayerPrefs.SetInt("ThemeSelected3", 40);
        PlayerPrefs.SetInt("Position22", 2);
        Open("LevelPanel");
        Assert.Equal(1, PlayerPrefs.GetInt("ThemeSelected2"));
        Assert.Equal("Select", Status(1));
        Assert.Equal("Lock", Status(2));

        Obj("LevelPanel").SetActive(false);
        // With ThemeSelected3 = 40, beyond level 15, the panel still opens and level 15 shows
        // Select.
        Themeselection.themeselected = 3;
        Open("LevelPanel");
        Assert.Equal("Select", Status(15));

        var strip = Obj("LevelStrip").transform;
        // The button goes down with one step at x = 500 so the press is seen there, then the
        // pointer moves to 0 and is held a second, and the strip ends at -1050. The same drag to
        // the right, 500 to 1000, brings it back to 0.
        Input.mousePosition = new Vector3(500, 0, 0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.mousePosition = Vector3.zero;
        Wait(1);
        Assert.Equal(-1050, strip.localPosition.x);
        Input.SetMouseButton(0, false);
        Engine.Step();
        Input.mousePosition = new Vector3(500, 0, 0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.mousePosition = new Vector3(1000, 0, 0);
        Wait(1);
        Assert.Equal(0, strip.localPosition.x);
    }

    [Fact]
    public void SettingsSoundVolumeQualityAndTabs()
    {
        // The saved SoundValue is kept and applied as listener volume when settings open.
        PlayerPrefs.SetFloat("SoundValue", 0.7f);
        Tap("Settings");
        Wait(0.6f);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.Equal(0.7f, AudioListener.volume);
        // The slider raises no event on a direct set, so one step lets the game pick up 0.5 before
        // SoundValue and the volume show it.
        Obj("Volume").GetComponent<Slider>().value = 0.5f;
        Engine.Step();
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.Equal(0.5f, AudioListener.volume);
        // SoundOff mutes the listener, clears SettingsPage.sound and swaps which of the two sound
        // buttons is shown.
        Tap("SoundOff");
        Wait(0.6f);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(SettingsPage.sound);
        Assert.True(Active("SoundOn"));
        Assert.False(Active("SoundOff"));

        // Quality buttons map Low, Med and High to levels 3, 4 and 5. Each saves the level under
        // graphics and disables the chosen button.
        Tap("Med");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(4, PlayerPrefs.GetInt("graphics"));
        Assert.False(Obj("Med").GetComponent<Button>().interactable);
        Tap("High");
        Assert.Equal(5, PlayerPrefs.GetInt("graphics"));
        Tap("Low");
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        // Setquality reads graphics back: 5 sets quality level 5, leaves High disabled and Low
        // enabled.
        PlayerPrefs.SetInt("graphics", 5);
        SettingsPage.instance.Setquality();
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.False(Obj("High").GetComponent<Button>().interactable);
        Assert.True(Obj("Low").GetComponent<Button>().interactable);

        // About and Options switch between the about and quality tabs. Promo, after Controls, logs
        // an OpenURL with the promo URL, and the controls panel is then active.
        Tap("About");
        Assert.True(Active("AboutPanel"));
        Assert.False(Active("QualityPanel"));
        Tap("Options");
        Assert.True(Active("QualityPanel"));
        Tap("SettingsControls");
        Tap("SettingsPromo");
        Wait(0.6f);
        Assert.True(Active("ControlsPanel"));
        Assert.Contains("OpenURL: " + AdsManager.Instance.promoURL, Log);
        // SettingsBack hides the settings panel within 0.6 s.
        Tap("SettingsBack");
        Wait(0.6f);
        Assert.False(Active("SettingsPanel"));
    }

    [Fact]
    public void StoreShowsPricesAndBuysUnpaidNothing()
    {
        // Store labels 1, 4, 5 and 6 show the prices of products 6, 9, 14 and 15.
        Open("StorePanel");
        Assert.Equal(Price(6), Label("StorePrice1"));
        Assert.Equal(Price(9), Label("StorePrice4"));
        Assert.Equal(Price(14), Label("StorePrice5"));
        Assert.Equal(Price(15), Label("StorePrice6"));
        // Both buys are declined, so AllVehicle and Vehicle8 stay 0 and the log records the
        // declined unlock_6_cars id.
        Tap("StoreBuy2");
        Tap("Store6cars");
        Assert.Equal(0, PlayerPrefs.GetInt("AllVehicle"));
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle8"));
        Assert.Contains("Billing: unlock_6_cars declined", Log);
        // StoreShop switches to the shop panel within 0.6 s.
        Tap("StoreShop");
        Wait(0.6f);
        Assert.True(Active("ShopPanel"));
    }

    [Fact]
    public void ShopShowsPricesAndCashPaysAfterTheVideo()
    {
        Open("ShopPanel");
        Assert.Equal(Price(0), Label("ShopPrice1"));
        Assert.Equal(Price(5), Label("ShopPrice6"));
        // With 0 coins ShopBuy1 changes nothing; Cash plays a rewarded video and pays 500.
        Tap("ShopBuy1");
        Assert.Equal(0, Coins);
        Tap("Cash");
        Assert.Equal(500, Coins);
        Assert.Contains("Ads: rewardedVideo played", Log);
    }

    [Fact]
    public void DailyRewardFirstRunClaimsOnce()
    {
        // On a first run the reward popup is open at day 1. Day 1 shows 100, and later days show
        // question marks.
        Assert.True(Active("DailyReward"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalDays"));
        Assert.Equal("100", Obj("Day1").transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("?????", Obj("Day2").transform.GetChild(1).GetComponent<Text>().text);
        // A second claim pays nothing, so coins stay at 100. Reloading the menu neither reopens
        // the popup nor pays again.
        Tap("DailyClaim");
        Tap("DailyClaim");
        Assert.Equal(100, Coins);
        Wait(0.6f);
        Assert.False(Active("DailyReward"));
        Load("VehicleSelection");
        Assert.False(Active("DailyReward"));
        Assert.Equal(100, Coins);
    }

    /// <summary>
    /// Fakes a past visit: it sets the streak count, marks the reward claimed and backdates
    /// PlayDate by daysAgo days. It then reloads the menu and returns the streak the menu stores.
    /// </summary>
    int StreakAfter(int totalDays, double daysAgo)
    {
        PlayerPrefs.SetInt("TotalDays", totalDays);
        PlayerPrefs.SetInt("RewardClaimed", 1);
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-daysAgo).ToString());
        Load("VehicleSelection");
        return PlayerPrefs.GetInt("TotalDays");
    }

    [Fact]
    public void DailyStreakDayRules()
    {
        // 1.5 days later a streak of 2 becomes 3, the claim flag resets and day 3 offers 300,
        // which FirstClaim pays; the popup is still shown afterwards.
        Assert.Equal(3, StreakAfter(2, 1.5));
        Assert.Equal(0, PlayerPrefs.GetInt("RewardClaimed"));
        Assert.True(Active("DailyReward"));
        Assert.Equal("300", Obj("Day3").transform.GetChild(1).GetComponent<Text>().text);
        Tap("FirstClaim");
        Wait(0.6f);
        Assert.Equal(300, Coins);
        Assert.True(Active("DailyReward"));
        Assert.False(Active("MenuPanel"));
        // One day after day 7 the count stays 7, and two days after day 5 it falls back to 1. Half
        // a day after day 4 it stays 4 and no popup appears.
        Assert.Equal(7, StreakAfter(7, 1));
        Assert.Equal(1, StreakAfter(5, 2));
        Assert.Equal(4, StreakAfter(4, 0.5));
        Assert.False(Active("DailyReward"));
    }

    [Fact]
    public void DiscountPopupsShowWhatIsNotOwnedAndBuy()
    {
        // With all vehicles owned, the all-cars offer never shows across 40 taps of Offers. Each
        // offer found active is recorded and hidden again, and the other three all appear.
        PlayerPrefs.SetInt("AllVehicle", 1);
        string[] offers = { "AllLevelsOffer", "ThreeCarsOffer", "SixCarsOffer", "AllCarsOffer" };
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            Tap("Offers");
            foreach (string offer in offers) if (Active(offer)) { seen.Add(offer); Obj(offer).SetActive(false); }
        }
        Assert.Equal(new[] { "AllLevelsOffer", "SixCarsOffer", "ThreeCarsOffer" }, new System.Collections.Generic.SortedSet<string>(seen));

        Open("ThreeCarsOffer");
        // The three-cars offer shows the price of product 14; its buy is declined, so Vehicle5
        // stays 0.
        Assert.Equal(Price(14), Obj("ThreeCarsOffer").transform.GetChild(0).GetComponent<Text>().text);
        Tap("Buy3Cars");
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle5"));
        Tap("Hide3Cars");
        Assert.False(Active("ThreeCarsOffer"));
    }

    [Fact]
    public void GameManagerPersistsRoutesTheKitMenuAndUnlocks()
    {
        // NextLevel with Track3 unlocked sends the kit menu to vehicle select with TrackIndex 2.
        // The manager survives the reload as the single instance.
        var manager = GameManager.instance;
        manager.NextLevel = true;
        PlayerData.Unlock("Track3");
        Load("VehicleSelection");
        Assert.Same(manager, GameManager.instance);
        Assert.Single(Resources.FindObjectsOfTypeAll<GameManager>());
        Assert.Equal(2, MenuManager.instance.TrackIndex);
        Assert.Equal(MenuManager.State.VehicleSelect, MenuManager.instance.state);
        // ResetBools clears the routing flags between cases, so each load sees only the flag set
        // for it. BackToLevelSelect goes to track select, and TutorialDone loads Location_1 after
        // one more step.
        manager.ResetBools();
        manager.BackToLevelSelect = true;
        Load("VehicleSelection");
        Assert.Equal(MenuManager.State.TrackSelect, MenuManager.instance.state);
        manager.ResetBools();
        manager.TutorialDone = true;
        Load("VehicleSelection");
        Engine.Step();
        Assert.Equal("Location_1", loaded);

        // UnlockAll sets Vehicle13, opens six tracks (last index 5) and disables the unlock-all
        // button. A 300-coin video pays 300 and updates the kit label, and the social calls are
        // checked through the log.
        manager.ResetBools();
        Load("VehicleSelection");
        manager.UnlockAll();
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle13"));
        Assert.Equal(6, MenuManager.instance.LastUnlockedTrack() + 1);
        Assert.False(MenuManager.instance.b_unlockAll.interactable);
        manager.ShowVideoForCoins(300);
        Assert.Equal(300, Coins);
        Assert.Equal("300", Label("KitCurrency"));
        manager.GoogleSignIn();
        Assert.True(PlayGameServicesHandler.Instance.IsSignedIn);
        manager.ShowLeaderBoard();
        manager.FacebookShare();
        manager.MoreGames();
        Assert.Contains("Social: leaderboards shown", Log);
        Assert.Contains("Facebook: shared", Log);
        Assert.Contains("Answers: MoreGames", Log);
    }
}
