/// <summary>
/// Six seed shape kinds, Round being the zero default.
/// </summary>
public enum SeedShapeType
{
	Round,
	Crystal,
	Heart,
	MultiPointed,
	Square,
	Smooth
}
