/// <summary>
/// Seed facial expression: Default (zero) or Worried.
/// </summary>
public enum SeedEmote
{
	Default,
	Worried
}
