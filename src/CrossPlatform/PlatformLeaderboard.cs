namespace CrossPlatform
{
    /// <summary>
    /// Names a leaderboard of the platform. No leaderboard is configured; the platforms here answer every request with a failure.
    /// </summary>
    public class PlatformLeaderboard
    {
    }
}
