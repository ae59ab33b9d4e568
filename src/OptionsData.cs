/*
 * One options menu row: label, kind, two display flags, click callback.
 */
using System;

public struct OptionsData
{
	public string optionName;
	public OptionItemType optionType;
	public bool displayExtension;
	public bool inGameOnly;
	public Action onClick;
}
