/*
 * Result of a save; GenericFailure is its only member.
 */
namespace CrossPlatform
{
    public enum PlatformSaveResult
    {
        GenericFailure
    }
}
