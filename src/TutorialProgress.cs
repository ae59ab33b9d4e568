/// <summary>
/// Bit flags 1 and 2, combinable, recording tutorial milestones.
/// </summary>
[System.Flags]
public enum TutorialProgress
{
	UnlockedKillEnemies = 1,
	CompletedNightIntro = 2
}
