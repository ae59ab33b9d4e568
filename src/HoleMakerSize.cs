/// <summary>
/// Three hole maker sizes, Small being the zero default.
/// </summary>
public enum HoleMakerSize
{
	Small,
	Medium,
	Large
}
