/// <summary>
/// Lists the top-level menu screens; Main is the zero default.
/// </summary>
public enum ActiveMenuScreen
{
	Main,
	GameplayMode,
	Leadedboards,
	Settings,
	Credits
}
