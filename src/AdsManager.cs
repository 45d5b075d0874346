/*
 * Keeps a single ads manager alive across scenes and stores coins and the rated flag in
 * PlayerPrefs. Page reports go to crash tracking first. Outside gameplay and without the no-ads
 * purchase, a report also shows an interstitial and loads the next. Rewarded videos remember their
 * reward type and, when finished, pay it out through GameManager messages or the static result and
 * reward instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent ads, coins and store settings: interstitials by page, rewarded videos paid to their
/// receiver, rate and more games pages.
/// </summary>
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies never replace it.
    /// </summary>
    public static AdsManager Instance;

    [System.Serializable]
    public class InAppProduct
    {
        public string id;
    }

    /// <summary>
    /// 0-5 coin packs, 6 no ads, 7 all cars, 8 all levels, 9 unlock all, 11 zone 2, 12 zone 3,
    /// 14 three cars, 15 six cars; 10 and 13 are not sold.
    /// </summary>
    public InAppProduct[] productIds =
    {
        new InAppProduct { id = "coins_pack_1" }, new InAppProduct { id = "coins_pack_2" }, new InAppProduct { id = "coins_pack_3" },
        new InAppProduct { id = "coins_pack_4" }, new InAppProduct { id = "coins_pack_5" }, new InAppProduct { id = "coins_pack_6" },
        new InAppProduct { id = "no_ads" }, new InAppProduct { id = "unlock_all_cars" }, new InAppProduct { id = "unlock_all_levels" },
        new InAppProduct { id = "unlock_all" }, new InAppProduct { id = "" }, new InAppProduct { id = "unlock_zone_2" },
        new InAppProduct { id = "unlock_zone_3" }, new InAppProduct { id = "" }, new InAppProduct { id = "unlock_3_cars" },
        new InAppProduct { id = "unlock_6_cars" },
    };

    public List<int> rateLevels = new List<int> { 3, 8, 13 };
    public List<int> shareLevels = new List<int> { 5, 10, 15 };
    public string rateMessage = "Enjoying the race? Rate us five stars!";
    public string shareMessage = "Share the race with your friends!";
    public float levelFailAdDelay = 1f;
    public float levelCompleteAdDelay = 2f;
    public string facebookIntersitialID = "interstitial_placement";
    public string rateURL = "market://details?id=com.example.carracing";
    public string moreGamesURL = "market://search?q=pub:Example+Games";
    public string promoURL = "market://details?id=com.example.promo";

    RewardType rewardType;
    ReachedPage delayedPage;

    /// <summary>
    /// True only when the stored value is exactly 1, as RateGame writes it; an unset key reads as
    /// 0.
    /// </summary>
    public bool IsRated
    {
        get { return PlayerPrefs.GetInt("IsRated") == 1; }
    }

    void Awake()
    {
        // The first copy survives scene loads; a copy created in a later scene, such as a rebuilt
        // menu, destroys its own object.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    void Start()
    {
        // An interstitial is loaded before any page can ask to show one.
        FacebookAdsHandler.Instance.LoadInterstitial();
    }

    public void AddCoins(int coins)
    {
        AddCoins(coins, false);
    }

    /// <summary>
    /// Adds to the stored total, so negative coins spend; prefs are written out only when save is
    /// true.
    /// </summary>
    public void AddCoins(int coins, bool save)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
        if (save)
            PlayerPrefs.Save();
    }

    public void ShowToast(string message)
    {
        Debug.Log("Toast: " + message);
    }

    public void RateGame()
    {
        PlayerPrefs.SetInt("IsRated", 1);
        Application.OpenURL(rateURL);
    }

    public void ShowMoreGames()
    {
        CrashlyticsHandler.TrackFreeGamesEvent("MoreGames");
        Application.OpenURL(moreGamesURL);
    }

    public void ShowPromoPopup()
    {
        Application.OpenURL(promoURL);
    }

    /// <summary>
    /// Reports the page; the menu and the results pages also show an interstitial, unless no ads
    /// was bought, and load the next one.
    /// </summary>
    public void SetStatus(ReachedPage page)
    {
        // Tracking runs before the checks, so every page is reported, in-game pages and no-ads
        // buyers included.
        CrashlyticsHandler.TrackEvent(page, LevelSelection.clevel);
        if (page == ReachedPage.InGame || PlayerPrefs.GetInt("NoAds") == 1)
            return;
        FacebookAdsHandler.Instance.ShowInterstitial();
        // Loading right after showing queues the next interstitial.
        FacebookAdsHandler.Instance.LoadInterstitial();
    }

    /// <summary>
    /// Only one delayed page is held: calling with A and 2 seconds, then B and 1 second, makes both
    /// invocations report B.
    /// </summary>
    public void SetStatusWithDelay(ReachedPage page, float delay)
    {
        delayedPage = page;
        // Invoke finds the method by its name string, so renaming SetDelayedStatus stops the
        // delayed call.
        Invoke("SetDelayedStatus", delay);
    }

    void SetDelayedStatus()
    {
        SetStatus(delayedPage);
    }

    public void ShowSkippableVideoAd()
    {
        Advertisement.Show("video", new ShowOptions());
    }

    public void ShowRewardedVideo(RewardType type)
    {
        rewardType = type;
        if (type == RewardType.WatchToResume)
            GameManager.instance.isVideoRequested = true;
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = RewardedVideoResult });
    }

    void RewardedVideoResult(ShowResult result)
    {
        // Skipped or failed videos pay nothing; only Finished reaches the reward switch.
        if (result != ShowResult.Finished)
        {
            GameManager.instance.isVideoRequested = false;
            return;
        }
        // rewardType holds the last type requested, so a second request before the callback
        // changes which reward is paid.
        switch (rewardType)
        {
            case RewardType.Coins:
                GameManager.instance.SendMessage("WatchVideoUnlockCoins");
                break;
            case RewardType.WatchToResume:
                GameManager.instance.SendMessage("WatchVideoResume");
                break;
            case RewardType.UnlockVehicle:
                GameManager.instance.SendMessage("WatchVideoUnlockVehicle");
                break;
            case RewardType.DoubleReward:
                Levelcomplete.ins.GiveDoubleReward();
                break;
            case RewardType.Reward1:
                Reward1.ins.GiveRewards();
                break;
        }
    }
}
