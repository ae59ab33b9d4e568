using System;

namespace CrossPlatform
{
    /// <summary>
    /// A locally stored value of a tracked achievement, restored into the platform at start.
    /// </summary>
    public class PlatformAchievementData
    {
        public Enum _enumValue;
    }
}
