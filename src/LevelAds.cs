/*
 * Sets the ad status to in-game at level start and logs a progression-start event tagged with the
 * stored ThemeSelected value. The public methods, called when a level ends, schedule the fail or
 * complete ad status using the ads manager's delays. A first-place win also unlocks achievements
 * based on progress.
 */
using UnityEngine;
using RGSK;
using GameAnalyticsSDK;

public class LevelAds : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetStatus(ReachedPage.InGame);
		}

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level", PlayerPrefs.GetInt("ThemeSelected"));
	}

	public void LevelFailAd()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay);
		}
	}

	public void LevelWinAd()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay);

			// Achievements are checked only on first place, but the currency score below is sent
			// on every win.
			if (RaceUI.instance.Player.rank == 1)
				CheckAchievements();

			PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(PlayerData.currency);
		}
	}

	void CheckAchievements()
	{
		// The thresholds are cumulative; a stored value of 6 unlocks achievements 0 through 3.
		int current = PlayerPrefs.GetInt("LastUnlocked",0);
		if (current >= 1)
			PlayGameServicesHandler.Instance.UnlockAchievement(0);
		if (current >= 3)
			PlayGameServicesHandler.Instance.UnlockAchievement(1);
		if (current >= 5)
			PlayGameServicesHandler.Instance.UnlockAchievement(2);
		if (current >= 6)
			PlayGameServicesHandler.Instance.UnlockAchievement(3);
		if (current >= 8)
			PlayGameServicesHandler.Instance.UnlockAchievement(4);
		if (current >= 10)
			PlayGameServicesHandler.Instance.UnlockAchievement(5);
		if (current >= 11)
			PlayGameServicesHandler.Instance.UnlockAchievement(6);
		if (current >= 12)
			PlayGameServicesHandler.Instance.UnlockAchievement(7);
		if (current >= 13)
			PlayGameServicesHandler.Instance.UnlockAchievement(8);
		if (current >= 14)
			PlayGameServicesHandler.Instance.UnlockAchievement(9);
	}
}
