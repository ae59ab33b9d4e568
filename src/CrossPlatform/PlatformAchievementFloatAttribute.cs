namespace CrossPlatform
{
    /// <summary>
    /// An achievement that unlocks when its float stat reaches the unlock value.
    /// </summary>
    public class PlatformAchievementFloatAttribute : PlatformAchievementTypeAttribute
    {
        public float _unlockValue;

        public PlatformAchievementFloatAttribute(float unlockValue)
        {
            _unlockValue = unlockValue;
        }
    }
}
