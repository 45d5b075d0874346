/*
 * Race tests load a track scene, usually through StartRace, which taps a steering choice so time
 * runs. They drive the player car through held buttons, axes and pointer input, then step engine
 * time. They check the HUD, the car's physics, PlayerPrefs and the captured log. RaceAfterLoading
 * covers the Loading scene that picks a track for the chosen mode and zone. Finishing is forced
 * with FinishRace or by setting the waypoint tracker's ProgressNum, and rewards are read as the
 * change in stored coins.
 */
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.Utility;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Sets mode and zone, restores time scale 1 (a race scene holds it at 0 until a steering
    /// choice) and loads Loading. The mode's text is up by 0.5 s, and the scene loaded by 0.7 s is
    /// returned.
    /// </summary>
    string RaceAfterLoading(int mode, int zone)
    {
        ModeSelection.modeselected = mode;
        Themeselection.themeselected = zone;
        Time.timeScale = 1;
        Load("Loading");
        Assert.Equal("Loading", loaded);
        Wait(0.5f);
        Assert.True(Active("Mode" + mode + "Text"));
        Wait(0.2f);
        return loaded;
    }

    [Fact]
    public void LoadingPicksARaceForTheMode()
    {
        // Mode 1 picks a level from 1 to 15 and a Location_ track; mode 3 leaves
        // ModeSelection.level as it was, here 7.
        Assert.StartsWith("Location_", RaceAfterLoading(1, 1));
        Assert.InRange(ModeSelection.level, 1, 15);
        ModeSelection.level = 7;
        RaceAfterLoading(3, 1);
        Assert.Equal(7, ModeSelection.level);
    }

    [Fact]
    public void LoadingMapsEachZoneToItsTwoTracks()
    {
        // Mode 2 maps zone n to Location_(2n-1) or Location_(2n), so zone 3 gives 5 or 6; six
        // rounds per zone give both tracks a chance to come up.
        for (int i = 0; i < 6; i++)
        {
            Assert.Contains(RaceAfterLoading(2, 1), new[] { "Location_1", "Location_2" });
            Assert.Contains(RaceAfterLoading(2, 2), new[] { "Location_3", "Location_4" });
            Assert.Contains(RaceAfterLoading(2, 3), new[] { "Location_5", "Location_6" });
        }
    }

    [Fact]
    public void ControlsHoldTimeUntilASteeringChoice()
    {
        // Without a steering choice the race holds Time.timeScale at 0.
        Load("Location_1");
        Engine.Step();
        Assert.Equal(0, Time.timeScale);
        // The auto toggle stores Auto = 2 and hides itself; AutoRace sets it back to 1 and shows
        // it again.
        Tap("AutoToggle");
        Assert.Equal(2, PlayerPrefs.GetInt("Auto"));
        Assert.False(Active("AutoToggle"));
        Find<Controls>().AutoRace();
        Assert.Equal(1, PlayerPrefs.GetInt("Auto"));
        Assert.True(Active("AutoToggle"));
        // Choosing Buttons stores steering 2 in PlayerPrefs and DataLoader.steervalue, restarts
        // time and hides the chooser.
        Tap("Buttons");
        Assert.Equal(2, PlayerPrefs.GetInt("Steer"));
        Assert.Equal(2, DataLoader.steervalue);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("controllertype"));
    }

    [Fact]
    public void ControlTypeShowsTheChosenControls()
    {
        // Volume follows SettingsPage.sound and SoundValue: it is 1 with sound on at first, 0 with
        // sound off, and 0.3 from the saved value.
        Load("Location_1");
        Assert.Equal(1, AudioListener.volume);
        SettingsPage.sound = false;
        Load("Location_1");
        Assert.Equal(0, AudioListener.volume);
        SettingsPage.sound = true;
        PlayerPrefs.SetFloat("SoundValue", 0.3f);
        // A saved steering of 2 and a finished tutorial skip the chooser and show the
        // button-steering nitro control.
        PlayerPrefs.SetInt("Steer", 2);
        PlayerPrefs.SetInt("MyTutorial", 1);
        Load("Location_1");
        Assert.False(Active("controllertype"));
        Assert.True(Active("NitroButtons"));
        Assert.Equal(0.3f, AudioListener.volume);
        // Basic and Wheel each show their own control set, hide the other one checked and save
        // their name as MobileControlType.
        Tap("Basic");
        Assert.True(Active("ButtonControl"));
        Assert.False(Active("TiltControl"));
        Assert.Equal("Basic", PlayerPrefs.GetString("MobileControlType"));
        Tap("Wheel");
        Assert.True(Active("SteeringWheel"));
        Assert.False(Active("ButtonControl"));
        Assert.Equal("Wheel", PlayerPrefs.GetString("MobileControlType"));
    }

    [Fact]
    public void BoostDrainsTheMeterAndPushesTheCar()
    {
        // Holding Fire1 for a second drains the meter from 100 to about 50 and pushes the car to
        // about 200 on z. The car's child at index 4 is active while boosting.
        var car = StartRace();
        var bar = Obj("Nitro Slider").GetComponent<Slider>();
        Assert.Equal(100, bar.value);
        Input.SetButton("Fire1", true);
        Wait(1);
        Assert.InRange(bar.value, 45, 55);
        Assert.InRange(car.GetComponent<Rigidbody>().velocity.z, 190, 210);
        Assert.True(car.transform.GetChild(4).gameObject.activeSelf);
        // 1.5 s after release that child is off, and the meter then refills by about 20 in the
        // next second.
        Input.SetButton("Fire1", false);
        Wait(1.5f);
        Assert.False(car.transform.GetChild(4).gameObject.activeSelf);
        float low = bar.value;
        Wait(1);
        Assert.InRange(bar.value - low, 15, 25);
    }

    [Fact]
    public void NitroBoostsWidensTheViewAndRearms()
    {
        // Nitro1 = 5 is set and the vehicle panel visited before the race; with tilt steering only
        // the tilt nitro button shows.
        PlayerPrefs.SetInt("Nitro1", 5);
        Tap("Play");
        Wait(0.3f);
        var car = StartRace();
        Assert.True(Active("NitroTilt"));
        Assert.False(Active("NitroButtons"));
        // A tap sets forward speed to 20 (checked to 3 decimals), widens the camera's maximum FOV
        // to 90 and hides the button. 5.1 s later the FOV is back to 60 and the effect is off.
        Tap("NitroTilt");
        Assert.Equal(20, car.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(90, Find<RCC_Camera>().maximumFOV);
        Assert.False(Active("NitroTilt"));
        Wait(5.1f);
        Assert.Equal(60, Find<RCC_Camera>().maximumFOV);
        Assert.False(Active("NitroEffect"));
        // At 19.1 s after the tap maxspeed reads 200; at 20.2 s it reads 225 and the button is
        // back.
        Wait(14);
        Assert.Equal(200, car.GetComponent<RCC_CarControllerV3>().maxspeed);
        Wait(1.1f);
        Assert.Equal(225, car.GetComponent<RCC_CarControllerV3>().maxspeed);
        Assert.True(Active("NitroTilt"));
    }

    [Fact]
    public void NitroGaugeFollowsThePlayersNos()
    {
        // The gauge's fill tracks the nitro meter as a fraction: about 0.5 after a second of
        // boost, and about 0.7 a second after release.
        StartRace();
        var fill = Obj("NitroFill").GetComponent<Image>();
        Input.SetButton("Fire1", true);
        Wait(1);
        Assert.InRange(fill.fillAmount, 0.45f, 0.55f);
        Input.SetButton("Fire1", false);
        Wait(1);
        Assert.InRange(fill.fillAmount, 0.65f, 0.75f);
    }

    [Fact]
    public void OneFingerSteersTowardTheFinger()
    {
        var car = StartRace();
        // After 1.1 s of race, a finger held at (600, 240) with throttle 0.8 steers 60 to 90
        // within 0.2 s. The car yaws 1 to 30 degrees, and the guide line has two points.
        Wait(1.1f);
        var control = car.GetComponent<Car_Controller>();
        Input.mousePosition = new Vector3(600, 240, 0);
        Input.SetAxis("Vertical", 0.8f);
        Input.SetMouseButton(0, true);
        Wait(0.2f);
        Assert.Equal(0.8f, control.motorInput);
        Assert.InRange(control.steerAngle, 60, 90);
        Assert.InRange(car.transform.eulerAngles.y, 1, 30);
        Assert.Equal(2, Find<UILineTextureRenderer>().Points.Length);
        // Lifting the finger zeroes steering; a finger at x = 200 steers the other way, -120 to
        // -60.
        Input.SetMouseButton(0, false);
        Wait(0.1f);
        Assert.Equal(0, control.steerAngle);
        Input.mousePosition = new Vector3(200, 240, 0);
        Input.SetMouseButton(0, true);
        Wait(0.1f);
        Assert.InRange(control.steerAngle, -120, -60);
        // The finger is lifted while paused, and steering reads 0 after Resume, so the release is
        // not lost across the pause.
        Tap("Pause");
        Input.SetMouseButton(0, false);
        Engine.Step();
        Tap("Resume");
        Engine.Step();
        Assert.Equal(0, control.steerAngle);
        // Once the race is complete, one-touch input turns off.
        RaceManager.instance.raceCompleted = true;
        Engine.Step();
        Assert.False(control.OneTouchInput);
    }

    [Fact]
    public void LapsAreTimedUntilTheLastStopsTheCar()
    {
        var car = StartRace();
        var route = car.GetComponent<WaypointProgressTracker>();
        // With progress at point 1 and the car facing against that point's direction, Wrong Way
        // shows at full alpha by 3.1 s. Facing along it, the warning fades to 0 within 1.5 s.
        route.ProgressNum = 1;
        car.transform.rotation = Quaternion.LookRotation(-route.progressPoint.direction, Vector3.up);
        Wait(3.1f);
        Assert.Equal(1, Obj("WrongWay").GetComponent<Text>().canvasRenderer.GetAlpha());
        Assert.Equal("Wrong Way!", Label("WrongWay"));
        car.transform.rotation = Quaternion.LookRotation(route.progressPoint.direction, Vector3.up);
        Wait(1.5f);
        Assert.Equal(0, Obj("WrongWay").GetComponent<Text>().canvasRenderer.GetAlpha());
        // Each lap sets progress to 1 and checks the lap label, holds at point 4 for 2 + lap
        // seconds (3, 4, 5), then passes point 0. The label afterwards reads last 00:04 and best
        // 00:03.
        for (int lap = 1; lap <= 3; lap++)
        {
            route.ProgressNum = 1;
            Engine.Step();
            Engine.Step();
            Assert.Equal("Lap: " + lap, Label("LapText"));
            route.ProgressNum = 4;
            Wait(2 + lap);
            route.ProgressNum = 0;
            Engine.Step();
        }
        Assert.Contains("Last Lap Time: 00:04", Label("LapTimes"));
        Assert.Contains("Best Lap Time: 00:03", Label("LapTimes"));
        // Returning to point 1 after three laps stops the car and fades the lap text to 0.
        route.ProgressNum = 1;
        Wait(0.1f);
        Assert.True(car.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().stopped);
        Assert.Equal(0, Obj("LapText").GetComponent<Text>().canvasRenderer.GetAlpha());
    }

    [Fact]
    public void LightsCountDownRedYellowGreen()
    {
        StartRace();
        // StartCountdown lights red first, yellow after 1 s and green after 2 s, and the state
        // turns to Racing after 3 s.
        RaceManager.instance.StartCountdown();
        Assert.True(Active("Red1") && !Active("Yellow1"));
        Wait(1);
        Assert.True(Active("Yellow3") && !Active("Red3"));
        Wait(1);
        Assert.True(Active("Green2") && !Active("Yellow2"));
        Wait(1);
        Assert.Equal(RaceManager.RaceState.Racing, RaceManager.instance.raceState);
    }

    [Fact]
    public void PauseResumesRetriesAndGoesHome()
    {
        // The saved control type Basic shows as the ticked toggle in the pause panel.
        PlayerPrefs.SetString("MobileControlType", "Basic");
        StartRace();
        // Pause stops time and Resume restarts it. Retry loads Loading after a step, and Home
        // loads VehicleSelection and sets Menu.menuopen to 1.
        Tap("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find<PausePanelHandler>().Basic.isOn);
        Assert.False(Find<PausePanelHandler>().OneTouch.isOn);
        Tap("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PausePanel"));
        Tap("Pause");
        Assert.True(Active("PausePanel"));
        Tap("Retry");
        Engine.Step();
        Assert.Equal("Loading", loaded);
        StartRace();
        Tap("Pause");
        Tap("Home");
        Engine.Step();
        Assert.Equal("VehicleSelection", loaded);
        Assert.Equal(1, Menu.menuopen);
    }

    [Fact]
    public void TutorialPlaysOnTheFirstRaceOnly()
    {
        // The first race with tilt steering runs the tutorial: step 1 by 2 s and Effect1 by 6.2 s.
        // By 8.7 s MyTutorial is 1 and the steps are gone; the next track then skips the chooser
        // and counts the tutorial done.
        StartRace();
        Assert.True(Active("TiltSteps"));
        Assert.False(Active("Effect1"));
        Wait(2);
        Assert.True(Active("TiltStep1") && Active("TiltText1"));
        Wait(4.2f);
        Assert.True(Active("Effect1"));
        Wait(2.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("MyTutorial"));
        Assert.False(Active("TiltSteps"));
        Load("Location_2");
        Assert.False(Active("controllertype"));
        Assert.True(Find<TutorialHandler>().isTutorialDone);
    }

    [Fact]
    public void RaceReportsStartWinAndFail()
    {
        // Signed in, with LastUnlocked 6 and 700 coins, a first place reports the coins as score
        // and achievement_4 but not achievement_5. The trailing space keeps a longer id from
        // matching.
        PlayGameServicesHandler.Instance.AuthenticateOrLogin();
        PlayerPrefs.SetInt("LastUnlocked", 6);
        PlayerPrefs.SetInt("Coins", 700);
        StartRace();
        Assert.Contains("Answers: Level_1InGame", Log);
        Assert.Contains("GameAnalytics: Start Level", Log);
        RaceManager.instance.FinishRace(1);
        Assert.Contains("reported score 700", Log);
        Assert.Contains("reported achievement achievement_4 ", Log);
        Assert.DoesNotContain("achievement_5 ", Log);
        // A win opens the reward panel and logs completion by 2.1 s. A fourth place opens the fail
        // panel, logs the fail by 1.1 s and leaves rank 4 on Dummy.ins.
        Assert.True(Active("RewardPanel"));
        Wait(2.1f);
        Assert.Contains("Answers: Level_1_Complete", Log);

        StartRace();
        RaceManager.instance.FinishRace(4);
        Assert.True(Active("LevelFail"));
        Wait(1.1f);
        Assert.Contains("Answers: Level_1_Fail", Log);
        Assert.Equal(4, Dummy.ins.rank);
    }

    [Fact]
    public void WinPanelRevealsButtonsReportsAndActs()
    {
        PlayGameServicesHandler.Instance.AuthenticateOrLogin();
        // With zone progress 11, 900 coins, mode 2 and level 3, opening the win panel hides the
        // car and Next. By 2.6 s the buttons are up, 900 is reported with achievement_2 but not
        // achievement_3, and Rate shows while Share does not.
        PlayerPrefs.SetInt("ThemeSelected1", 11);
        PlayerPrefs.SetInt("Coins", 900);
        ModeSelection.modeselected = 2;
        LevelSelection.clevel = 3;
        StartRace();
        Open("LevelComplete");
        Assert.False(Active("PlayerCar"));
        Assert.False(Active("Next"));
        Wait(2.6f);
        Assert.True(Active("BuyUnlockAllLevels"));
        Assert.Contains("reported score 900", Log);
        Assert.Contains("achievement_2 ", Log);
        Assert.DoesNotContain("achievement_3 ", Log);
        Assert.True(Active("Rate"));
        Assert.False(Active("Share"));
        Assert.Contains("GameAnalytics: Complete", Log);

        // FreeCash adds 500 (900 to 1400), UnlockAll is declined, and Whatsapp logs an Android
        // send intent.
        Tap("FreeCash");
        Assert.Equal(1400, Coins);
        Tap("Share");
        Tap("UnlockAll");
        Tap("Whatsapp");
        Assert.Contains("Facebook: shared", Log);
        Assert.Contains("Billing: unlock_all declined", Log);
        Assert.Contains("startActivity android.content.Intent setAction(android.content.Intent.ACTION_SEND)", Log);
        // After the all-levels offer is hidden, Shop opens the race shop. Next returns to
        // VehicleSelection within 1 s with the vehicle panel open and the main menu hidden.
        Open("AllLevelsOffer");
        Tap("HideUnlockallLevels");
        Tap("Shop");
        Wait(0.6f);
        Assert.False(Active("AllLevelsOffer"));
        Assert.True(Active("RaceShop"));
        Tap("Next");
        Wait(1);
        Assert.Equal("VehicleSelection", loaded);
        Assert.True(Active("VehiclePanel"));
        Assert.False(Active("MenuPanel"));
    }

    [Fact]
    public void ZoneWinKeepsTheBestPlaceAndOpensTheNextLevel()
    {
        ModeSelection.modeselected = 2;
        // Three zone wins at places 2, 1 and 3, each finished by picking Card1 and reaching the
        // win panel. The saved place for level 1 keeps the best, 1, and LastUnlocked becomes 2.
        foreach (int place in new[] { 2, 1, 3 })
        {
            StartRace();
            RaceManager.instance.FinishRace(place);
            Wait(0.4f);
            Tap("Card1");
            Wait(1.1f);
            Assert.True(Active("LevelComplete"));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Position11"));
        Assert.Equal(2, PlayerPrefs.GetInt("LastUnlocked"));
        Load("VehicleSelection");
        Open("LevelPanel");
        // The level panel then shows level 1 won, level 2 open and level 3 locked.
        Assert.Equal(new[] { "1st", "Select", "Lock" }, new[] { Status(1), Status(2), Status(3) });
    }

    [Fact]
    public void FailPanelReportsTheFail()
    {
        StartRace();
        Open("LevelFail");
        // The fail panel reports after 1.6 s, and FailRetry loads Loading.
        Wait(1.6f);
        Assert.Contains("Answers: Level_1_Fail", Log);
        Assert.Contains("GameAnalytics: Fail", Log);
        Tap("FailRetry");
        Wait(0.6f);
        Assert.Contains("Scene loaded: Loading", Log);
    }

    [Fact]
    public void DoubleRewardByModeAndRank()
    {
        StartRace();
        Open("LevelComplete");
        Wait(2.5f);
        int[] paid = new int[6];
        int i = 0;
        // Each case sets the mode and the rank on both objects, taps the double-reward button and
        // reads the coin change; the test then re-enables the button, which a tap disables. Mode 1
        // pays 3000 even at rank 4, and mode 3 pays 1000 at rank 1. Mode 2 pays 3000, 2000, 1000
        // and 0 for ranks 1 to 4.
        foreach (var (mode, rank) in new[] { (1, 4), (3, 1), (2, 1), (2, 2), (2, 3), (2, 4) })
        {
            ModeSelection.modeselected = mode;
            Dummy.ins.GetRank(rank);
            Find<Levelcomplete>().GetRank(rank);
            int before = Coins;
            Tap("watchreward");
            paid[i++] = Coins - before;
            Assert.False(Obj("watchreward").GetComponent<Button>().interactable);
            Obj("watchreward").GetComponent<Button>().interactable = true;
        }
        Assert.Equal(new[] { 3000, 1000, 3000, 2000, 1000, 0 }, paid);
        // The last case leaves rank 4 on the panel.
        Assert.Equal(4, Find<Levelcomplete>().rank);
    }

    [Fact]
    public void RewardPickerPaysOnceThenOpensTheWinPanel()
    {
        // Offline, the reward panel hides the car and the cards for the first 0.4 s.
        Application.internetReachability = NetworkReachability.NotReachable;
        StartRace();
        Open("RewardPanel");
        Assert.False(Active("PlayerCar"));
        Assert.False(Active("Card1"));
        Wait(0.4f);
        Tap("Card1");
        // Card1 pays in coins, vehicle-1 stats, nitro or vehicle 3, so the sum across them must
        // rise. Card2 then adds nothing, and the win panel appears by 1.1 s.
        int paid = Coins + PlayerPrefs.GetInt("CarSpeed1") + PlayerPrefs.GetInt("Acceleration1") + PlayerPrefs.GetInt("Nitro1") + PlayerPrefs.GetInt("Vehicle3");
        Assert.True(paid > 0);
        Assert.True(Find<Reward1>().rewardselected);
        Tap("Card2");
        Assert.Equal(paid, Coins + PlayerPrefs.GetInt("CarSpeed1") + PlayerPrefs.GetInt("Acceleration1") + PlayerPrefs.GetInt("Nitro1") + PlayerPrefs.GetInt("Vehicle3"));
        Wait(1.1f);
        Assert.True(Active("LevelComplete"));

        // In mode 3, CloseReward opens the mode-3 completion panel instead.
        ModeSelection.modeselected = 3;
        Find<Reward1>().CloseReward();
        Wait(0.6f);
        Assert.True(Active("Mode3Complete"));
    }

    [Fact]
    public void RewardTableCapsAndFallbacks()
    {
        // With vehicle 2, 600 rewards from Card1 reach the caps: speed 300, acceleration 100,
        // nitro 10 and vehicle 3 unlocked (1).
        VehicleSelection.vehicleselected = 2;
        StartRace();
        var reward = Find<Reward1>();
        reward.selectedobj = Obj("Card1");
        for (int i = 0; i < 600; i++) reward.GiveRewards();
        Assert.Equal(300, PlayerPrefs.GetInt("CarSpeed2"));
        Assert.Equal(100, PlayerPrefs.GetInt("Acceleration2"));
        Assert.Equal(10, PlayerPrefs.GetInt("Nitro2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));

        // At speed 295 and acceleration 100, 30 more rewards leave the stats unchanged and pay at
        // least 100 coins each.
        PlayerPrefs.SetInt("CarSpeed2", 295);
        PlayerPrefs.SetInt("Acceleration2", 100);
        for (int i = 0; i < 30; i++)
        {
            int before = Coins;
            reward.GiveRewards();
            Assert.True(Coins >= before + 100);
        }
        Assert.Equal(295, PlayerPrefs.GetInt("CarSpeed2"));
        Assert.Equal(100, PlayerPrefs.GetInt("Acceleration2"));
        Assert.Equal(10, PlayerPrefs.GetInt("Nitro2"));
    }

    [Fact]
    public void RatePopupsShowTheirMessageAndAct()
    {
        StartRace();
        // Each popup's first child shows the message the ads manager holds. ShareShare shares and
        // closes, RateLater closes without rating, and RateRate rates.
        Open("Share");
        Assert.Equal(AdsManager.Instance.shareMessage, Obj("Share").transform.GetChild(0).GetComponent<Text>().text);
        Tap("ShareShare");
        Wait(0.6f);
        Assert.Contains("Facebook: shared", Log);
        Assert.False(Active("Share"));
        Open("Rate");
        Assert.Equal(AdsManager.Instance.rateMessage, Obj("Rate").transform.GetChild(0).GetComponent<Text>().text);
        Tap("RateLater");
        Wait(0.6f);
        Assert.False(AdsManager.Instance.IsRated);
        Assert.False(Active("Rate"));
        Open("Rate");
        Tap("RateRate");
        Assert.True(AdsManager.Instance.IsRated);
    }

    [Fact]
    public void SceneEffectsRun()
    {
        StartRace();
        // With the flag tilted to (30, 40, 50), after 1.6 s x plus z is 0 and the y angle stays
        // 40.
        Obj("Flag").transform.eulerAngles = new Vector3(30, 40, 50);
        var beacon = Obj("Beacon").GetComponent<MeshRenderer>().material;
        float offset = beacon.GetTextureOffset("_MainTex").x;
        // After a nitro tap, the beacon's main texture offset has moved within 0.2 s.
        Tap("NitroTilt");
        Wait(0.2f);
        Assert.NotEqual(offset, beacon.GetTextureOffset("_MainTex").x);
        Wait(1.4f);
        // By 1.6 s the input camera is past z = 1.
        Assert.True(Obj("InputCamera").transform.position.z > 1);
        var flag = Obj("Flag").transform.eulerAngles;
        Assert.Equal(0, flag.x + flag.z, 3);
        Assert.Equal(40, flag.y, 3);
        // The combined mesh has 9 vertices, the eighth at (31, 0, 0), compared as text. Props is
        // left with a single renderer, and the fade group is part-way, alpha 0.3 to 0.6.
        var combined = Obj("Combined mesh").GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(9, combined.Length);
        Assert.Equal(new Vector3(31, 0, 0).ToString(), combined[7].ToString());
        Assert.Single(Obj("Props").GetComponentsInChildren<MeshRenderer>());
        Assert.InRange(Obj("FadeGroup").GetComponent<CanvasGroup>().alpha, 0.3f, 0.6f);

        // There are at least three splash clones, and each gap between consecutive positions, in
        // the order found, is 1.3 to 2.1 units.
        var marks = Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.name == "SplashEffect(Clone)").Select(t => t.position).ToList();
        Assert.True(marks.Count >= 3);
        Assert.All(marks.Zip(marks.Skip(1), Vector3.Distance), gap => Assert.InRange(gap, 1.3f, 2.1f));
        // The SplashEffect object is off 1.6 s later; moving the car to the origin brings an
        // active clone within 2 s.
        Assert.True(Active("SplashEffect"));
        Wait(1.6f);
        Assert.False(Active("SplashEffect"));
        Obj("PlayerCar").transform.position = Vector3.zero;
        Wait(2);
        Assert.Contains(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name == "SplashEffect(Clone)" && t.gameObject.activeSelf);

        // After another 0.5 s, GirlPoint has no parent and the intro camera sits at its position
        // minus (0, 1, 5). 10 s later no clones remain, and the intro camera and girl model are
        // off.
        Wait(0.5f);
        Assert.Null(Obj("GirlPoint").transform.parent);
        Assert.Equal((Obj("GirlPoint").transform.position - new Vector3(0, 1, 5)).ToString(), Obj("IntroCamera").transform.position.ToString());
        Wait(10);
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name == "SplashEffect(Clone)");
        Assert.False(Active("IntroCamera"));
        Assert.False(Active("GirlModel"));
    }
}
