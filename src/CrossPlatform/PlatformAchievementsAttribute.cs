using System;

namespace CrossPlatform
{
    /// <summary>
    /// Marks an enum whose members are the game's achievements, for the platform's achievement scan.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class PlatformAchievementsAttribute : Attribute
    {
    }
}
