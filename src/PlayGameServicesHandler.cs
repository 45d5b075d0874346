/*
 * Wraps the Social API behind a single instance that outlives scene loads. Sign-in state is read
 * live from Social.localUser. When the player is signed out, the leaderboard and achievement
 * entries start sign-in instead of opening their UI. Every sign-in result and every sign-out is
 * broadcast through the static PlayGamesSignInEvent, while score and achievement reports are
 * dropped without notice when signed out.
 */
using System;
using UnityEngine;

/// <summary>
/// Sign-in, leaderboard and achievements through the platform's Social API.
/// </summary>
public class PlayGameServicesHandler : MonoBehaviour
{
    public static PlayGameServicesHandler Instance;
    /// <summary>
    /// Static, so a subscriber stays referenced until it removes itself, even after its own scene
    /// unloads.
    /// </summary>
    public static event Action<bool> PlayGamesSignInEvent;

    public string leaderBoardID = "leaderboard_top_racers";
    public string[] achievementIDs = { "achievement_1", "achievement_2", "achievement_3", "achievement_4", "achievement_5",
        "achievement_6", "achievement_7", "achievement_8", "achievement_9", "achievement_10" };

    public bool IsSignedIn
    {
        get { return Social.localUser.authenticated; }
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    public void AuthenticateOrLogin()
    {
        Social.localUser.Authenticate(success =>
        {
            if (PlayGamesSignInEvent != null)
                PlayGamesSignInEvent(success);
        });
    }

    public void Logout()
    {
        Social.localUser.SignOut();
        if (PlayGamesSignInEvent != null)
            PlayGamesSignInEvent(false);
    }

    public void PlayGamesButtonClick()
    {
        if (IsSignedIn)
            Logout();
        else
            AuthenticateOrLogin();
    }

    public void ShowLeaderBoard()
    {
        if (IsSignedIn)
            Social.ShowLeaderboardUI();
        else
            AuthenticateOrLogin();
    }

    public void ShowAcheivements()
    {
        if (IsSignedIn)
            Social.ShowAchievementsUI();
        else
            AuthenticateOrLogin();
    }

    public void PushScoreToLeaderBoard(int score)
    {
        if (IsSignedIn)
            Social.ReportScore(score, leaderBoardID, null);
    }

    public void UnlockAchievement(int index)
    {
        // Progress 100.0 marks the achievement complete; index is zero-based into achievementIDs.
        if (IsSignedIn)
            Social.ReportProgress(achievementIDs[index], 100.0, null);
    }
}
