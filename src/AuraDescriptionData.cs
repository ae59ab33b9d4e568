/// <summary>
/// Pairs an aura's title string with its description text.
/// </summary>
public struct AuraDescriptionData
{
	public string _auraTitle;
	public string _auraDescription;
}
