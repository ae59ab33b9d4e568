/// <summary>
/// Single-bit flags (1, 2, 4), so unlocked teleporters combine into one value.
/// </summary>
[System.Flags]
public enum TeleporterProgress
{
	UnlockedPostForestCampTeleporter = 1,
	UnlockedPostJungleCampTeleporter = 2,
	UnlockedPostDesertCampTeleporter = 4
}
