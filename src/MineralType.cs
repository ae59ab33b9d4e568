/// <summary>
/// Three mineral kinds, Silver being the zero default.
/// </summary>
public enum MineralType
{
	Silver,
	Gold,
	Emerald
}
