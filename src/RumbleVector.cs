/// <summary>
/// Sustained rumble kinds; None is the zero default.
/// </summary>
public enum RumbleVector
{
	None,
	Copter,
	Earthquake,
	LightQuake
}
