/// <summary>
/// Four spin directions, plus None as the zero default.
/// </summary>
public enum SpinDirection
{
	None,
	Up,
	Right,
	Down,
	Left
}
