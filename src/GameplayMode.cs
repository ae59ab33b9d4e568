/// <summary>
/// Play modes; Tutorial is fixed at 4, so 3 has no name.
/// </summary>
public enum GameplayMode
{
	None,
	Adventure,
	Daily,
	Tutorial = 4
}
