/*
 * Controls the main menu. It refreshes the coin count and the unlock-all-vehicles price, keeps the
 * sign-in button label in step with the Play Games sign-in state, and sets the global volume from
 * the settings. Button presses come through MenuActions by name; most open a panel after a 0.5 s
 * delay or start a purchase. When a finished race has set the static menuopen to 2, Start skips
 * the menu and opens vehicle selection, then resets menuopen to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

public class Menu : MonoBehaviour {
    public static int menuopen = 0;
    public Text coinstext;
    public AudioClip buttonsound;

    public GameObject _settingspanel;
    public GameObject _storepanel;
    public GameObject _vehiclepanel;
    public GameObject _menupanel;
    public GameObject cam;
    public static Menu ins;
    public GameObject gsign;
    public static int reachedvehicleselection = 1;

    public GameObject _play;
    public GameObject unlockall;
    public GameObject _unlockallvehicles;
    public Text _unlockallvehiclesprice;
    void OnEnable() {
        // The price text is read from PlayerPrefs under the id of product index 7, falling back to
        // "Buy" when nothing is stored.
        _unlockallvehiclesprice.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[7].id,"Buy");
        UpdateCoins();
        // Subscribed here and removed in OnDisable, so the handler is attached only while the menu
        // is active.
        PlayGameServicesHandler.PlayGamesSignInEvent += GoogleSignin;
        iTween.PunchScale(unlockall.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay", 1, "easetype", iTween.EaseType.spring, "loopType", iTween.LoopType.loop));
        CheckSound();
    }

    void CheckSound() {
        if (SettingsPage.sound) {
            AudioListener.volume = 1;
        }
        if (!SettingsPage.sound) {
            AudioListener.volume = 0;
        }
    }

    void Update() {
        // Also polls the sign-in state every frame, so the label updates even without the event.
        GoogleSignin(PlayGameServicesHandler.Instance.IsSignedIn);
    }

    void OnDisable() {
        PlayGameServicesHandler.PlayGamesSignInEvent -= GoogleSignin;
    }

    void Awake() {
        ins = this;
    }
    public void UpdateCoins() {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    void Start() {
        iTween.PunchScale(unlockall.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay", 1, "easetype", iTween.EaseType.spring, "loopType", iTween.LoopType.loop));
        if (Themeselection.ins)
        {
            Themeselection.ins.CheckThemes();
        }
		if (PlayGameServicesHandler.Instance) {
			GoogleSignin (PlayGameServicesHandler.Instance.IsSignedIn);
		}
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetStatus(ReachedPage.Menu);
        }
        // Levelcomplete's Next action sets this to 2. Resetting it to 0 keeps a later return from
        // skipping the menu again.
        if (menuopen == 2) {
            MenuActions("Play");
        }
        menuopen = 0;
    }

    void MenuWait() {

    }

    public void PlayButtonSound() {
				this.GetComponent<AudioSource>().clip = buttonsound;
				this.GetComponent<AudioSource>().Play();
			}


    void HideUnlockCars() {
        _unlockallvehicles.SetActive(false);
    }

    public void MenuActions(string name1) {
        // The sound plays for every name, including names that match no branch.
        PlayButtonSound();
        if (name1 == "HideUnlockCars") {
            Invoke("HideUnlockCars", 0.5f);
        }

        if (name1 == "CarsBuy") {
            Purchaser.Instance.BuyProductID(7);
        }
        if (name1 == "Rate") {
            AdsManager.Instance.RateGame();
        }
        if (name1 == "Settings") {
            Invoke("ShowSettings", 0.5f);
        }
        if (name1 == "Store") {
            Invoke("ShowStore", 0.5f);
        }
        if (name1 == "Moregames") {
            AdsManager.Instance.ShowMoreGames();
        }
        if (name1 == "Play") {
            print("REACHED HERE");
            // The menu hides at once but the vehicle panel appears 0.2 s later. ShowVehicle needs
            // VehicleSelection.ins to be set by then.
            _menupanel.SetActive(false);
            Invoke("ShowVehicle", 0.2f);
        }
        if (name1 == "UnlockAll")
        {
            Purchaser.Instance.BuyProductID(9);
        }
		if (name1 == "Leaderboard") {
			PlayGameServicesHandler.Instance.ShowLeaderBoard();
		}
		if (name1 == "Achievements") {
			PlayGameServicesHandler.Instance.ShowAcheivements();
		}

        // Back swaps the panels immediately, without a delay.
        if (name1 == "Back") {
            _vehiclepanel.SetActive(false);
            _menupanel.SetActive(true);
        }

		if (name1 == "Sign") {
			PlayGameServicesHandler.Instance.PlayGamesButtonClick();
		}
    }

    void ShowMenu() {
        _menupanel.SetActive(true);
    }
    void ShowVehicle() {
        _vehiclepanel.SetActive(true);
        VehicleSelection.ins.ShowVehicle();
    }

    void ShowStore() {
        _storepanel.SetActive(true);
    }

    void ShowSettings() {
        _settingspanel.SetActive(true);
    }

	void GoogleSignin(bool isSignedIn) {
        if (isSignedIn) {
            gsign.transform.GetChild(0).gameObject.GetComponent<Text>().text = LanguageHandler.GetCurrentLanguageText("signout");
        }
        else {
            gsign.transform.GetChild(0).gameObject.GetComponent<Text>().text = LanguageHandler.GetCurrentLanguageText("signin");
        }
    }
}
