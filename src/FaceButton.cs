/// <summary>
/// Four abstract controller face buttons: action, back, and two alternates.
/// </summary>
public enum FaceButton
{
	Action,
	Back,
	Alt1,
	Alt2
}
