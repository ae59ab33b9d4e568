/*
 * Int achievement holding current progress and the value that unlocks it.
 */
namespace CrossPlatform
{
    public class PlatformAchievementInt : BasePlatformAchievement
    {
        public int _currentValue;
        public int _unlockValue;
    }
}
