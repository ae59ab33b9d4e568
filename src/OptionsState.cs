/// <summary>
/// Options menu state; Closed is zero and the others name submenus.
/// </summary>
public enum OptionsState
{
	Closed,
	Main,
	Resolution,
	Fullscreen,
	MusicVolume,
	SFXVolume,
	HDRumble,
	NormalRumble,
	Deadzones,
	RunTimer
}
