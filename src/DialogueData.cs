/// <summary>
/// Serializable pair of a phrase string and its alternate text.
/// </summary>
[System.Serializable]
public struct DialogueData
{
	public string _phrase;
	public string _altText;
}
