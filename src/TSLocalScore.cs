/*
 * Serializable local score record: packed metadata, score, and a date counted in days.
 */
using System;

[Serializable]
public struct TSLocalScore
{
	public ulong metadata;

	public int score;

	public int localScoreDateInDays;
}
