using System;

namespace CrossPlatform
{
    /// <summary>
    /// An achievement the platform tracks by value, keyed by its enum member.
    /// </summary>
    public class BasePlatformAchievement
    {
        public Enum _enumValue;
    }
}
