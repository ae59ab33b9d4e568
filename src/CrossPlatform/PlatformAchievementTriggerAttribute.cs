namespace CrossPlatform
{
    /// <summary>
    /// An achievement that unlocks when it is triggered; it tracks no value.
    /// </summary>
    public class PlatformAchievementTriggerAttribute : PlatformAchievementTypeAttribute
    {
    }
}
