/*
 * Base class for the xUnit game tests. Its constructor routes Console output into log so tests can
 * search what the game printed. It puts the static mode, zone, level, vehicle and sound selections
 * into known values, boots the scenes and steps the engine once. xUnit builds a new instance for
 * each test, so every test starts from this boot. The helpers find objects by name, tap buttons,
 * advance engine time and load scenes.
 */
using System;
using System.IO;
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game on the engine stand-in as the example does, with the log captured.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();
    protected string loaded;

    protected GameTest()
    {
        // Console.SetOut replaces output for the whole process; with parallel runs turned off by
        // the assembly attribute, only one test writes to it at a time.
        Console.SetOut(log);
        ModeSelection.modeselected = 1;
        ModeSelection.level = 0;
        Themeselection.themeselected = 1;
        LevelSelection.clevel = 1;
        SettingsPage.sound = true;
        VehicleSelection.vehicleselected = 1;
        Scenes.Boot();
        // Hooked up after Scenes.Boot, so loaded stays null until a later scene load; tests
        // compare it with the scene they expect.
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
        Engine.Step();
    }

    protected static void Tap(string name) => Assert.True(Scenes.Tap(name), "no active button " + name);
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static T Find<T>() => Resources.FindObjectsOfTypeAll<T>().First();
    /// <summary>
    /// First throws if no Transform carries the name; with duplicate names, the first one found is
    /// used.
    /// </summary>
    protected static GameObject Obj(string name) => Resources.FindObjectsOfTypeAll<Transform>().First(t => t.name == name).gameObject;
    protected static string Label(string name) => Obj(name).GetComponent<Text>().text;
    protected static bool Active(string name) => Obj(name).activeInHierarchy;
    /// <summary>A level button's status text.</summary>
    protected static string Status(int level) => Obj("Level" + level).transform.GetChild(0).GetComponent<Text>().text;
    protected static void Open(string name) { Obj(name).SetActive(true); Engine.Step(); }
    protected static int Coins => PlayerPrefs.GetInt("Coins");
    protected static string Price(int product) => PlayerPrefs.GetString(AdsManager.Instance.productIds[product].id);
    protected string Log => log.ToString();

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>A race scene past its steering choice.</summary>
    protected static GameObject StartRace(string steering = "Tilt")
    {
        Load("Location_1");
        Tap(steering);
        Engine.Step();
        return RaceManager.instance.playerCar;
    }
}
