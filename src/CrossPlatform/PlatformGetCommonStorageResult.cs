/*
 * Result of getting common storage; GenericFailure is its only member.
 */
namespace CrossPlatform
{
    public enum PlatformGetCommonStorageResult
    {
        GenericFailure
    }
}
