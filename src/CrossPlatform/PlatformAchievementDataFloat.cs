/*
 * Float variant of PlatformAchievementData, holding current progress.
 */
namespace CrossPlatform
{
    public class PlatformAchievementDataFloat : PlatformAchievementData
    {
        public float _currentValue;
    }
}
