/// <summary>
/// Four compass directions, plus None as the zero default.
/// </summary>
public enum BFDir
{
	None,
	North,
	East,
	South,
	West
}
