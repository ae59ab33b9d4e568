using CrossPlatform;

public static class TSPlatformConfig
{
    /// <summary>
    /// The game's achievements. Each one unlocks when it is triggered.
    /// </summary>
    [PlatformAchievements]
    public enum TumbleSeedAchievements
    {
        [PlatformAchievementTrigger]
        Odysseed,
        [PlatformAchievementTrigger]
        Botanist
    }
}
