namespace CrossPlatform
{
    /// <summary>
    /// An achievement that unlocks when its int stat reaches the unlock value.
    /// </summary>
    public class PlatformAchievementIntAttribute : PlatformAchievementTypeAttribute
    {
        public int _unlockValue;

        public PlatformAchievementIntAttribute(int unlockValue)
        {
            _unlockValue = unlockValue;
        }
    }
}
