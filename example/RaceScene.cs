/*
 * Builds the race scene that every Location scene uses. It makes a player car with driving,
 * tracking and lap components on a four-point rectangular route, an AI car, and a canvas of nitro,
 * control, pause, tutorial, result and reward panels whose buttons call those components. The race
 * manager and the rank manager are made last, once every receiver, panel and car they are given
 * exists. Camera, prop, intro and trigger extras follow through Effects.
 */
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static partial class Scenes
{
    /// <summary>
    /// Creates a car body with Rigidbody and Collider, four WheelCollider children marked grounded,
    /// and a CarBoost whose flames and sound are child objects; isAI is passed straight to the
    /// boost.
    /// </summary>
    static GameObject Car(string name, bool isAI)
    {
        var car = Go(name, null, true, typeof(Rigidbody), typeof(Collider));
        for (int i = 1; i <= 4; i++) Go("Wheel" + i, car, true, typeof(WheelCollider)).GetComponent<WheelCollider>().isGrounded = true;
        var boost = car.AddComponent<CarBoost>();
        boost.isAI = isAI;
        boost.flames = Go("Flames", car);
        boost.audioObj = Go("BoostSound", car, true, typeof(AudioSource));
        return car;
    }

    static void Race()
    {
        Go("SoundManager").AddComponent<SoundManager>();
        var mainCam = Go("MainCamera", null, true, typeof(Camera), typeof(RCC_Camera), typeof(UnityStandardAssets.ImageEffects.CameraMotionBlur));
        mainCam.tag = "MainCamera";
        // The finger's camera looks down on the track, its top toward the start, as OneFingerCarControlMouse maps it.
        var inputCam = Go("InputCamera", null, true, typeof(Camera));
        inputCam.tag = "InputCam";
        inputCam.transform.position = new Vector3(0, 20, 0);
        inputCam.transform.eulerAngles = new Vector3(90, 180, 0);

        // Only the player car gets statistics, controllers and the waypoint tracker; the AI car
        // built below has just the shared body.
        var car = Car("PlayerCar", false);
        car.tag = "Player";
        foreach (var t in new[] { typeof(Statistics), typeof(RCC_CarControllerV3), typeof(Car_Controller), typeof(OpponentControl1),
            typeof(UnityStandardAssets.Vehicles.Car.CarController), typeof(WaypointProgressTracker) })
            car.AddComponent(t);
        Go("Car2DPos", car).tag = "Car2DPos";
        var route = Go("Route");
        // The route is a 100 by 300 rectangle: Waypoint0 at the origin, Waypoint1 at z 300,
        // Waypoint2 at x 100, z 300 and Waypoint3 at x 100, all children of Route, handed to the
        // tracker as transforms in that order.
        car.GetComponent<WaypointProgressTracker>().waypoints = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 300), new Vector3(100, 0, 300), new Vector3(100, 0, 0) }
            .Select((p, i) => { var point = Go("Waypoint" + i, route); point.transform.position = p; return point.transform; }).ToArray();
        var ai = Car("AICar", true);

        var canvas = Go("RaceCanvas");
        Go("Nitro Slider", canvas, true, typeof(Slider)).GetComponent<Slider>().maxValue = 100;
        Go("NitroGauge", canvas).AddComponent<BoostFill>().NitroFill = Go("NitroFill", canvas, true, typeof(Image)).GetComponent<Image>();
        var laps = car.AddComponent<LapTracker>();
        laps.LapText = Txt("LapText", canvas);
        laps.LapTimesText = Txt("LapTimes", canvas);
        laps.WrongWayText = Txt("WrongWay", canvas);
        laps.WrongWayText.text = "Wrong Way!";

        var nitro = Go("Nitro", canvas).AddComponent<Nitro>();
        // Both nitro buttons start inactive and share the Check handler, so Tap cannot reach them
        // until something activates them; both camera fields point at the same main camera.
        nitro.nitroobj = Btn("NitroTilt", canvas, nitro.Check, false);
        nitro.nitroobj2 = Btn("NitroButtons", canvas, nitro.Check, false);
        nitro.cam = mainCam;
        nitro.rcccam = mainCam;
        nitro.effect = Go("NitroEffect", canvas);
        nitro.nitrodummy = Go("NitroDummy", canvas);
        nitro.nitrodummy1 = Go("NitroDummy1", canvas);

        Go("ControlLine", canvas).AddComponent<UnityEngine.UI.Extensions.UILineTextureRenderer>();
        Go("OneFinger", canvas).AddComponent<OneFingerCarControlMouse>();
        var controlType = Go("ControlType", canvas);
        var handler = controlType.AddComponent<CarControlHandler>();
        // The four control layouts start inactive; the Basic and Wheel buttons choose between them
        // through the handler.
        handler.SteeringControl = Go("SteeringWheel", controlType, false);
        handler.BasicControl = Go("BasicControl", controlType, false);
        handler.buttoncontrol = Go("ButtonControl", controlType, false);
        handler.tilt = Go("TiltControl", controlType, false);
        Btn("Basic", controlType, handler.SetBasicControlType);
        Btn("Wheel", controlType, handler.SetSteeringControlType);

        var ui = Go("RaceUI").AddComponent<RaceUI>();
        ui.Player = car.GetComponent<Statistics>();
        ui.racecanvas = canvas;
        // The pause panel starts inactive by Panel's default, while the Pause button sits on the
        // canvas itself so it can be tapped during the race; the panel's buttons pass action words
        // to PauseActions.
        ui.pausePanel = Panel("PausePanel", canvas);
        var pause = ui.pausePanel.AddComponent<PausePanelHandler>();
        pause.b_Pause = Btn("Pause", canvas, ui.PauseResume).GetComponent<Button>();
        pause.b_Resume = Btn("Resume", ui.pausePanel, () => pause.PauseActions("Resume")).GetComponent<Button>();
        pause.b_Restart = Btn("Retry", ui.pausePanel, () => pause.PauseActions("Retry")).GetComponent<Button>();
        pause.b_Home = Btn("Home", ui.pausePanel, () => pause.PauseActions("Home")).GetComponent<Button>();
        Btn("PauseMoregames", ui.pausePanel, () => pause.PauseActions("Moregames"));
        pause.OneTouch = Go("OneTouchToggle", ui.pausePanel).AddComponent<Toggle>();
        pause.Basic = Go("BasicToggle", ui.pausePanel).AddComponent<Toggle>();
        pause._btns = Go("PauseButtons", ui.pausePanel);
        pause.t1 = Go("PauseText1", ui.pausePanel);
        pause.t2 = Go("PauseText2", ui.pausePanel);

        var choice = Go("controllertype", canvas);
        var controls = choice.AddComponent<Controls>();
        controls.togglebutton = Btn("AutoToggle", choice, controls.AutoRace);
        // The tutorial is built before the control buttons because their handlers call it: each
        // applies the control type first, 1 for tilt and 2 for buttons, then shows the tutorial.
        var tutorial = Tutorial(canvas);
        Btn("Tilt", choice, () => { controls.ControlActions(1); tutorial.ShowTutorial(); });
        Btn("Buttons", choice, () => { controls.ControlActions(2); tutorial.ShowTutorial(); });

        var girl = Go("Girl").AddComponent<Girl>();
        girl._girlobj = Go("GirlBody", girl.gameObject);
        girl.screenfade = Go("GirlFade", canvas, true, typeof(CanvasGroup));
        girl.effect1 = Go("Effect1", girl.gameObject);
        girl.effect2 = Go("Effect2", girl.gameObject);
        girl.rccam = mainCam;
        girl.cam3d = Go("Camera3D", girl.gameObject);

        var lights = Go("Lights").AddComponent<StartingLights>();
        lights.red = Many("Red", lights.gameObject, 3);
        lights.yellow = Many("Yellow", lights.gameObject, 3);
        lights.green = Many("Green", lights.gameObject, 3);
        var dummy = Go("Dummy").AddComponent<Dummy>();
        dummy.minmapcam = Go("MiniMapCamera", dummy.gameObject);
        var ads = Go("LevelAds").AddComponent<LevelAds>();

        // The rate and share popups and the shop panel come first because every results panel
        // keeps references to all three.
        var rate = RatePopup("Rate", canvas);
        var share = RatePopup("Share", canvas);
        var shop = ShopPanel(Panel("RaceShop", canvas));
        // One builder serves all three result panels; the prefix keeps their button names apart,
        // so Retry, M3Retry and FailRetry can each be found by Tap.
        var win = Results("LevelComplete", "", canvas, rate, share, shop);
        var mode3 = Results("Mode3Complete", "M3", canvas, rate, share, shop);
        var fail = Results("LevelFail", "Fail", canvas, rate, share, shop);
        var reward = Panel("RewardPanel", canvas).AddComponent<Reward1>();
        // Three reward cards, inactive at first, all calling RewardClicked; the reward sprites are
        // 1 by 1 blanks.
        reward.rewardobjs = Enumerable.Range(1, 3).Select(n => Btn("Card" + n, reward.gameObject, reward.RewardClicked, false)).ToArray();
        reward.levelwin = win;
        reward.mode3win = mode3;
        reward.Cash = Blank(1, 1); reward.speed = Blank(1, 1); reward.acceleration = Blank(1, 1);
        reward.nitro = Blank(1, 1); reward.car3 = Blank(1, 1); reward.car5 = Blank(1, 1);
        Discounts(canvas);

        // The win panel given to the race manager is the reward panel, which in turn holds the
        // level and mode 3 result panels; the fail panel is passed directly.
        var race = Go("RaceManager").AddComponent<RaceManager>();
        race.playerCar = car;
        race.receivers = new[] { lights.gameObject, dummy.gameObject, ads.gameObject, win, mode3, fail };
        race.winPanel = reward.gameObject;
        race.failPanel = fail;
        var ranks = Go("RankManager").AddComponent<RankManager>();
        // The racer count matches the two RacerRank entries, player first.
        ranks.totalRacers = 2;
        ranks.racerRanks = new[] { new RankManager.RacerRank { racer = car }, new RankManager.RacerRank { racer = ai } };

        Effects(car, inputCam);
    }

    /// <summary>
    /// Builds the tutorial under the race canvas: an active root with a Content child, and tilt and
    /// button step panels, each holding four inactive step objects and four inactive texts; both
    /// hint objects also start inactive.
    /// </summary>
    static TutorialHandler Tutorial(GameObject canvas)
    {
        var root = Go("Tutorial", canvas);
        Go("Content", root);
        var tutorial = root.AddComponent<TutorialHandler>();
        tutorial._panel = Go("TiltSteps", root, false);
        tutorial._panel2 = Go("ButtonSteps", root, false);
        tutorial.tutorialobjs = Many("TiltStep", tutorial._panel, 4, false);
        tutorial.tutorialtexts = Many("TiltText", tutorial._panel, 4, false);
        tutorial.tutorialobjs2 = Many("ButtonStep", tutorial._panel2, 4, false);
        tutorial.tutorialtexts2 = Many("ButtonText", tutorial._panel2, 4, false);
        tutorial.tilt = Go("TiltHint", root, false);
        tutorial.buttonsobj = Go("ButtonsHint", root, false);
        return tutorial;
    }

    /// <summary>
    /// Builds an inactive popup with a message text and two buttons named from popup and action, so
    /// "Rate" gives RateRate and RateLater; foreach gives each lambda its own action, so each
    /// button sends its own word to RateActions.
    /// </summary>
    static GameObject RatePopup(string name, GameObject canvas)
    {
        var popup = Panel(name, canvas);
        var rate = popup.AddComponent<Rate>();
        rate._ratetext = Txt("Message", popup);
        foreach (string action in new[] { name, "Later" })
            Btn(name + action, popup, () => rate.RateActions(action));
        return popup;
    }

    /// <summary>
    /// Builds an inactive results panel with coin text, reward icon and twelve buttons, each
    /// sending its action word to CompleteActions.
    /// </summary>
    static GameObject Results(string name, string prefix, GameObject canvas, GameObject rate, GameObject share, Shop shop)
    {
        var panel = Panel(name, canvas);
        var results = panel.AddComponent<Levelcomplete>();
        results.coinstext = Txt(prefix + "ResultCoins", panel);
        results._shoppage = shop.gameObject;
        results.reward = Go(prefix + "RewardIcon", panel);
        results._ratepopup = rate;
        results._sharepopup = share;
        results.buttons = new[] { "Share", "UnlockAll", "Retry", "Moregames", "Shop", "watchreward", "Next", "Home", "FreeCash",
            "Whatsapp", "HideUnlockallLevels", "BuyUnlockAllLevels" }.Select(action => Btn(prefix + action, panel, () => results.CompleteActions(action))).ToArray();
        // Index 8 of the list above is FreeCash, so reordering the list changes which button
        // freecash points to.
        results.freecash = results.buttons[8];
        return panel;
    }

    static void Effects(GameObject car, GameObject inputCam)
    {
        var follow = inputCam.AddComponent<TopDownCam>();
        follow.followTarget = car.transform;
        // The 20-unit offset matches the height the input camera starts at.
        follow.targetOffset = new Vector3(0, 20, 0);
        Go("Flag").AddComponent<LockRotation>().LockAxis = new Vector3(0, 1, 0);
        var beacon = Go("Beacon", null, true, typeof(MeshRenderer));
        beacon.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Beacon" };
        beacon.AddComponent<UVAnimator>();

        var props = Go("Props");
        var rock = new Material(Shader.Find("Standard")) { name = "Rock" };
        for (int i = 1; i <= 3; i++)
        {
            var prop = Go("Prop" + i, props, true, typeof(MeshFilter), typeof(MeshRenderer));
            // Props stand at x 10, 20 and 30, each with a one-triangle vertex list and the single
            // Rock material all three share; CombineChildren is added only after they exist.
            prop.transform.localPosition = new Vector3(i * 10, 0, 0);
            prop.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up } };
            prop.GetComponent<MeshRenderer>().sharedMaterial = rock;
        }
        props.AddComponent<CombineChildren>();

        var fade = Go("Fade").AddComponent<fadein>();
        fade.screenfade = Go("FadeGroup", fade.gameObject, true, typeof(CanvasGroup));

        var girlModel = Go("GirlModel");
        girlModel.tag = "Girl";
        Go("Girl1");
        Go("Girl2");
        var intro = Go("IntroCamera").AddComponent<Testing>();
        intro._girlpoint = Go("GirlPoint", girlModel).transform;
        intro._girlpoint.localPosition = new Vector3(0, 1, 0);
        intro.blackScreen = Go("BlackScreen", Go("FadeCanvas"), true, typeof(Image)).GetComponent<Image>();
        intro.xpos = 0; intro.ypos = -2; intro.zpos = 6;

        // The trigger stands 40 units along the first leg of the route, between Waypoint0 and
        // Waypoint1.
        var splash = Go("Splash", null, true, typeof(Collider)).AddComponent<triggers>();
        splash.transform.position = new Vector3(0, 0, 40);
        var area = splash.GetComponent<Collider>();
        area.isTrigger = true;
        area.size = new Vector3(10, 4, 40);
        splash.splashobj = Go("SplashEffect", splash.gameObject);
        splash.skid = Go("Skid", splash.gameObject);
    }
}
