/*
 * Result of submitting a score; GenericFailure is its only member.
 */
namespace CrossPlatform
{
    public enum PlatformSubmitScoreResult
    {
        GenericFailure
    }
}
