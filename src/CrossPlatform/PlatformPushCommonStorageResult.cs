/*
 * Result of pushing common storage; GenericFailure is its only member.
 */
namespace CrossPlatform
{
    public enum PlatformPushCommonStorageResult
    {
        GenericFailure
    }
}
