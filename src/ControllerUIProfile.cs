/// <summary>
/// Input device families for UI prompts; Keyboard is the zero default.
/// </summary>
public enum ControllerUIProfile
{
	Keyboard,
	Xbox,
	Playstation,
	Switch,
}
