/// <summary>
/// Single-bit flags (1, 2, 4), so reached camps combine into one value.
/// </summary>
[System.Flags]
public enum CampProgress
{
	ReachedPostForestCamp = 1,
	ReachedPostJungleCamp = 2,
	ReachedPostDesertCamp = 4
}
