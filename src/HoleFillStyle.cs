/// <summary>
/// Hole fill categories, from CantBeFilled (the zero default) up to Big.
/// </summary>
public enum HoleFillStyle
{
	CantBeFilled,
	Small,
	Mid,
	Big
}
