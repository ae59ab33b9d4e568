/// <summary>
/// Side wall sprite sizes from None (zero) up to Giant.
/// </summary>
public enum SideWallSpriteSize
{
	None,
	Small,
	Medium,
	Large,
	Giant
}
