/// <summary>
/// A mission's stage: prompt, engaged or completed; Prompt is zero.
/// </summary>
public enum MissionState
{
	Prompt,
	Engaged,
	Completed
}
