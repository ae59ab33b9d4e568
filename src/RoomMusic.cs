/// <summary>
/// Room-specific music tracks; None is the zero value.
/// </summary>
public enum RoomMusic
{
	None,
	HomeSeedHome,
	SecretOfSeeds,
	AllSuitsShrine,
	Temple,
	Shop,
	Carnival,
	WitchLayer,
	CaveJumping,
	VolcanoBoss,
	Farm,
	ChallengeActive
}
