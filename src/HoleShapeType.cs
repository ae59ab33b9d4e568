/// <summary>
/// Hole shape kinds, including two named one-off holes.
/// </summary>
public enum HoleShapeType
{
	Round_Small,
	Round_Medium,
	Round_Large,
	Diamond,
	Rectangle,
	Other,
	VolcanoBossVictoryHole,
	VolcanoEntranceHole
}
