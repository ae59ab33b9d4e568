/// <summary>
/// Pairs a suit's title string with its description text.
/// </summary>
public struct SuitDescriptionData
{
	public string _suitTitle;
	public string _suitDescription;
}
