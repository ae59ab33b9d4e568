/// <summary>
/// What the player has done in the current run.
/// </summary>
public class RunData
{
    public bool HasClearedEnemyKillSection;
    public bool HasClearedBasecamp;
}
