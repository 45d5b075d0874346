/*
 * xUnit tests that drive the ad, rewarded-video, billing and kit-button singletons through the
 * GameTest helpers. Each test checks the outcome through the captured Log text, the Coins balance
 * and PlayerPrefs keys. Billing stays declined until UnityPurchasing.paid is set.
 */
using RGSK;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void AdsReportPagesAndShowInterstitialsUnlessNoAds()
    {
        var ads = AdsManager.Instance;
        Assert.Contains("Answers: Menu reached=True", Log);
        Assert.Contains("Audience Network: interstitial interstitial_placement shown", Log);
        // The entry must be absent after 0.9 seconds but present after 0.9 + 0.2 = 1.1 seconds.
        // This bounds levelFailAdDelay in this setup to a value between those two times.
        ads.SetStatusWithDelay(ReachedPage.LevelFail, ads.levelFailAdDelay);
        Wait(0.9f);
        Assert.DoesNotContain("Level_1_Fail", Log);
        Wait(0.2f);
        Assert.Contains("Answers: Level_1_Fail", Log);
        // Two interstitial calls are made in a row before the test looks for a played-video entry.
        FacebookAdsHandler.Instance.ShowInterstitial();
        FacebookAdsHandler.Instance.ShowInterstitial();
        Assert.Contains("Ads: video played", Log);

        PlayerPrefs.SetInt("NoAds", 1);
        // The log is cleared after NoAds is set, so the DoesNotContain check below sees only
        // output from after the flag.
        log.GetStringBuilder().Clear();
        ads.SetStatus(ReachedPage.LevelComplete);
        Assert.Contains("Answers: Level_1_Complete", Log);
        Assert.DoesNotContain("interstitial", Log);

        ads.AddCoins(5);
        // Both calls credit coins whatever the second argument is: 5 + 7 gives the asserted 12.
        ads.AddCoins(7, true);
        Assert.Equal(12, Coins);
        ads.ShowMoreGames();
        Assert.Contains("Answers: MoreGames", Log);
        Assert.Contains("OpenURL: " + ads.moreGamesURL, Log);
    }

    [Fact]
    public void RewardedVideosPayTheirReceivers()
    {
        var ads = AdsManager.Instance;
        ads.ShowRewardedVideo(RewardType.Coins);
        Assert.Equal(500, Coins);

        StartRace();
        // Zeroing restartCount and timeScale mimics a paused race. Resuming must clear the video
        // request, restore the time scale to 1, keep the race in the Racing state and reset the
        // restart counter.
        GameManager.instance.restartCount = 0;
        Time.timeScale = 0;
        GameManager.instance.ShowVideoForResume();
        Assert.False(GameManager.instance.isVideoRequested);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(RaceManager.RaceState.Racing, RaceManager.instance.raceState);
        Assert.Equal(GameManager.instance.restartcountvalue, GameManager.instance.restartCount);

        Open("LevelComplete");
        Wait(2.5f);
        Tap("watchreward");
        // The coin reward above gave 500, so reaching 3500 means the level-complete reward button
        // added 3000 after the 2.5 second wait.
        Assert.Equal(3500, Coins);
        Open("RewardPanel");
        Find<Reward1>().selectedobj = Obj("Card1");
        ads.ShowRewardedVideo(RewardType.Reward1);
        // The card reward may come as coins or as any of these upgrade or vehicle keys, so either
        // outcome passes.
        Assert.True(Coins > 3500 || PlayerPrefs.GetInt("CarSpeed1") + PlayerPrefs.GetInt("Acceleration1") + PlayerPrefs.GetInt("Nitro1") + PlayerPrefs.GetInt("Vehicle3") > 0);
    }

    [Fact]
    public void BillingDeclinesUnlessPaidThenGrantsTheProduct()
    {
        var store = Purchaser.Instance;
        Assert.Equal("$7.99", Price(7));
        // While unpaid, both purchases decline and grant neither AllVehicle nor coins.
        store.BuyProductID(7);
        store.BuyProductID(0);
        Assert.Equal(0, PlayerPrefs.GetInt("AllVehicle"));
        Assert.Equal(0, Coins);
        Assert.Contains("Purchase failed: unlock_all_cars PaymentDeclined", Log);

        UnityPurchasing.paid = true;
        store.BuyProductID(0);
        Assert.Equal(1000, Coins);
        Assert.Contains("Answers: purchase coins_pack_1 0.99 USD", Log);
        // Product 14 unlocks only Vehicle7 and leaves Vehicle8 locked. Product 15 then unlocks
        // Vehicle13.
        store.BuyProductID(14);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle7"));
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle8"));
        store.BuyProductID(15);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle13"));
        store.BuyProductID(6);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        store.BuyProductID(8);
        Assert.Equal(15, PlayerPrefs.GetInt("ThemeSelected3"));
        // The zone panel is opened first so that its buttons exist. Product 11 then enables Zone2
        // but not Zone3.
        Open("ZonePanel");
        store.BuyProductID(11);
        Assert.True(Obj("Zone2").GetComponent<Button>().interactable);
        Assert.False(Obj("Zone3").GetComponent<Button>().interactable);
        store.BuyProductID(7);
        Assert.Equal(1, PlayerPrefs.GetInt("AllVehicle"));
        Assert.False(MenuManager.instance.b_unlockCars.interactable);
    }

    [Fact]
    public void KitButtonsRunTheirActions()
    {
        // The kit button's label must show the store price of product 1.
        Assert.Equal(Price(1), Obj("KitUnlockLevels").transform.GetChild(0).GetComponent<Text>().text);
        Tap("KitUnlockLevels");
        Assert.Contains("Billing: coins_pack_2 declined", Log);
        Tap("KitVideoCoins");
        Assert.Equal(200, Coins);
        Tap("KitVideoUpgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1"));
        Tap("KitBuyCars");
        Tap("KitBuyTracks");
        Tap("KitBuyAll");
        Assert.Contains("Billing: unlock_all declined", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2") + PlayerPrefs.GetInt("Track2"));
        Tap("KitMoreGames");
        Assert.Contains("Answers: MoreGames", Log);
        // The first tap signs in, and the second tap, now signed in, shows achievements.
        Tap("KitAchievements");
        Assert.True(PlayGameServicesHandler.Instance.IsSignedIn);
        Tap("KitAchievements");
        Assert.Contains("Social: achievements shown", Log);
        // Tapping sign-in while already signed in leaves the player signed out.
        Tap("KitSignIn");
        Assert.False(PlayGameServicesHandler.Instance.IsSignedIn);
        Tap("KitFacebook");
        Assert.Contains("Facebook: shared", Log);
    }
}
