/*
 * Bundles a mode with its title key and a selection callback.
 */
using System;

public struct GameplayModeData
{
	public string titleKey;
	public GameplayMode mode;
	public Action onSelect;
}
