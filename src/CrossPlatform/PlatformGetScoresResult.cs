/*
 * Result of getting scores; GenericFailure is its only member.
 */
namespace CrossPlatform
{
    public enum PlatformGetScoresResult
    {
        GenericFailure
    }
}
