/*
 * Int variant of PlatformAchievementData, holding current progress.
 */
namespace CrossPlatform
{
    public class PlatformAchievementDataInt : PlatformAchievementData
    {
        public int _currentValue;
    }
}
