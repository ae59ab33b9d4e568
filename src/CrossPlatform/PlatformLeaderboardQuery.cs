namespace CrossPlatform
{
    /// <summary>
    /// Which entries of a leaderboard a request asks for. No query is configured.
    /// </summary>
    public class PlatformLeaderboardQuery
    {
    }
}
