/// <summary>
/// Sink hole sizes from None (zero) up to Large.
/// </summary>
public enum SinkHoleSize
{
	None,
	Small,
	Medium,
	Large
}
