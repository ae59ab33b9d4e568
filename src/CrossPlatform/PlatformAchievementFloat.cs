/*
 * Float achievement holding current progress and the value that unlocks it.
 */
namespace CrossPlatform
{
    public class PlatformAchievementFloat : BasePlatformAchievement
    {
        public float _currentValue;
        public float _unlockValue;
    }
}
