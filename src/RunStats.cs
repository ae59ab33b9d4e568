/// <summary>
/// The stats of the current run, from its start until the player dies or wins.
/// </summary>
public class RunStats
{
    public RunData CurrentRunData = new RunData();
    public string CompletedMissionThisRunString = string.Empty;
    public bool CompletedTrainingCampThisRun;
}
