/*
 * Runs the end-of-race panel, used both for a win and, when the object is named "LevelFail", for a
 * loss. On enable it hides every racer from RankManager, reveals the panel's buttons one by one
 * and starts looping iTween effects. A win in mode 2 first saves the finishing place and unlocks
 * the next level. Ads, the leaderboard and achievements follow 1.5 seconds later, and the rate and
 * share popups a second after that. Button presses arrive through CompleteActions;
 * GiveDoubleReward later disables the button that started a double reward and pays out by mode and
 * rank.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using GameAnalyticsSDK;

public class Levelcomplete : MonoBehaviour {

    public Text coinstext;
    public GameObject _shoppage;
    public GameObject reward;
    public static Levelcomplete ins;
    public GameObject _ratepopup;
    public GameObject _sharepopup;
    public GameObject[] buttons;
    public AudioClip buttonsound;
    public GameObject freecash;

    GameObject rewardobj;

    private void PlayButtonSound() {
				this.GetComponent<AudioSource>().clip = buttonsound;
				this.GetComponent<AudioSource>().Play();
			}

    void Awake() {
        ins = this;
    }

    /// <summary>
    /// Button i becomes visible 0.2 * (i + 1) seconds after the coroutine starts, so the third
    /// button appears at 0.6 s. OnEnable hides them all first, so the reveal replays on every
    /// enable.
    /// </summary>
    IEnumerator ShowButtons() {
        for (int i = 0; i < buttons.Length; i++) {
            yield return new WaitForSeconds(0.2f);
            buttons[i].SetActive(true);
        }

    }
    void OnEnable() {
        // Loops up to totalRacers, so racerRanks must hold at least that many entries.
        for (int i = 0; i < RGSK.RankManager.instance.totalRacers; i++) {
            RGSK.RankManager.instance.racerRanks[i].racer.SetActive(false);

        }
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].SetActive(false);
        }
        StartCoroutine("ShowButtons");
        UpdateCoins();
        if (reward) {
            iTween.PunchRotation(reward, iTween.Hash("amount", new Vector3(0, 0, 45f), "delay", 0.5f, "looptype", iTween.LoopType.loop));
        }
        if (freecash) {
            iTween.PunchScale(freecash.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "delay", 1, "easetype", iTween.EaseType.spring,"loopType", iTween.LoopType.loop));
        }
        if (this.gameObject.name == "LevelFail") {
            Invoke("ShowFail", 0.5f);
        }
        else {
            // Only mode 2 has numbered levels, so only it saves a result. Modes 1 and 3 go
            // straight to ads.
            if (ModeSelection.modeselected == 2) {
                SaveResult();
            }
            Invoke("ShowAds", 1.5f);
        }
    }

    /// <summary>
    /// Keeps the best place of the level and opens the next one.
    /// </summary>
    void SaveResult() {
        // Keys are built from the theme and level. Theme 1, level 4 gives "Position14" and
        // "ThemeSelected1".
        string position = "Position" + Themeselection.themeselected + LevelSelection.clevel;
        string progress = "ThemeSelected" + Themeselection.themeselected;
        // A stored 0 means no finish recorded; otherwise a lower rank is better. A stored 3
        // becomes 2 after finishing second, but stays 3 after finishing fourth.
        if (PlayerPrefs.GetInt(position) == 0 || Dummy.ins.rank < PlayerPrefs.GetInt(position)) {
            PlayerPrefs.SetInt(position, Dummy.ins.rank);
        }
        // Max keeps replays from lowering progress. Finishing level 4 with progress 4 stores 5,
        // while replaying level 2 with progress 5 leaves 5.
        PlayerPrefs.SetInt(progress, Mathf.Max(PlayerPrefs.GetInt(progress), LevelSelection.clevel + 1));
        PlayerPrefs.SetInt("LastUnlocked", PlayerPrefs.GetInt(progress));
        PlayerPrefs.Save();
    }

    void ShowFail() {
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail,"Level",PlayerPrefs.GetInt("ThemeSelected"));
    }

    void ShowAds() {
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay);
		PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(PlayerPrefs.GetInt("Coins"));
        // The rate and share check runs one second after this, 2.5 s after the panel opens.
        Invoke("CheckRateShare", 1.0f);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,"Level",PlayerPrefs.GetInt("ThemeSelected"));

		// Each threshold on theme 1's stored progress is checked separately, so a value of 16
		// unlocks achievements 0, 1 and 2 in one pass.
		if (PlayerPrefs.GetInt("ThemeSelected1") > 5) {
			PlayGameServicesHandler.Instance.UnlockAchievement(0);
		}

		if (PlayerPrefs.GetInt("ThemeSelected1") > 10) {
			PlayGameServicesHandler.Instance.UnlockAchievement(1);
		}

		if (PlayerPrefs.GetInt("ThemeSelected1") >= 15) {
			PlayGameServicesHandler.Instance.UnlockAchievement(2);
		}

		if (PlayerPrefs.GetInt("ThemeSelected1") > 25) {
			PlayGameServicesHandler.Instance.UnlockAchievement(3);
		}

		if (PlayerPrefs.GetInt("ThemeSelected1") > 40) {
			PlayGameServicesHandler.Instance.UnlockAchievement(4);
		}
    }
    public void UpdateCoins() {
        coinstext.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    public void CheckRateShare() {
        // Both popups can appear together when the level is in both lists. The rate popup is
        // skipped once the game is marked rated.
        if (ModeSelection.modeselected == 2 && AdsManager.Instance)
        {
            if (AdsManager.Instance.rateLevels.Contains(LevelSelection.clevel) && !AdsManager.Instance.IsRated)
            {
                _ratepopup.SetActive(true);  
            }
            if (AdsManager.Instance.shareLevels.Contains(LevelSelection.clevel))
            {
                _sharepopup.SetActive(true);
            }
        }
    }
    void Update() {

    }

    static string subject = "Beach Car Racing";
    static string body = "https://play.google.com/store/apps/details?id=com.example.carracing";

    public void CompleteActions(string name1) {
        // Read first so the pressed button can be kept for the double-reward path.
        GameObject currentSelectedButton = EventSystem.current.currentSelectedGameObject;
        PlayButtonSound();
        if (name1 == "Share") {
            FacebookHandler.Instance.Share();
        }
        if (name1 == "UnlockAll")
        {
            print("unlockall");
			Purchaser.Instance.BuyProductID(9);
        }
        if (name1 == "Retry") {
            Invoke("Retry", 0.5f);
        }
        if (name1 == "Moregames") {
            AdsManager.Instance.ShowMoreGames();
        }
        if (name1 == "Shop") {
            Invoke("ShopPage", 0.5f);
        }
        if (name1 == "watchreward") {
            // rewardobj is the button GiveDoubleReward disables, so it must be set here before the
            // reward is paid.
            rewardobj = currentSelectedButton;
            AdsManager.Instance.ShowRewardedVideo(RewardType.DoubleReward);
        }
        if (name1 == "Next")
        {
            // Resetting level to 0 makes Loading choose a random level number the next time a mode
            // 1 or 3 race loads.
            ModeSelection.level = 0;
            Invoke("NextPage", 0.5f);
        }
        if (name1 == "Home") {
            ModeSelection.level = 0;
            Invoke("HomePage", 0.5f);
        }
        if (name1 == "FreeCash") {
            AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
        }

        if (name1 == "Whatsapp") {
            // Builds an Android ACTION_SEND intent with plain text, the static subject and body,
            // and starts it from Unity's current activity. It relies on the Android Java bridge,
            // so it only works in an Android build.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        if (name1 == "HideUnlockallLevels") {
            allDiscountPopups.ins.Invoke("HideUnlockallLevels", 0.5f);
        }
        if (name1 == "BuyUnlockAllLevels") {
				Purchaser.Instance.BuyProductID(8);
        }
    }

    void HomePage() {
        Menu.menuopen = 1;
        Application.LoadLevel("VehicleSelection");
    }
    /// <summary>
    /// menuopen = 2 makes Menu.Start jump straight into the vehicle panel, while HomePage's 1
    /// leaves the main menu showing.
    /// </summary>
    void NextPage() {
        Menu.menuopen = 2;
        Application.LoadLevel("VehicleSelection");
    }
    void ShopPage() {
        _shoppage.SetActive(true);
    }
    void Retry() {
        Application.LoadLevel("Loading");
    }
    public int rank;
    public void GetRank(int num) {
        rank = num;
    }
    public void GiveDoubleReward() {
        // Expects rewardobj to have been set by the "watchreward" action. The button is made
        // non-interactable so it can't be pressed again.
        rewardobj.GetComponent<Button>().interactable = false;
        if (ModeSelection.modeselected == 1) {
            AdsManager.Instance.AddCoins(3000);
        }
        if (ModeSelection.modeselected == 3) {
            AdsManager.Instance.AddCoins(1000);
        }
        // In mode 2 the bonus follows Dummy.ins.rank: 1st gets 3000, 2nd 2000 and 3rd 1000. Any
        // other rank adds nothing, though the toast below still shows.
        if (ModeSelection.modeselected == 2) {
            if (Dummy.ins.rank == 1) {
                AdsManager.Instance.AddCoins(3000);
            }

            if (Dummy.ins.rank == 2) {
                AdsManager.Instance.AddCoins(2000);
            }

            if (Dummy.ins.rank == 3) {
                AdsManager.Instance.AddCoins(1000);
            }
        }
        AdsManager.Instance.ShowToast("Double Reward Added Successfully.");
    }
}
