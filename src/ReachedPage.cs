/// <summary>
/// The page the player has reached, reported to analytics and used to pick interstitials.
/// </summary>
public enum ReachedPage { Menu, InGame, LevelComplete, LevelFail }
