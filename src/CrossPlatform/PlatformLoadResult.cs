/*
 * Result of a load; GenericFailure is its only member.
 */
namespace CrossPlatform
{
    public enum PlatformLoadResult
    {
        GenericFailure
    }
}
