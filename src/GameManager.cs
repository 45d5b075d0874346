/*
 * Keeps one GameManager alive across scene loads and uses flags set before a load to choose the
 * menu state when build index 1 finishes loading. It also forwards UI actions to the ads, share
 * and games-services handlers, and holds rewarded-video handlers that grant coins, count down a
 * vehicle's video unlock, or resume the race. Loading scene 1 does not clear the flags, so a later
 * load sees them again unless ResetBools or the setters clear them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RGSK;
using UnityEngine.UI;

public class GameManager: MonoBehaviour 
{
	/// <summary>
	/// The first instance to run Awake; any later copy destroys itself.
	/// </summary>
	public static GameManager instance;

	bool backToLevelSelect;
	bool nextLevel;
	bool homeScene;
	bool tutorialDone;

	public string FBLikeURL;
	/// <summary>
	/// Set by ShowVideoForCoins and read by WatchVideoUnlockCoins, so a reward grants the amount
	/// from the most recent request, or 500 if none was made.
	/// </summary>
	int Coins = 500;
	/// <summary>
	/// Inspector value that is copied into restartCount in Awake and again by WatchVideoResume.
	/// </summary>
	public int restartcountvalue;
	public int restartCount;
	public bool isTest;

	public bool isVideoRequested;

	public bool BackToLevelSelect
	{
		get { return backToLevelSelect; }
		set { backToLevelSelect = value; }
	}

	public bool NextLevel
	{
		get { return nextLevel; }
		set { nextLevel = value; }
	}

	public bool HomeScene
	{
		get { return homeScene; }
		set { homeScene = value; }
	}

	public bool TutorialDone
	{
		get { return tutorialDone; }
		set { tutorialDone = value; }
	}

	void Awake()
	{
		//If we don't currently have a game control...
		if (!instance)
		{
			//...set this one to be it...
			instance = this;
			// Keeps this object, and its sceneLoaded subscription, alive across scene changes.
			DontDestroyOnLoad(gameObject);
		}
		//...otherwise...
		else
			//...destroy this one because it is a duplicate.
			Destroy(gameObject);

		// A duplicate also runs this line, because Destroy takes effect only at the end of the
		// frame.
		restartCount = restartcountvalue;
	}

	public void ResetBools()
	{
		backToLevelSelect = nextLevel = homeScene = tutorialDone = false;
	}

	void OnEnable()
	{
		//Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable()
	{
		//Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled. Remember to always have an unsubscription for every delegate you subscribe to!
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		// Only build index 1 reacts, and the flags are tested in order, so the first one set wins;
		// backToLevelSelect and nextLevel both true gives TrackSelect.
		if(scene.buildIndex == 1)
		{
			if(backToLevelSelect)
			{
				MenuManager.instance.state = RGSK.MenuManager.State.TrackSelect;
			}
			else if (nextLevel)
			{
				MenuManager.instance.TrackIndex = MenuManager.instance.LastUnlockedTrack();
				// Vehicle select opens only if the last unlocked track is not the final entry;
				// with 5 tracks and index 4, 4 < 4 fails and track select opens instead.
				if (MenuManager.instance.TrackIndex < MenuManager.instance.menuTracks.Length-1)
				{
					MenuManager.instance.state = RGSK.MenuManager.State.VehicleSelect;
				}
				else
				{
					MenuManager.instance.state = RGSK.MenuManager.State.TrackSelect;
				}
			}
			else if (homeScene)
			{
				MenuManager.instance.state = RGSK.MenuManager.State.Main;
			}
			else if(tutorialDone)
			{
				// The tutorial skips the menus and starts track 0 directly.
				MenuManager.instance.TrackIndex = 0;
				MenuManager.instance.Play();
			}
		}
	}

	public void MoreGames()
	{
		Debug.Log("More games");
		AdsManager.Instance.ShowMoreGames();
	}

	public void FacebookLike()
	{
		Debug.Log("FaceBookLike");
		FacebookHandler.Instance.Share();
	}

	public void FacebookShare()
	{
		Debug.Log("FaceBookShare");
		FacebookHandler.Instance.Share();
	}

	public void YouTube()
	{
		Debug.Log("YouTube");
	}

	public void Insta()
	{
		Debug.Log("Insta");
	}

	public void ShowVideoForCoins(int coins)
	{
		print("Show video for :" + coins);
		Coins = coins;

		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
	}

	public void ShowVideoForUpgrade()
	{
		print("Show video for unlock");
		AdsManager.Instance.ShowRewardedVideo(RewardType.UnlockVehicle);
	}

	public void ShowVideoForResume()
	{
		print("Show video for resume");

		// Skips the request while isVideoRequested is true; WatchVideoResume clears it only when a
		// RaceManager exists.
		if(!isVideoRequested)
		{
			AdsManager.Instance.ShowRewardedVideo(RewardType.WatchToResume);
		}
	}

	void WatchVideoResume()
	{
		restartCount = restartcountvalue;

		if (RaceManager.instance)
		{
			isVideoRequested = false;
			// Puts the race back into Racing, restores normal time scale and resets the sound
			// volume.
			RaceManager.instance.SwitchRaceState(RaceManager.RaceState.Racing);
			Time.timeScale = 1;
			SoundManager.instance.SetVolume();
		}
	}

	void WatchVideoUnlockCoins()
	{
		Debug.Log("Watch video Coins");

		AdsManager.Instance.AddCoins(Coins);

		if (MenuManager.instance)
		{
			MenuManager.instance.UpdateUI();
		}
	}

	void WatchVideoUnlockVehicle()
	{
		Debug.Log("Watch video Vehicle");

		if (MenuManager.instance)
		{
			// The remaining-video counter is stored under the vehicle name plus "VideoCount" and
			// defaults to VehicleIndex*2+1; index 2 starts at 5 and stores 4 after one video,
			// while index 0 unlocks on the first video.
			int count = PlayerPrefs.GetInt(MenuManager.instance.menuVehicles[MenuManager.instance.VehicleIndex].name+"VideoCount", (MenuManager.instance.VehicleIndex * 2 + 1));
			count--;
			// At zero the vehicle is unlocked and the counter is not written back.
			if(count <= 0)
			{
				PlayerData.Unlock(MenuManager.instance.menuVehicles[MenuManager.instance.VehicleIndex].name);
				MenuManager.instance.CheckForUnlockedVehiclesAndTracks();
			}
			else
			{
				PlayerPrefs.SetInt(MenuManager.instance.menuVehicles[MenuManager.instance.VehicleIndex].name + "VideoCount", count);
				PlayerPrefs.Save();
			}
			MenuManager.instance.UpdateUI();
		}
	}

	public void UnlockAllCars()
	{
		Debug.Log("Unlock all cars");

		if(MenuManager.instance)
		{
			// Unlocks every vehicle by name, then refreshes the lock state and disables the
			// unlock-cars button; without a MenuManager nothing happens.
			for (int i = 0; i < MenuManager.instance.menuVehicles.Length; i++)
			{
				PlayerData.Unlock(MenuManager.instance.menuVehicles[i].name);
			}
			MenuManager.instance.CheckForUnlockedVehiclesAndTracks();
			MenuManager.instance.b_unlockCars.interactable = false;
			MenuManager.instance.UpdateUI();
		}
	}

	public void Unlock(int type)
	{
	}

	public void UnlockAllTracks()
	{
		Debug.Log("Unlock all tracks");

		if (MenuManager.instance)
		{
			for (int i = 0; i < MenuManager.instance.menuTracks.Length; i++)
			{
				PlayerData.Unlock(MenuManager.instance.menuTracks[i].name);
			}
			MenuManager.instance.CheckForUnlockedVehiclesAndTracks();
			MenuManager.instance.b_unlockTracks.interactable = false;
			MenuManager.instance.UpdateUI();
		}
	}

	public void UnlockAll()
	{

		Debug.Log("Unlock all");

		// Each of these calls already refreshes the UI when a MenuManager exists; this method then
		// also disables its own button.
		UnlockAllCars();
		UnlockAllTracks();

		if (MenuManager.instance)
		{
			MenuManager.instance.b_unlockAll.interactable = false;
			MenuManager.instance.UpdateUI();
		}
	}

	public void ShowAchievements()
	{

		Debug.Log("ShowAch");

		PlayGameServicesHandler.Instance.ShowAcheivements();
	}

	public void ShowLeaderBoard()
	{

		Debug.Log("ShowLead");

		PlayGameServicesHandler.Instance.ShowLeaderBoard();
	}

	public void GoogleSignIn()
	{

		// Toggles the session: signs in when signed out, otherwise logs out.
		if (!PlayGameServicesHandler.Instance.IsSignedIn)
		{
			PlayGameServicesHandler.Instance.AuthenticateOrLogin();
		}
		else
		{
			PlayGameServicesHandler.Instance.Logout ();
		}
	}

	// Use this for initialization
	void Start () {
		
	}
}
