/*
 * Enumerates tonemapping curve choices and a mobile or standard quality level.
 */
using UnityEngine;

namespace AmplifyColor
{
	public enum Tonemapping
	{
		Disabled,
		Photographic,
		FilmicHable,
		FilmicACES
	}

	public enum Quality
	{
		Mobile,
		Standard
	}
}
