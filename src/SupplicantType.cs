/// <summary>
/// Supplicant kinds by region, None being the zero default.
/// </summary>
public enum SupplicantType
{
	None,
	Jungle,
	Forest,
	Snow,
	Desert,
	Prairie
}
