/// <summary>
/// Picks the small talk characters offer once nothing else is on their mind.
/// </summary>
public static class RandomDialogue
{
    private static readonly string[] BasecampSherpaDialogueKeys =
    {
        "Basecamp_Sherpa_Chat_1",
        "Basecamp_Sherpa_Chat_2",
        "Basecamp_Sherpa_Chat_3"
    };

    public static string GetRandomBasecampSherpaDialogueKey(TSRandom rng)
    {
        return BasecampSherpaDialogueKeys.RandomItem(rng);
    }
}
