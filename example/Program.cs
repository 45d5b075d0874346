/*
 * Drives the game from standard input as a scripted player. It registers the scenes, loads saved
 * prefs and opens the vehicle selection scene. Each non-blank line is then echoed, dispatched as
 * one command and followed by one engine step and a status print of coins, volume and, during a
 * race, the player car. Prefs are saved once input ends.
 */
using System;
using RGSK;
using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// Plays the game on the engine stand-in. Each input line is a button's name to tap, or
/// wait N, countdown, finish N, waypoint N, finger X Y, hold or release.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        PlayerPrefs.Load("game.prefs.json");
        UnityEngine.SceneManagement.SceneManager.LoadScene("VehicleSelection");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries lets repeated spaces pass, and a whitespace-only line yields no
            // words, so it is skipped before it is echoed.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Missing arguments default to "0", so "wait" alone runs zero seconds and "finish"
            // alone passes 0.
            Play(words[0], words.Length > 1 ? words[1] : "0", words.Length > 2 ? words[2] : "0");
            Engine.Step();
            Console.WriteLine("Coins: " + PlayerPrefs.GetInt("Coins") + ", volume " + AudioListener.volume);
            var car = RaceManager.instance ? RaceManager.instance.playerCar : null;
            if (car) Console.WriteLine("Car at " + car.transform.position + ", steer " + car.GetComponent<Car_Controller>().steerAngle);
        }
        PlayerPrefs.Save();
    }

    static void Play(string word, string arg, string arg2)
    {
        switch (word)
        {
            case "wait": Engine.Run(float.Parse(arg)); break;
            case "countdown": RaceManager.instance.StartCountdown(); break;
            case "finish": RaceManager.instance.FinishRace(int.Parse(arg)); break;
            case "waypoint": RaceManager.instance.playerCar.GetComponent<WaypointProgressTracker>().ProgressNum = int.Parse(arg); break;
            case "finger": Input.mousePosition = new Vector3(float.Parse(arg), float.Parse(arg2), 0); break;
            case "hold":
            case "release":
                // Hold and release set mouse button 0 and the Fire1 button together, so both input
                // paths see the same press.
                Input.SetMouseButton(0, word == "hold");
                Input.SetButton("Fire1", word == "hold");
                break;
            default:
                if (!Scenes.Tap(word)) Console.WriteLine("No active button: " + word);
                break;
        }
    }
}
