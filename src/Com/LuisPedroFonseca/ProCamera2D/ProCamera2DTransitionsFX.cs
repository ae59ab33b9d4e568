/*
 * Option sets for screen transitions: shader style, a side (left, right, up, down), and a
 * horizontal or vertical direction.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionsFXShaders
	{
		Fade,
		Circle,
		Shutters,
		Wipe,
		Blinds,
		Texture
	}

	public enum TransitionFXSide
	{
		Left,
		Right,
		Up,
		Down
	}

	public enum TransitionFXDirection
	{
		Horizontal,
		Vertical
	}
}
