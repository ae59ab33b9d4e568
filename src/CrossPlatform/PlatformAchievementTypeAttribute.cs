using System;

namespace CrossPlatform
{
    /// <summary>
    /// Marks an achievement enum member with the kind of achievement it is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PlatformAchievementTypeAttribute : Attribute
    {
    }
}
