/// <summary>
/// Store booster kinds, and the five days the daily bonus counts.
/// </summary>
public enum StoreItemType
{
    HealthBooster, SpeedBooster, EnemyDamageBooster, ShieldBooster, TimerBooster
}

public enum eDay
{
    Day1, Day2, Day3, Day4, Day5
}
