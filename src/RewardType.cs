/// <summary>
/// What a rewarded video pays once it has been watched.
/// </summary>
public enum RewardType { Coins, DoubleReward, Reward1, WatchToResume, UnlockVehicle }
