/// <summary>
/// Audio volume phases: silent, fading in, playing, fading out.
/// </summary>
public enum VolumeState
{
	Silent,
	FadingIn,
	Playing,
	FadingOut
}
