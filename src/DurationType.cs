/// <summary>
/// Duration kind: None, Duration or Metered; None is zero.
/// </summary>
public enum DurationType
{
	None,
	Duration,
	Metered
}
