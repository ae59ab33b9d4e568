/// <summary>
/// The four phases of a thwomp, Scanning being zero.
/// </summary>
internal enum ThwompState
{
	Scanning,
	InPreCharge,
	Charging,
	Recovering
}
