/// <summary>
/// Peg sizes from None (zero) up to Giant.
/// </summary>
public enum PegSize
{
	None,
	Small,
	Medium,
	Large,
	Giant
}
