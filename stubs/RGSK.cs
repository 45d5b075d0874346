// Stand-in for the racing kit (namespace RGSK): menu, player data, race, ranks, race UI and sound.
// Plain: it keeps the state the scripts read and does the kit's work in the simplest way.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RGSK
{
    public static class DataLoader
    {
        /// <summary>The saved steering: 1 tilt, 2 buttons.</summary>
        public static int steervalue { get => PlayerPrefs.GetInt("Steer", 1); set => PlayerPrefs.SetInt("Steer", value); }
    }

    /// <summary>The game's coins; unlocked items are kept in PlayerPrefs under their names, set to 1.</summary>
    public static class PlayerData
    {
        public static int currency { get => PlayerPrefs.GetInt("Coins"); set => PlayerPrefs.SetInt("Coins", value); }
        public static void Unlock(string item) { PlayerPrefs.SetInt(item, 1); PlayerPrefs.Save(); }
        public static bool IsUnlocked(string item) => PlayerPrefs.GetInt(item) == 1;
    }

    public class MenuManager : MonoBehaviour
    {
        [System.Serializable]
        public class MenuItem { public string name, scene; public bool unlocked; }

        public enum State { Main, VehicleSelect, TrackSelect }
        public static MenuManager instance;
        public State state;
        public int TrackIndex, VehicleIndex;
        public MenuItem[] menuTracks = new MenuItem[0], menuVehicles = new MenuItem[0];
        public Button b_unlockCars, b_unlockTracks, b_unlockAll;
        public Text currencyText;

        void Awake() { instance = this; CheckForUnlockedVehiclesAndTracks(); }

        /// <summary>The first item of each list is always open.</summary>
        public void CheckForUnlockedVehiclesAndTracks()
        {
            for (int i = 0; i < menuTracks.Length; i++) menuTracks[i].unlocked = i == 0 || PlayerData.IsUnlocked(menuTracks[i].name);
            for (int i = 0; i < menuVehicles.Length; i++) menuVehicles[i].unlocked = i == 0 || PlayerData.IsUnlocked(menuVehicles[i].name);
        }

        public int LastUnlockedTrack()
        {
            CheckForUnlockedVehiclesAndTracks();
            int last = 0;
            for (int i = 0; i < menuTracks.Length; i++) if (menuTracks[i].unlocked) last = i;
            return last;
        }

        public void Play() => Application.LoadLevel(menuTracks[TrackIndex].scene);

        public void UpdateUI()
        {
            if (currencyText) currencyText.text = PlayerData.currency.ToString();
        }
    }

    /// <summary>A racer's standing.</summary>
    public class Statistics : MonoBehaviour { public int rank; }

    public class RankManager : MonoBehaviour
    {
        [System.Serializable]
        public class RacerRank { public GameObject racer; }
        public static RankManager instance;
        public int totalRacers;
        public RacerRank[] racerRanks = new RacerRank[0];
        void Awake() { instance = this; }
    }

    /// <summary>
    /// Counts down, then races; at the player's finish it ranks the player, tells the receivers
    /// (GetRank, then LevelWinAd or LevelFailAd) and opens the win panel for a podium place, else the fail panel.
    /// </summary>
    public class RaceManager : MonoBehaviour
    {
        public enum RaceState { Starting, Racing, Complete }
        public static RaceManager instance;
        public RaceState raceState;
        public GameObject playerCar;
        public bool raceCompleted;
        public GameObject[] receivers = new GameObject[0];
        public GameObject winPanel, failPanel;

        void Awake() { instance = this; }

        public void SwitchRaceState(RaceState state) => raceState = state;

        public void StartCountdown() => StartCoroutine(Countdown());

        IEnumerator Countdown()
        {
            for (int n = 3; n > 0; n--)
            {
                foreach (var r in receivers) r.SendMessage("CheckCountDown", n);
                yield return new WaitForSeconds(1);
            }
            SwitchRaceState(RaceState.Racing);
        }

        public void FinishRace(int place)
        {
            raceCompleted = true;
            SwitchRaceState(RaceState.Complete);
            RaceUI.instance.Player.rank = place;
            foreach (var r in receivers) r.SendMessage("GetRank", place);
            foreach (var r in receivers) r.SendMessage(place <= 3 ? "LevelWinAd" : "LevelFailAd");
            (place <= 3 ? winPanel : failPanel).SetActive(true);
        }
    }

    public class RaceUI : MonoBehaviour
    {
        public static RaceUI instance;
        public Statistics Player;
        public GameObject racecanvas, pausePanel;
        void Awake() { instance = this; }

        public void PauseResume()
        {
            bool pause = !pausePanel.activeSelf;
            pausePanel.SetActive(pause);
            Time.timeScale = pause ? 0 : 1;
        }
    }

    public class SoundManager : MonoBehaviour
    {
        public static SoundManager instance;
        public float volume = 1;
        void Awake() { instance = this; }
        public void PlaySound(string sound, bool oneShot) => Debug.Log("Sound: " + sound);
        public void SetVolume() => AudioListener.volume = volume;
    }
}
