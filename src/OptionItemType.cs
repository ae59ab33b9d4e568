/// <summary>
/// Every options menu entry kind, with the debug jumps and toggles listed after Quit.
/// </summary>
public enum OptionItemType
{
	Resume,
	QuickRestart,
	Resolution,
	Fullscreen,
	MusicVolume,
	SFXVolume,
	HDRumble,
	NormalRumble,
	Deadzones,
	RunTimer,
	Quit,
	DebugToPostForest,
	DebugToPostJungle,
	DebugToPostDesert,
	DebugToSummitBoss,
	DebugToVolcanoBoss,
	DebugToggleGodMode,
	DebugToggleAllSuits
}
