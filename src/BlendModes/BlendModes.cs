/*
 * Groups the option sets for blend rendering: which object kind is targeted, how the image is
 * sampled, the blend formula, and masking.
 */
namespace BlendModes
{
	public enum ObjectType
	{
		Unknown,
		UIDefault,
		UIDefaultFont,
		SpriteDefault,
		MeshDefault,
		ParticleDefault,
		ScreenOverlay
	}

	public enum RenderMode
	{
		Grab,
		UnifiedGrab,
		Framebuffer
	}

	public enum BlendMode
	{
		Normal,
		Darken,
		Multiply,
		ColorBurn,
		LinearBurn,
		DarkerColor,
		Lighten,
		Screen,
		ColorDodge,
		LinearDodge,
		LighterColor,
		Overlay,
		SoftLight,
		HardLight,
		VividLight,
		LinearLight,
		PinLight,
		HardMix,
		Difference,
		Exclusion,
		Subtract,
		Divide,
		Hue,
		Saturation,
		Color,
		Luminosity
	}

	public enum MaskBehaviour
	{
		Cutout,
		Normal
	}

	/// <summary>
	/// Disabled is the zero value, so an unset field defaults to it.
	/// </summary>
	public enum MaskMode
	{
		Disabled,
		NothingButMask,
		EverythingButMask
	}
}
