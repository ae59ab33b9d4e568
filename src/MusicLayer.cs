/// <summary>
/// Extra music layers by situation, None being the zero default.
/// </summary>
public enum MusicLayer
{
	None,
	CrystalRoom,
	WitchHouse,
	PuncherBoss,
	WitchHoleRoom,
	HeistRoom,
	HeistAlarm
}
